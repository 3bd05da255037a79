/*
 * Declares updating the sync toggle button's pressed state and enabled flag. Targets are the whole
 * application, a given list of ribbon panels, or button data before the button is created.
 * buttonEnabled defaults to true.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.Commands;
using System.Collections.Generic;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    public interface ISyncToggleBiz
    {
        void UpdateSyncButton(bool buttonStatus, UIControlledApplication application, bool buttonEnabled = true);
        void UpdateSyncButtonOnPanel(bool buttonStatus, List<RibbonPanel> panelList, bool buttonEnabled = true);
        void UpdateSyncButtonData(bool buttonStatus, PushButtonData toggleButtonData, bool buttonEnabled = true);
    }
}
