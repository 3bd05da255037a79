/*
 * Declares the same three sync toggle updates as ISyncToggleBiz: for the application, a panel
 * list, or button data. Each takes the pressed state plus an enabled flag defaulting to true.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DataManagement.Common.Logging;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    public interface ISyncToggleHelper
    {
        void UpdateSyncButton(bool buttonStatus, UIControlledApplication application, bool buttonEnabled = true);
        void UpdateSyncButtonOnPanel(bool buttonStatus, List<RibbonPanel> panelList, bool buttonEnabled = true);
        void UpdateSyncButtonData(bool buttonStatus, PushButtonData toggleButtonData, bool buttonEnabled = true);
    }
}
