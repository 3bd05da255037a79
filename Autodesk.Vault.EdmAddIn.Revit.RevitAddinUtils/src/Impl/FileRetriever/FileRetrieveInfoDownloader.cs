/*
 * Carries out the plan built by FileRetrieveInfoCreator. It downloads each entry the retriever
 * marks as needed. For latest retrieval it also moves files that are not workshared out of working
 * folders into mapping folders. For each file, the recorded local state decides whether to skip
 * it, only reset its creation date, or download the version and re-check whether it is workshared.
 * Target path info is updated in place, so later steps see the new paths.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl.FileRetriever
{
    /// <summary>
    /// Download all files need download from vault to local.
    /// </summary>
    [ActiveClass(typeof(IFileRetrieveInfoDownloader))]
    public class FileRetrieveInfoDownloader : IFileRetrieveInfoDownloader
    {
        private IVaultFile _vaultFile;
        private IRevitDoc _revitDoc;
        private IFileSystem _fileSystem;
        private IVaultMapping _vaultMapping;

        public FileRetrieveInfoDownloader(IVaultFile vaultFile, IRevitDoc revitDoc, IFileSystem fileSystem, IVaultMapping vaultMapping)
        {
            _vaultFile = vaultFile;
            _revitDoc = revitDoc;
            _fileSystem = fileSystem;
            _vaultMapping = vaultMapping;
        }

        /// <summary>
        /// Download all files if necessary.
        /// </summary>
        /// <param name="fileRetriever"></param>
        /// <param name="allFiles"></param>
        public void DownloadAllFiles(IFileRetriever fileRetriever, Dictionary<long, FileRetrieveInfo> allFiles)
        {
            foreach (var fileRetrieveInfo in allFiles.Values)
            {
                // The retriever decides whether a download is needed; DownloadFile then checks
                // LocaLFileState again before any transfer.
                if (fileRetriever.IsDownloadNecessary(fileRetrieveInfo))
                {
                    DownloadFile(fileRetrieveInfo);
                }
            }
        }

        /// <summary>
        /// move file to local mapping folder
        /// </summary>
        /// <param name="fileRetriever"></param>
        /// <param name="redirectFiles"></param>
        public void RedirectFilesToMappingFolder(IFileRetriever fileRetriever, List<FileRetrieveInfo> redirectFiles)
        {
            // Only for workingFolder
            if (fileRetriever.IsLatest == false || redirectFiles == null || redirectFiles.Count <= 0)
            {
                // Historical retrieval, a null list or an empty list ends here with no change.
                return;
            }

            var folderMappings = _vaultMapping.GetFolderMappings();
            var workingFolderMappings = _vaultMapping.GetAllWorkingFolderMappings().ToList();
            foreach (var fileRetrieveInfo in redirectFiles)
            {
                if (fileRetrieveInfo.TargetPathInfo.IsWorkshared ||
                    fileRetrieveInfo.TargetPathInfo.IsMappingFolder)
                {
                    // Workshared files, and entries already aimed at a mapping folder, stay where
                    // they are.
                    continue;
                }

                // The target is recalculated from the first parent dependency, so each entry needs
                // at least one entry in ParentDeps. Only a result inside a mapping folder leads to
                // a move.
                var redirectInfo = fileRetriever.CalculateTargetPathInfo(fileRetrieveInfo.ParentDeps[0], fileRetrieveInfo.VaultPath, folderMappings, workingFolderMappings);
                if (redirectInfo.IsMappingFolder)
                {
                    // Path, mapping flag and local state change only when the move succeeds;
                    // otherwise the entry keeps its old path. The accessibility, open and
                    // workshared flags are not refreshed.
                    if (_fileSystem.MoveFile(fileRetrieveInfo.TargetPathInfo.PhysicalPath, redirectInfo.PhysicalPath))
                    {
                        fileRetrieveInfo.TargetPathInfo.PhysicalPath = redirectInfo.PhysicalPath;
                        fileRetrieveInfo.TargetPathInfo.IsMappingFolder = redirectInfo.IsMappingFolder;
                        fileRetrieveInfo.TargetPathInfo.LocaLFileState = redirectInfo.LocaLFileState;
                    }
                }
            }
        }

        /// <summary>
        /// Download one file from vault to local.
        /// </summary>
        /// <param name="fileRetieveInfoItem"></param>
        public void DownloadFile(FileRetrieveInfo fileRetieveInfoItem)
        {
            // Download is not necessary
            if (fileRetieveInfoItem.TargetPathInfo.LocaLFileState == VaultToLocalFileState.VERSION_UTD)
            {
                // VERSION_UTD means the local file already matches, so nothing is written.
                return;
            }
            // Uptodate just ajust time
            else if (fileRetieveInfoItem.TargetPathInfo.LocaLFileState == VaultToLocalFileState.UPTODATE)
            {
                // UPTODATE keeps the local content and only sets its creation date to the
                // version's CreateDate.
                _fileSystem.SetCreationDate(fileRetieveInfoItem.TargetPathInfo.PhysicalPath, fileRetieveInfoItem.FileVersion.CreateDate);
            }
            else
            {
                // Any other state downloads the version to the target path. The workshared flag is
                // read again because the file content has just changed.
                _vaultFile.DownloadFileVersion(fileRetieveInfoItem.FileVersion, fileRetieveInfoItem.TargetPathInfo.PhysicalPath);
                fileRetieveInfoItem.TargetPathInfo.IsWorkshared = _revitDoc.IsWorksharedFile(fileRetieveInfoItem.TargetPathInfo.PhysicalPath);
            }
        }
    }
}
