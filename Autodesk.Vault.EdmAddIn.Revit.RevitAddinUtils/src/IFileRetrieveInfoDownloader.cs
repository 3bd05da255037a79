using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    /// <summary>
    /// Create downloaded file retirieve info.
    /// </summary>
    public interface IFileRetrieveInfoDownloader
    {
        /// <summary>
        /// Download all files if necessary.
        /// </summary>
        /// <param name="fileRetriever"></param>
        /// <param name="allFiles"></param>
        void DownloadAllFiles(IFileRetriever fileRetriever, Dictionary<long, FileRetrieveInfo> allFiles);

        /// <summary>
        /// move file to local mapping folder
        /// </summary>
        /// <param name="fileRetriever"></param>
        /// <param name="redirectFiles"></param>
        void RedirectFilesToMappingFolder(IFileRetriever fileRetriever, List<FileRetrieveInfo> redirectFiles);

        /// <summary>
        /// Download one file from vault to local.
        /// </summary>
        /// <param name="fileRetrieveInfo"></param>
        void DownloadFile(FileRetrieveInfo fileRetrieveInfo);
    }
}
