/*
 * Passes each sync-toggle button update straight to the ISyncToggleHelper given to the constructor
 * and adds no logic of its own. The three entry points differ only in what they update: the
 * running application, a list of ribbon panels, or a PushButtonData not yet placed. buttonEnabled
 * defaults to true in each.
 */
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.Common;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz.SyncToggleBiz
{
    /// <summary> The sync toggle button's business layer: hands each update to the sync toggle helper. </summary>
    [ActiveClass(typeof(ISyncToggleBiz))]
    public class SyncToggleBiz : ISyncToggleBiz
    {
        private readonly ISyncToggleHelper _syncToggleHelper;

        public SyncToggleBiz(ISyncToggleHelper syncToggleHelper)
        {
            _syncToggleHelper = syncToggleHelper;
        }

        public void UpdateSyncButton(bool buttonStatus, UIControlledApplication application, bool buttonEnabled = true)
        {
            _syncToggleHelper.UpdateSyncButton(buttonStatus, application, buttonEnabled);
        }

        /// <summary>
        /// Sync.OnExecute uses this one, passing its tab's panels and the new toggle state and
        /// leaving buttonEnabled at true.
        /// </summary>
        public void UpdateSyncButtonOnPanel(bool buttonStatus, List<RibbonPanel> panelList, bool buttonEnabled = true)
        {
            _syncToggleHelper.UpdateSyncButtonOnPanel(buttonStatus, panelList, buttonEnabled);
        }

        public void UpdateSyncButtonData(bool buttonStatus, PushButtonData toggleButtonData, bool buttonEnabled = true)
        {
            _syncToggleHelper.UpdateSyncButtonData(buttonStatus, toggleButtonData, buttonEnabled);
        }
    }
}
