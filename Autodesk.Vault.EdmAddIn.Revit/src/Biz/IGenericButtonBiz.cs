/*
 * Declares how a generic ribbon push button is built from an optional document and view and later
 * refreshed for the current document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Commands;
using DataManagement.Common.Logging;
using System.CodeDom;


namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    internal interface IGenericButtonBiz
    {
        PushButtonData BuildData(Document document = null, View activeView = null);
        void UpdateButton(Document document, View activeView = null);
    }
}
