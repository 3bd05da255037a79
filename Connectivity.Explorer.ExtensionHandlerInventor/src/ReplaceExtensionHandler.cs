using System;
using System.Collections.Generic;
using Connectivity.Explorer.Document;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Util.Apprentice;
using SDI = Inventor;
using Connectivity.Services.Document;
using Connectivity.Request.ExtensionHandler;
using Connectivity.Request.ExtensionHandler.FileResolution;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Common.Vault;
using Autodesk.Connectivity.WebServices;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
using GetFileVersionDependentsHelper = Connectivity.Explorer.Document.GetFileVersionDependentsHelper;
using ReferenceFileCacheEntry = Autodesk.DataManagement.Client.ExtensionHandler.Inventor.ReferenceFileCacheEntry;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    /// <summary>
    /// Inventor specific replace extension handler.
    /// </summary>
    public class ReplaceExtensionHandler : IReplaceExtensionHandler
    {
        #region Private Data Members

        // these are the valid inventor extensions
        private static readonly string[] inventorExtensions = new string[] { ".iam", ".ipn", ".ipt", ".idw" };

        /// <summary>
        /// One helper is reused for every GetDependents call made by this handler instance.
        /// </summary>
        private GetFileVersionDependentsHelper m_fvdh = new GetFileVersionDependentsHelper();

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReplaceExtensionHandler()
        {
        }

        /// <summary>
        /// Gets the file dependents.
        /// </summary>
        /// <param name="fileVersion">This is the file version we are trying to get dependents for.</param>
        /// <returns>Returns the list of dependents (based on data from a server request).</returns>
        public List<PluginOperationNode> GetDependents(FileVersion fileVersion)
        {
            List<PluginOperationNode> allDependents = ReplaceExtHandler.GetDependentOperationNodes(fileVersion, new GetFileVersionDependentsHelper.FilterParentDelegate(this.FilterParent), m_fvdh);

            SetDefaultOpTypes(allDependents);

            return allDependents;
        }

        /// <summary>
        /// Gets the hidden dependencies associated with the specified parent operation node.
        /// </summary>
        /// <param name="parentOpNode">the parent operation node to get the hidden dependencies for.</param>
        /// <returns>returns the hidden dependencies associated with this node.</returns>
        public List<PluginOperationNode> GetAdditionalDependents(PluginOperationNode parentOpNode)
        {
            // set up our own operation node dictionary
            if (FixReferenceUtils.IsProjectFile(parentOpNode.FileVersion.Name) || parentOpNode.ProjectFile != null)
            {
                // ignore this call if it is a project file, or we already have one
                return new List<PluginOperationNode>();
            }

            List<PluginOperationNode> dependsConvert = new List<PluginOperationNode>();
            dependsConvert.Add(parentOpNode);

            // locate all of the project files
            List<PluginOperationNode> parentProjectFiles = GetParentProjectFiles(dependsConvert);

            // cycle through all of them and make them hidden so they do not show up, but still get downloaded
            foreach (PluginOperationNode projNode in parentProjectFiles)
            {
                projNode.CheckoutAllowed = false;
                // Project files are included with code 2, unlike the 1 set for direct parents in
                // SetDefaultOpTypes.
                projNode.IncludeInOperation = 2;
            }

            SetDefaultOpTypes(parentProjectFiles);

            return parentProjectFiles;
        }

        /// <summary>
        /// Determines whether or not the parent child relationship is a "fixable" relationship, meaning
        /// whenever a relationship shows up in the Inventor example, it is always an "out of date" derived or
        /// content center relationship. These relationships if included in the replace operation,
        /// may cause dialog boxes and rule violations on non-generated files.
        /// </summary>
        /// <param name="parent">the parent</param>
        /// <param name="child">the child</param>
        /// <returns>True if fixable. Otherwise false.</returns>
        public bool IsFixableDependent(PluginOperationNode parent, PluginOperationNode child)
        {
            return true;
        }

        /// <summary>
        /// This method exists here to filter out parents in special cases. If a parent should
        /// not be included in a dependency call this method allows the filtering of the parent.
        /// </summary>
        /// <param name="fvd">This is the parent dependencies file version to examine.</param>
        private bool FilterParent(FileVersion.Dependency fvd)
        {
            // don't bother adding published views...move on to the next file version since we don't
            // need published views and it will cause a malformed file
            if (fvd.Parent.FileClass == FileClassification.DesignVisualization ||
                fvd.Parent.FileClass == FileClassification.DesignVisualizationAttachment)
            {
                // Returning false leaves the parent out; published views and their attachments are
                // never brought into a replace.
                return false;
            }

            // Exact, case-sensitive comparison of the link type.
            if (fvd.LinkType == "AutoCAD")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method used to update references of files in Inventor based on a replace file operation.
        /// Performs all necessary file operations such as checkout (which brings down all necessary files), 
        /// getting reference information (all files referencing the source file), updating the the files with 
        /// the new reference (the replace source file), and checking the files back in.
        /// </summary>
        /// <param name="opNodes">The operation nodes we're to update projects</param>
        /// <param name="projectNodeUsed">The project file node each operation node read from.</param>
        /// <param name="progressNotifier">the progress notifier object used to notify the main application of progress.</param>
        /// <returns>Returns a message string if a failure occurred during the process.</returns>
        public List<PluginStatus> UpdateReferences(List<PluginOperationNode> opNodes,
                                                   IProgressNotifier progressNotifier,
                                                   out string projectNodeUsed)
        {
            List<PluginStatus> statusList = new List<PluginStatus>();

            Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>> parentOldReferencesIndex = new Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>>();

            projectNodeUsed = string.Empty;

            // total number of files to operate on together with getting references and updating references
            progressNotifier.NumFiles = opNodes.Count * 2;

            // For now, we only support projects containing one IPJ file.

            // The first node (of all selected nodes) is the root file.

            PluginOperationNode topOpNode = opNodes[0];

            // Only the root node's project file is used for all nodes; with none, nothing is read
            // or updated and an empty status list is returned.
            if (topOpNode.ProjectFile != null)
            {
                FixReferenceUtils.GetOldReferenceMap(parentOldReferencesIndex, opNodes, statusList, progressNotifier, topOpNode.ProjectFile);


                // Any status from the read pass, not only errors, stops the update, and the
                // project path is reported only when the update runs.
                if (statusList.Count == 0) // no error?
                {
                    projectNodeUsed = topOpNode.ProjectFile.LocalPath;

                    FixReferenceUtils.UpdateAllReferences(parentOldReferencesIndex, opNodes, false,
                    statusList, progressNotifier, topOpNode.ProjectFile);
                }
            }


            return statusList;
        }

        /// <summary>
        /// This method validates a replace file in Inventor for a particular parent. This is described in
        /// more detail in IReplaceExtensionHandler.
        /// </summary>
        /// <param name="origFile">the file we will be removing when we replace</param>
        /// <param name="deps">The dependency list for the source file</param>
        /// <param name="newFile">the file we will be adding when we replace</param>
        /// <param name="newFolder">the folder the new file is going to exist in after replace</param>
        /// <returns>Returns an error message if replace cannot be performed. Otherwise an empty string must
        /// be returned.</returns>
        public string ValidateReplaceFile(Connectivity.Services.Document.File origFile, List<PluginOperationNode> deps, Connectivity.Services.Document.File newFile, Folder newFolder)
        {
            string returnMsg = string.Empty;

            // we do not want to replace files in an invalid library
            VirtualFolder commonCoi = FixReferenceUtils.GetCommonCOI(deps);
            VirtualFolder destFolder = VirtualFolder.FromVirtualFolderPath(newFolder.FullName);

            // A check is needed only when a non-empty common folder exists and the destination
            // lies outside it.
            if (commonCoi != null && commonCoi.Length > 0 && !destFolder.IsEqualOrSubFolderOf(commonCoi, true))
            {
                bool foundGrandparent = false;

                // now see if the destination is a grandparent in the project file, which needs to be allowed for
                // replace.
                Folder[] parentFolders = origFile.ParentFolders;
                foreach (Folder parentFolder in parentFolders)
                {
                    // A destination equal to one of the original file's own folders
                    // (case-insensitive) is still allowed.
                    if (String.Compare(parentFolder.FullName, newFolder.FullName, true) == 0)
                    {
                        foundGrandparent = true;
                        break;
                    }
                }

                if (!foundGrandparent)
                {
                    // in this case, since it is finding a new copy of the root file, we just need a single file path for
                    // error reporting get messed up if the user changes the folder
                    // a failure has occurred

                    PluginOperationNode node = deps[0];

                    // Only the first dependency's name appears in the message.
                    returnMsg = string.Format(Connectivity.Explorer.ExtensionHandlerInventor.Strings.noCommonCOI, node.FileVersion.Name);
                }
            }

            return returnMsg;
        }

        /// <summary>
        /// This method is used to determine which parent files we're allowed to replace. Returns null if the file in 
        /// question should not display a replace option in a context menu.
        /// </summary>
        /// <param name="fullFileName">Name of the file to get restrictions for.</param>
        /// <returns>The 'fail' string. See above.</returns>
        public string GetReplaceFileRestriction(string fullFileName)
        {
            return string.Empty;
        }

        /// <summary>
        /// This is a method my replace calls in order to determine if we need a precheck or not. Inventor
        /// has no use for a precheck on replace file, so we will return false.
        /// </summary>
        /// <param name="fileName">the filename to determine precheck for</param>
        /// <returns>returns false since Inventor has no use for precheck in replace file</returns>
        public bool IsPrecheckRequired(string fileName)
        {
            return false;
        }

        /// <summary>
        /// This method is called prior to an attempt to replace a file. Since we are about to perform a 
        /// GetLatest operation which will destroy whatever cache a user currently has, we must explicitly warn 
        /// the user before performing this operation. DataLoss may occur to these files.
        /// </summary>
        /// <param name="parentName">the name of the parent file to be warned of.</param>
        /// <param name="warningsList">the out parameter list that will hold our warning plugin statuses.</param>
        /// <returns>string warning</returns>
        public string GetDataLossWarnings(string parentName, out List<PluginStatus> warningsList)
        {
            warningsList = new List<PluginStatus>();
            warningsList.Add(new PluginStatus(
                parentName, PluginStatus.PluginStatusCode.WARNING, Strings.copyDesignDataLossWarning));

            return Strings.dataLossQuestion;
        }

        /// <summary>
        /// Determines whether or not replace with grand parent is allowed in this extension handler.
        /// </summary>
        /// <returns>Returns true if replace with grand parent is allowed. Otherwise false.</returns>
        public bool IsReplaceWithGrandParentAllowed()
        {
            return false;
        }

		/// <summary>
		/// this method is called before downloading to perform any special pre-processing 
		/// the plugin needs to do before downloading begins.
		/// </summary>
		/// <param name="resolveSettings">settings that a project node uses to resolve local files.</param>
		/// <param name="virtualToLocalPathMap">local paths to downloaded files.</param>
		public void PreDownload(FileResolutionSettings resolveSettings, Dictionary<string, string> virtualToLocalPathMap)
		{
			// The project file and library paths must be resolved locally before download so
			// downloaded files land where references expect.
			FixReferenceUtils.DownloadProjectFileAndUpdateLibraryPaths(resolveSettings, virtualToLocalPathMap);
		}

        /// <summary>
        /// This method creates a list of all of the parent file versions.
        /// </summary>
        /// <param name="parentDeps">The list of parent file versions to add as children to the project file</param>
        /// <returns>the list of parent project file operation nodes</returns>
        private List<PluginOperationNode> GetParentProjectFiles(List<PluginOperationNode> parentDeps)
        {
            Dictionary<File, PluginOperationNode> projFileNodes = new Dictionary<File, PluginOperationNode>();

            // locate all the project files we use to mimic our workspace
            for (int i = 0; i < parentDeps.Count; i++)
            {
                // Uses the narrower extension list without .dwg, so DWG parents never get a
                // project file here.
                if (Path.HasExtension(parentDeps[i].FileVersion.Name, inventorExtensions))
                {
                    // declare these out parameters for server call
                    FileVersion projFileVer = null;
                    Folder projFolder = null;

                    Folder folder = RequestWrapper.GetFolderByPathRequestWrapper(parentDeps[i].VirtualPath.FolderPathWithoutEndDelimeter());

                    ProjectFileTools.FindProjectFileVersion(ConnectionManager.Instance.Connection, parentDeps[i].FileVersion, folder, out projFileVer, out projFolder);

                    if (projFileVer != null)
                    {
                        File projFile = projFileVer.File;
                        // The file is brought to its latest version first so the node is built
                        // from the current project file.
                        RequestWrapper.UpdateToLatestFileVersionRequestWrapper(projFile, false);

                        PluginOperationNode projOp = null;

                        // Parents sharing a project file share one node, so each project file is
                        // returned once.
                        if (projFileNodes.ContainsKey(projFile.FileVersion.File))
                        {
                            projOp = projFileNodes[projFile.FileVersion.File];
                        }
                        else
                        {
                            projOp = new PluginOperationNode(projFile.FileVersion, VirtualFolder.FromVirtualFolderPath(projFolder.FullName));
                            projFileNodes[projFile.FileVersion.File] = projOp;
                        }

                        parentDeps[i].ProjectFile = projOp;
                    }
                    else
                    {
                        // Any Inventor parent without a project file aborts the whole lookup.
                        throw new Exception(Strings.noProjectFile);
                    }
                }
            }

            return new List<PluginOperationNode>(projFileNodes.Values);
        }

        /// <summary>
        /// Sets the default operation types on all op nodes in our list.
        /// </summary>
        /// <param name="dependents">the dependent list to set the default operation type on</param>
        private void SetDefaultOpTypes(List<PluginOperationNode> dependents)
        {
            if (dependents.Count == 0)
            {
                return;
            }

            PluginOperationNode opNode = dependents[0];

            // The root node is always set to BY_DESIGN, whatever it held before.
            opNode.OperationType =
                PluginOperationNode.FileOperationType.BY_DESIGN;

            // skip the first file because we just handled it
            for (int i = 1; i < dependents.Count; i++)
            {
                PluginOperationNode node = dependents[i];

                // if this file is already handled by design continue
                if (node.OperationType == PluginOperationNode.FileOperationType.BY_DESIGN)
                {
                    continue;
                }
               
                // otherwise just set the file to loose files since therefore we will be replacing any usages
                // of the file
                node.OperationType =
                    PluginOperationNode.FileOperationType.LOOSE_FILES;

                // A parent that directly references the root is made checkable and included with
                // code 1; other parents stay LOOSE_FILES with their previous flags.
                foreach (PluginVersionDependency parentDependency in node.ChildDependencies)
                {
                    if (parentDependency.OperationNode == opNode)
                    {
                        node.CheckoutAllowed = true;
                        node.IncludeInOperation = 1;
                        break;
                    }
                }
            }
        }
    }
}
