/*
 * Declares the add operations for Vault: adding the current Revit document, from either its UI or
 * its database form, and adding chosen files or a folder with a success flag.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Connectivity.Services.Document;
using DataManagement.Common.Logging;

using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    public interface IAddFileBiz
    {
        /// <summary>
        /// Add the current revit file into vault.
        /// 
        /// </summary>
        File AddCurrentFile(UIDocument uiDocument);
        File AddCurrentFile(Document document);
        bool AddFiles();
        bool AddFolder();
    }
}
