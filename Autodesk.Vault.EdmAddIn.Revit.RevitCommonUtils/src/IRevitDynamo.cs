using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using DynamoService;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface provides methods to operate revit file.
    /// </summary>
    public interface IRevitDynamo
    {
        /// <summary>
        /// Get all the sheet infos.
        /// </summary>
        /// <param name="revitFilePath">Revit file full path.</param>
        /// <returns>sheets.</returns>
        Dictionary<long, RevitSheet> GetSheets(string revitFilePath);

        /// <summary>
        /// Get existing links,if link file not exist,not return.
        /// </summary>
        /// <param name="revitFilePath">Revit file full path.</param>
        /// <returns>existing links.</returns>
        List<FileReference> GetExistingLinks(string revitFilePath);

        /// <summary>
        /// Get all links.
        /// </summary>
        /// <param name="revitFilePath">Revit file full path.</param>
        /// <returns>all links.</returns>
        List<FileReference> GetAllLinks(string revitFilePath);

        /// <summary>
        /// Update links.
        /// </summary>
        /// <param name="revitFilePath">Revit file full path.</param>
        /// <param name="resolvedFileReferences">resolved links.</param>
        /// <returns>successful or not</returns>
        bool UpdateLinks(string revitFilePath, List<FileReference> resolvedFileReferences);

        /// <summary>
        /// Create viz file.
        /// </summary>
        /// <param name="localRevitFilePath">input local file path.</param>
        /// <param name="revitPublishOption">revit publish option.</param>
        /// <returns>viz file path,if failed,return empty string</returns>
        string CreateVizFile(string localRevitFilePath, RevitPublishOption revitPublishOption);

        /// <summary>
        /// Copy Model.
        /// </summary>
        /// <param name="sourceFilePath">source file path.</param>
        /// <param name="destFileLocalPath">destination file path.</param>
        /// <param name="overwrite">bool value indicate if overwrite.</param>
        void CopyModel(string sourceFilePath, string destFileLocalPath, bool overwrite);
    }
}
