/*
 * Registers, through ActiveClass, the class that serves IAddSheetBiz; its constructor only stores
 * the injected IFileSendorManager in a field, and the class declares no other members.
 */
using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using System.Windows;
using Autodesk.Vault.EdmAddIn.Revit.Common;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz.AddSheetBiz
{
    [ActiveClass(typeof(IAddSheetBiz))]
    public class AddSheetBiz : IAddSheetBiz
    {
        private IFileSendorManager _fileSendorManager;

        public AddSheetBiz(
            IFileSendorManager fileSendorManager)
        {
            _fileSendorManager = fileSendorManager;
        }
    }
}
