using Autodesk.DataManagement.Client.Framework.Currency;
using Connectivity.Common;
using Connectivity.Services.Document;
using DynamoService;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface provides method to add sheets.
    /// </summary>
    public interface ISheetsAddor
    {
        /// <summary>
        /// Add sheets
        /// </summary>
        /// <param name="fileVersion">Revit file version</param>
        /// <param name="sheetSetVaultPath">sheet set file vault path</param>
        /// <param name="dwfNamePrefix">dwf name prefix</param>
        /// <param name="sheetInfos">selected sheets info</param>
        /// <param name="publishOption">publish option</param>
        void AddSheets(FileVersion fileVersion, VaultFilePathAbsolute sheetSetVaultPath, string dwfNamePrefix, SelectedSheetInfo[] sheetInfos, RevitPublishOption publishOption);
        /// <summary>
        /// Add sheets
        /// </summary>
        /// <param name="fileVersion">Revit file version</param>
        /// <param name="sheetSetVaultPath">sheet set file vault path</param>
        /// <param name="dwfNamePrefix">dwf name prefix</param>
        /// <param name="sheetInfos">selected sheets info</param>
        /// <param name="publishOption">publish option</param>
        /// <param name="tempFolder">temp folder</param>
        /// <param name="localFilePath">local file full path</param>
        /// <param name="revitSheets">revit sheets</param>
        /// <param name="progressReporter">progress reporter</param>
        void AddSheets(FileVersion fileVersion, VaultFilePathAbsolute sheetSetVaultPath, string dwfNamePrefix, SelectedSheetInfo[] sheetInfos, RevitPublishOption publishOption, System.IO.DirectoryInfo tempFolder, string localFilePath, System.Collections.Generic.Dictionary<long, Objects.RevitSheet> revitSheets, ICommonProgressReporter progressReporter);
    }
}
