/*
 * Serves view requests for DWG files. It downloads the selected version and its dependents into
 * the temporary folder, each under a local path derived from its vault folder relative to their
 * common root. It then reports the first downloaded file and a viewer path so the caller can start
 * the viewer. A download failure is kept in a field, returned as the ViewInfo message on the same
 * call, and then cleared.
 */
using System;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Common.Internal.Utils;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Autodesk.DataManagement.Client.Framework.Internal;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Vault;
using File = System.IO.File;
using EntityInstance = Connectivity.Request.Foundation.Currency.EntityInstance;
using FolderUtils = Connectivity.Request.Document.Shared.Utils.FolderUtils;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    [ExtensionHandlerAttribute(new[] { "dwg" })]
    public class ViewExtensionHandler : IViewExtensionHandler
    {
        public ViewExtensionHandler()
        {
        }

        #region IViewExtensionHandler implementation

        public ViewFileType ViewFileType => ViewFileType.Web;

        //Will be used to save the last exception and to make sure that's the cause the download error
        private Exception m_downloadException;

        // A null version gives an empty message with no process to start; otherwise StartProcess,
        // the viewer path and the file are set only when PreProcess succeeds.
        public ViewInfo GetViewInfo(RequestContext rContext, FileVersion selectedFileVersion, string tempDownLoadDir)
        {
            var viewInfo = new ViewInfo();            
            viewInfo.ViewFileType = ViewFileType;                        

            var message = string.Empty;
            if (null == selectedFileVersion)
            {
                viewInfo.Message = message;
                return viewInfo;
            }

            var folderUtils = new FolderUtils(rContext);

            var tempDirInfo = new System.IO.DirectoryInfo(tempDownLoadDir);
            viewInfo.TempDirectory = tempDirInfo;

            string fileToView;
            if (PreProcess(rContext, tempDownLoadDir, selectedFileVersion, out fileToView))
            {
                viewInfo.StartProcess = true;

                var viewUtils = new ViewUtils(rContext);
                viewInfo.ViewerPath = viewUtils.GetViewerPath(fileToView);
                viewInfo.FileToView = fileToView;
            }

            // Only a failed PreProcess sets this; clearing it keeps a later request from reporting
            // an old failure.
            if (this.m_downloadException != null)
            {
                message = this.m_downloadException.Message;
                viewInfo.HasDownloadException = true;
                this.m_downloadException = null;
            }
            viewInfo.Message = message;
            return viewInfo;
        }

        // Ignores its argument; the viewer comes from ViewUtils.GetViewerPath.
        public void SetViewerApplication(string viewer)
        {

        }

        #endregion

        // Expects RequestArgs to be VaultRequestEventArgs, since its connection is used without a
        // null check. Returns false only when a download throws; exceptions raised before the
        // download loop propagate to the caller.
        private bool PreProcess(RequestContext rContext, string downloadToDir, FileVersion selectedFileVersion, out string fileToView)
        {
            var context = rContext.RequestArgs as VaultRequestEventArgs;
            fileToView = null;

            var entityClassUtils = new EntityClassUtils(rContext);
            // Get the 'File' EntityClass to see if it supports versioning
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass fileClass = entityClassUtils.GetEntityClass("FILE");

            var getFileVersionDependentsHelper = new GetFileVersionDependentsHelper(context.VDFConnection, selectedFileVersion, fileClass.SupportsRevisions);

            var childOperationNodes = getFileVersionDependentsHelper.GetChildDependents(rContext, true, false);
            // Virtual paths are filled in before the common root of all the nodes' folders,
            // starting from $/, is computed; local paths then mirror the folder layout below that
            // root.
            getFileVersionDependentsHelper.GetVirtualPaths(rContext, childOperationNodes);

            //Calculate root folder
            var rootFolder = VirtualFolder.CalculateRootFolder(childOperationNodes, VirtualFolder.FromVirtualFolderPath("$/"));

            //Calculate local root directory and Local path for each EntityInstance
            var fileResolutionSettings = new FileResolutionSettings();
            fileResolutionSettings.CreateResolveCache = false;

            // Every local path is set and entered in the path map before any download, so each
            // download can resolve references to files that are fetched later.
            foreach (PluginOperationNode operationNode in childOperationNodes)
            {
                // Because we need children DependentFileNames download as well to get corresct bakdge displayed
                operationNode.SetLocalRootDir(rContext, rootFolder.ToString(), downloadToDir);
                var entityInstance = new EntityInstance(operationNode.FileVersion);
                fileResolutionSettings.PathMap[entityInstance] = operationNode.LocalPath;
            }

            //Download these files to proper location in physical path
            try
            {
                var commonFileUtils = new Connectivity.Request.Common.Internal.Utils.FileUtils(rContext);
                var fileUtils = new Connectivity.Request.Document.Shared.Utils.FileUtils(rContext);
                foreach (PluginOperationNode operationNode in childOperationNodes)
                {
                    // Because we need children DependentFileNames download as well to get corresct bakdge displayed
                    operationNode.SetLocalRootDir(rContext, rootFolder.ToString(), downloadToDir);

                    // Cloaked files are skipped, and a file already at its local path is not
                    // downloaded again, so repeated views reuse earlier downloads; fresh downloads
                    // are marked read-only.
                    if (!operationNode.FileVersion.File.Cloaked)
                    {
                        if (!new System.IO.FileInfo(operationNode.LocalPath).Exists)
                        {
                            fileUtils.DownloadFileVersion(operationNode.FileVersion, operationNode.LocalPath, true, fileResolutionSettings);
                            Autodesk.DataManagement.Client.Framework.Internal.FileSystemUtils.SetFileReadOnlyStatus(new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(operationNode.LocalPath), true);
                        }
                    }
                   
                }
            }
            catch (Exception ex)
            {
                // The first failing download stops the loop, and the exception is kept for
                // GetViewInfo to report.
                m_downloadException = ex;
                return false;
            }
            // The first dependent node is taken as the file to view.
            fileToView = childOperationNodes[0].LocalPath;
            return true;
        }
    }
}
