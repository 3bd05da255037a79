/*
 * Declares one operation that adds chosen sheets of a Revit document, tied to a vault file
 * version, to a sheet set, using a DWF name prefix and a publish option.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Connectivity.Services.Document;
using DynamoService;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    /// <summary>
    /// Add sheets tools for revit api.
    /// </summary>
    public interface IAddSheetHelper
    {
        /// <summary>
        /// Nothing is returned, so progress reaches the caller only through the passed progress
        /// reporter.
        /// </summary>
        void AddSheets(Document revitDoc, FileVersion fileVersion, VaultFilePathAbsolute sheetSetName, string dwfNamePrefix, SelectedSheetInfo[] sheetInfos, RevitPublishOption publishOption, global::Connectivity.Common.ICommonProgressReporter progressReporter);
    }
}
