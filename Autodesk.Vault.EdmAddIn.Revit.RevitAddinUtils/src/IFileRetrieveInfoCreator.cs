using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
using Connectivity.Services.Document;
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    /// <summary>
    /// Creator downloaded file retirieve info.
    /// </summary>
    public interface IFileRetrieveInfoCreator
    {
        /// <summary>
        /// Create all files need download from vault to local.
        /// </summary>
        /// <param name="rootFileVersion"></param>
        /// <returns></returns>
        Dictionary<long, FileRetrieveInfo> GetAllFileRetrieveInfos(IFileRetriever fileRetriever, FileVersion rootFileVersion, bool releaseBiased);

        /// <summary>
        /// Get All related files & folder of fileVersion
        /// </summary>
        /// <param name="fileVersion">The specified  FileVersion </param>
        /// <param name="releaseBiased">True means get the released file when file has relese version, otherwise return checkout file.</param>
        /// <returns>The dependency list</returns>
        List<FileVersion.Dependency> GetAllRelatedFiles(FileVersion rootFileVersion, bool releaseBiased, bool islatest);

        /// <summary>
        /// Refresh local file status and redirect the file to validate workingFolder
        /// </summary>
        /// <param name="redirectFiles">All need redirect files</param>
        void RedirectFilesToWorkingFolder(IFileRetriever fileRetriever, List<FileRetrieveInfo> redirectFiles);
    }
}
