/*
 * Declares saving the Revit document behind a UIDocument to Vault, returning the resulting Vault
 * File.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Connectivity.Services.Document;
using DataManagement.Common.Logging;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    public interface ISaveFileBiz
    {
        File SaveFile(UIDocument uiDocument);
    }
}
