using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl.FileRetriever
{
    /// <summary>
    /// Find FileRetrieveInfo by some filter conditon
    /// </summary>
    [ActiveClass(typeof(IFileRetrieveInfoFinder))]
    public class FileRetrieveInfoFinder : IFileRetrieveInfoFinder
    {
        private IRevitDoc _revitDoc;

        public FileRetrieveInfoFinder(IRevitDoc revitDoc)
        {
            _revitDoc = revitDoc;
        }

        /// <summary>
        /// Find the root file retireve info
        /// </summary>
        /// <param name="allFiles"></param>
        /// <returns></returns>
        public FileRetrieveInfo FindRootFile(Dictionary<long, FileRetrieveInfo> allFiles)
        {
            FileRetrieveInfo rootFile = null;
            foreach (var fileItem in allFiles.Values)
            {
                if (fileItem.ParentDeps.Count > 0 && fileItem.ParentDeps[0].Parent == null)
                {
                    rootFile = fileItem;
                    break;
                }
            }

            // root file should be load file
            if (rootFile == null || rootFile.TargetPathInfo == null || _revitDoc.IsFileAccessible(rootFile.TargetPathInfo.PhysicalPath) == false)
            {
                return null;
            }
            return rootFile;
        }

        /// <summary>
        /// Find th file retrieve info that linked file may link with another mapping folder.
        /// </summary>
        /// <param name="allFiles"></param>
        /// <returns></returns>
        public List<FileRetrieveInfo> FindFilesNeedRedirect(Dictionary<long, FileRetrieveInfo> allFiles)
        {
            var redirectFiles = new List<FileRetrieveInfo>();
            foreach (var fileTempInfo in allFiles.Values)
            {
                // Mapping folder targets that cannot be accessed are candidates to be sent to the
                // working folder.
                if (fileTempInfo.TargetPathInfo.IsMappingFolder && fileTempInfo.TargetPathInfo.IsAccessible == false)
                {
                    redirectFiles.Add(fileTempInfo);
                }
            }
            return redirectFiles;
        }

        /// <summary>
        /// Find the file retrieve info that file in working folder need to override by vault newest file 
        /// </summary>
        /// <param name="fileRetriever"></param>
        /// <param name="allFiles"></param>
        /// <returns></returns>
        public List<FileRetrieveInfo> FindFilesNeedOverwrite(IFileRetriever fileRetriever, Dictionary<long, FileRetrieveInfo> allFiles)
        {
            var overwriteFiles = new List<FileRetrieveInfo>();
            foreach (var fileTempInfo in allFiles.Values)
            {
                // Only files that already exist locally and are accessible would be overwritten by
                // a download.
                if (fileRetriever.IsDownloadNecessary(fileTempInfo) && fileTempInfo.TargetPathInfo.IsAccessible)
                {
                    overwriteFiles.Add(fileTempInfo);
                }
            }
            return overwriteFiles;
        }

        /// <summary>
        /// Find the invalid file retrieve info that file has latest version and is be openning in Revit or is cloaked.
        /// </summary>
        /// <param name="fileRetriever"></param>
        /// <param name="allFiles"></param>
        /// <returns></returns>
        public List<FileRetrieveInfo> FindFilesInvalid(IFileRetriever fileRetriever, Dictionary<long, FileRetrieveInfo> allFiles)
        {
            var invalidFiles = new List<FileRetrieveInfo>();
            //Find open fle
            var rootFile = FindRootFile(allFiles);
            foreach (var fileTempInfo in allFiles.Values)
            {
                // The state is reset on every call, so marks from an earlier pass never remain. A
                // file open in Revit is reported only when a download would replace it. The
                // cloaked check runs only if the open check did not match.
                fileTempInfo.State = FileRetrieveInfo.RetrieveState.S_OK;
                // Find if openning
                if (fileTempInfo.TargetPathInfo.IsOpened && fileRetriever.IsDownloadNecessary(fileTempInfo))
                {
                    fileTempInfo.State = FileRetrieveInfo.RetrieveState.E_DownloadForOpen;
                    invalidFiles.Add(fileTempInfo);
                }
                // Find if cloaked
                else if (fileTempInfo.FileVersion.IsCloaked)
                {
                    fileTempInfo.State = FileRetrieveInfo.RetrieveState.E_FileCloaked;
                    invalidFiles.Add(fileTempInfo);
                }
            }
            return invalidFiles;
        }
    }
}
