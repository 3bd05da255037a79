/*
 * Prepares Inventor-family documents for an external viewer. GetViewInfo first asks ViewUtils
 * whether the file type may be viewed at all. It then calls PreProcess, which collects the file's
 * dependents, finds the Inventor project file, maps every node to a local path below a per-version
 * folder and downloads what is missing. GetViewInfo then fills a ViewInfo with the viewer path and
 * a Hashtable of project, XREF and workspace arguments. The handler's fields carry PreProcess
 * results into GetViewInfo, so they are only meaningful after PreProcess has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using System.Linq;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;
using Connectivity.Request.Common.Internal.Utils;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Document.Shared.Utils;
using FolderUtils = Connectivity.Request.Document.Shared.Utils.FolderUtils;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Runtime;
using Connectivity.Request.Util;

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    /// <summary>
    /// The handler is registered for ipj and idv too, but ViewUtils refuses those two, so for them
    /// GetViewInfo returns only a restriction message and downloads nothing.
    /// </summary>
    [ExtensionHandlerAttribute(new string[] { "ipt", "iam", "ipn", "idw", "ipj", "ide", "idv", "designdocument" })]
    internal class ViewExtensionHandler : IViewExtensionHandler
    {
        // Set by PreProcess and read afterwards by GetViewInfo; PreProcess resets it at the start
        // of each call.
        private PluginOperationNode m_projectNode = null;

        // Set through SetViewerApplication and passed on to GetViewFileRestriction on each
        // GetViewInfo call.
        string m_viewerApplication;
        // Holds the exception caught during the download phase of PreProcess; GetViewInfo reports
        // a non-null value as HasDownloadException.
        Exception m_downloadException = null;
        // Failure message from PreProcess, such as Resource.NoProjectFile; empty means PreProcess
        // left no message.
        string m_preProcessExMessage = String.Empty;

        public ViewExtensionHandler()
        {
        }

        #region IViewExtensionHandler Members

        public ViewFileType ViewFileType
        {
            get { return ViewFileType.ViewFileTypeDocument; }
        }

        /// <summary>
        /// Retrieve view information for a file
        /// </summary>
        public ViewInfo GetViewInfo(RequestContext rContext, Connectivity.Services.Document.FileVersion selectedFileVersion, string tempDownLoadDir)
        {
            // Create a new ViewInfo
            ViewInfo viewInfo = new ViewInfo();
            viewInfo.ViewFileType = this.ViewFileType;
            string message = String.Empty;

            // A null version yields a ViewInfo with an empty message and StartProcess left at its
            // default, so nothing is launched.
            if (selectedFileVersion == null)
            {
                viewInfo.Message = message;
                return viewInfo;
            }
            ViewUtils viewUtil = new ViewUtils(rContext);
            message = viewUtil.GetViewFileRestriction(selectedFileVersion.Name, m_viewerApplication);
            viewInfo.Message = message;
            // Any non-empty restriction returns here, before PreProcess, so no download or project
            // lookup happens for refused types.
            if (message != String.Empty)
            {
                return viewInfo;
            }


            System.IO.DirectoryInfo downDir = new System.IO.DirectoryInfo(tempDownLoadDir);
            viewInfo.TempDirectory = downDir;

            string filePath;
            if (!PreProcess( rContext ,downDir.FullName, selectedFileVersion, out filePath))
            {
                 
                if (m_downloadException != null)
                {
                    viewInfo.HasDownloadException = true;
                }
                // Reached only when the restriction message was empty, so a PreProcess message
                // replaces nothing else.
                if(m_preProcessExMessage != null && m_preProcessExMessage != String.Empty)
                {
                    viewInfo.Message = m_preProcessExMessage;
                }

                return viewInfo;
            }

            
            viewInfo.StartProcess = true;
            viewInfo.FileToView = filePath;
            viewInfo.ViewerPath = viewUtil.GetViewerPath();

            ProjectFileTools tool = new ProjectFileTools(rContext);

            Hashtable table = new Hashtable();
            // PreProcess returns false whenever m_projectNode is null, so on this path the project
            // node is set.
            if (m_projectNode != null)
            {
                table.Add("ProjectFile", m_projectNode.LocalPath);
            }
            string[] localWorkspacePaths;
            string workspacePath;
            string[] xrefPaths;
            // Only the local workspace paths and the workspace path go into the arguments;
            // xrefPaths is not placed in the table.
            tool.GetXREFPath(m_projectNode, out xrefPaths, out localWorkspacePaths, out workspacePath);

            // Paths are joined with semicolons, e.g. {"C:\a", "C:\b"} becomes "C:\a;C:\b".
            table.Add("XREFPATH", string.Join(";", localWorkspacePaths));
            table.Add("WORKSPACE", workspacePath);

            viewInfo.Arguments = table;

            return viewInfo;
        }

        public void SetViewerApplication(string viewer)
        {
            m_viewerApplication = viewer;
        }

        #endregion
        // Returns true with fileToView set only when a project file was found and all downloads
        // finished; otherwise returns false and leaves a message or exception in the fields.
        private bool PreProcess(RequestContext rContext, string downloadToDir,Connectivity.Services.Document.FileVersion selectedFileVersion,out string fileToView)
        {
            Connectivity.Request.Vault.VaultRequestEventArgs vaultRequest = rContext.RequestArgs as Connectivity.Request.Vault.VaultRequestEventArgs;
            fileToView = null;
            // Reset on each call so a result from an earlier file does not leak into this one.
            m_preProcessExMessage = String.Empty;
            m_projectNode = null;
            bool result = false;
            Connectivity.Request.Common.Internal.Utils.FileUtils fileUtils = new Connectivity.Request.Common.Internal.Utils.FileUtils(rContext);
            Connectivity.Request.Document.Shared.Utils.FileUtils fileUtil = new Connectivity.Request.Document.Shared.Utils.FileUtils(rContext);
            FolderUtils folderUtil = new FolderUtils(rContext);
            
            EntityClass entityClass = new EntityClassUtils(rContext).GetEntityClass("FILE");
            GetFileVersionDependentsHelper helper =new GetFileVersionDependentsHelper( vaultRequest.VDFConnection, selectedFileVersion,entityClass.SupportsRevisions , false);

            // Later steps treat the first entry of this list as the file to open and as the
            // starting point for the project lookup.
            List<PluginOperationNode> children = helper.GetChildDependents(rContext, true, false, Connectivity.Services.Document.File.Attributes.None, false);
            List<PluginOperationNode> Components = new List<PluginOperationNode>();

            // Only dependents with an Inventor extension (.dwg included) are used to look up
            // related documents.
            foreach (PluginOperationNode pluginNode in children)
            {
                if (HasInventorExtension(fileUtils, pluginNode.FileVersion.Name))
                {
                    Components.Add(pluginNode);
                }
            }
            List<PluginOperationNode> relatedDocs = helper.GetRelatedDocuments(rContext, Components, false, Connectivity.Services.Document.File.Attributes.Hidden, false);
            List<PluginOperationNode> immediateChildren = helper.GetImmediateChildren(rContext, relatedDocs, false, Connectivity.Services.Document.File.Attributes.Hidden, false);

            // Appending keeps the original order, so index 0 still refers to the same node.
            children.AddRange(immediateChildren);
            children.AddRange(relatedDocs);

            // Fills VirtualPath on each node; the folder lookup and the local path mapping below
            // both read it.
            helper.GetVirtualPaths(rContext, children);

            if (children != null && children.Count > 0 )
            {   
           
                // Need to figure out what project file is being used
                PluginOperationNode firstDependent = children[0];
                // If the first dependent is not an Inventor file, no lookup happens and PreProcess
                // fails with NoProjectFile.
                if (HasInventorExtension(fileUtils, firstDependent.FileVersion.Name))
                {
                    Connectivity.Services.Document.FileVersion projFile = null;
                    Connectivity.Services.Document.Folder projFolder = null;

                    Connectivity.Services.Document.Folder folder = folderUtil.GetFolderByPath(firstDependent.VirtualPath.ToString());
                    ProjectFileTools tool = new ProjectFileTools(rContext);
                    // The search for the project file starts from the vault folder that holds the
                    // first dependent.
                    tool.FindProjectFileVersion(selectedFileVersion, folder, out projFile, out projFolder);

                    if (projFile != null)
                    {
                        m_projectNode = new PluginOperationNode(projFile,VirtualFolder.FromVirtualFolderPath( projFolder.FullName));
                    }
                }
            }
            if (m_projectNode == null)
            {
                this.m_preProcessExMessage = Resource.NoProjectFile;

                return result;
            }



            // The common root covers all dependents plus the project file, starting at "$/"; local
            // paths mirror the vault tree below it.
            VirtualFolder rootFolder1 = VirtualFolder.CalculateRootFolder(new List<PluginOperationNode>(children) { this.m_projectNode },
                                                                     VirtualFolder.FromVirtualFolderPath("$/"));
            try
            {
                FileResolutionSettings option = new FileResolutionSettings();
                option.CreateResolveCache = false;
                Dictionary<string, string> dict = new Dictionary<string, string>();

                foreach (PluginOperationNode op in children)
                {
                    // Each version gets its own folder, e.g. downloadToDir "C:\tmp" and Id 42 give
                    // "C:\tmp\42" on Windows.
                    op.SetLocalRootDir(rContext, rootFolder1.ToString(), downloadToDir + Path.DirectorySeparatorChar +selectedFileVersion.Id);
                    Connectivity.Services.Document.EntityInstance ent = new Connectivity.Services.Document.EntityInstance(op.FileVersion);
                    
                    // PathMap tells the download where each entity lives locally, so references
                    // resolve to these mapped paths.
                    option.PathMap[ent] = op.LocalPath;
                    // Maps lowercased vault path to lowercased local path for rewriting the
                    // project's library paths; on duplicate vault paths the first node wins.
                    string inventorProjPath = op.VirtualPath.ToString().ToLower();
                    if (!dict.ContainsKey(inventorProjPath))
                        dict.Add(inventorProjPath, op.LocalPath.ToLower());
                }
                // The project file is mapped under the same root so its relative paths line up
                // with the dependents.
                m_projectNode.SetLocalRootDir(rContext, rootFolder1.ToString(), downloadToDir + Path.DirectorySeparatorChar +selectedFileVersion.Id);

                // A cloaked project file is neither downloaded nor set as InventorProjectFilePath,
                // although PreProcess still continues.
                if (m_projectNode != null && !m_projectNode.FileVersion.File.Cloaked)
                {
                    option.InventorProjectFilePath = m_projectNode.LocalPath;
                    // An existing local project file is not downloaded again, and its library
                    // paths are not rewritten.
                    if (!new FileInfo(m_projectNode.LocalPath).Exists)
                    {
                        fileUtil.DownloadFileVersion(m_projectNode.FileVersion, m_projectNode.LocalPath, true, option);

                        FixReferenceUtils util = new FixReferenceUtils(rContext);
                        // The downloaded project file is made writable so
                        // UpdateProjectLibraryPaths can rewrite it in place.
                        Autodesk.DataManagement.Client.Framework.Internal.FileSystemUtils.SetFileReadOnlyStatus(new FilePathAbsolute(m_projectNode.LocalPath), false);
                        util.UpdateProjectLibraryPaths(m_projectNode.LocalPath, dict);
                    }
                }

                {
                    Dictionary<Connectivity.Services.Document.FileVersion, string> downloadFile = new Dictionary<Connectivity.Services.Document.FileVersion, string>();
                    foreach (PluginOperationNode op in children)
                    {
                        // Cloaked files and files already present are skipped, so only new
                        // downloads are marked read-only below.
                        if (!op.FileVersion.File.Cloaked && !new System.IO.FileInfo(op.LocalPath).Exists)
                        {
                            downloadFile.Add(op.FileVersion, op.LocalPath);
                        }
                    }
                    fileUtil.DownloadFiles(downloadFile, downloadToDir, true, option);

                    foreach (string path in downloadFile.Values)
                    {
                        // Downloaded dependents are left read-only, while the project file stays
                        // writable.
                        Autodesk.DataManagement.Client.Framework.Internal.FileSystemUtils.SetFileReadOnlyStatus(new FilePathAbsolute(path), true);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while mapping or downloading ends PreProcess with false; files
                // already written stay on disk.
                m_downloadException = e;
                return result;
            }

            // The first dependent's mapped local path is the file handed to the viewer.
            fileToView = children[0].LocalPath;
            return true;
        }

        private bool HasInventorExtension(Connectivity.Request.Common.Internal.Utils.FileUtils fileUtils, string path)
        {
            return fileUtils.HasExtension(path, inventorExtensions);
        }

        // Used to pick dependents for the related-document search and to check the first
        // dependent; .ipj and .idv are not in this list.
        private static readonly string[] inventorExtensions = new string[] { ".iam", ".ipn", ".ipt", ".idw", ".dwg", ".ide" };
    }

    internal class ViewUtils
    {
        /// <summary>
        /// Types that GetViewFileRestriction refuses with Resource.cantViewError.
        /// </summary>
        private static readonly string[] cantViewExtensions = new string[] { ".ipj", ".idv" };

        private Connectivity.Request.Runtime.RequestContext m_rContext;
        public ViewUtils(Connectivity.Request.Runtime.RequestContext rContext)
        {
            // A null context is rejected at construction, so later calls can use m_rContext
            // directly.
            if (rContext == null)
            {
                throw new Exception("rContext == null");
            }
            m_rContext = rContext;
        }
        /// <summary>
        /// get a supported view file restriction message if there is one. else returns String.empty
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="viewerApp"></param>
        /// <returns></returns>
        public string GetViewFileRestriction(string fileName, string viewerApp)
        {
            string restriction = string.Empty;
            if (new  Connectivity.Request.Common.Internal.Utils.FileUtils(m_rContext).HasExtension(fileName, cantViewExtensions))
            {
                restriction = Resource.cantViewError;
            }

            return restriction;
        }
        public string GetViewerPath()
        {
            // Resolved through InventorApplicationLocations; GetViewInfo places the result in
            // ViewerPath.
            return Connectivity.Request.Document.Shared.Utils.InventorApplicationLocations.GetInventorViewerPath();

        }
    }

    /// <summary>
    /// Extends the update-view handler contract with a read-only project file record.
    /// </summary>
    public interface IInventorUpdateViewExtensionHandler : Connectivity.Request.Document.Currency.ExtensionHandler.IUpdateViewExtensionHandler
    {
        Connectivity.Request.Document.Currency.FileOperationRecord ProjectFile { get; }
    }
}
