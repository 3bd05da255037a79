/*
 * Builds a grid context menu with two items, check all sheets and uncheck all sheets, whose
 * actions and enabled states come from delegates supplied by the caller. Each call to CreateItems
 * rebuilds the list, attaching each action delegate to its item and asking the matching predicate
 * whether that item is enabled.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using System;
using Autodesk.Vault.EdmAddIn.Revit.Resources;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddSheets
{
    /// <summary>
    /// A class to display the submenu
    /// </summary>
    internal class SheetMenu : GridViewMenu
    {
        /// <summary>
        /// The two EventHandlers run when their items are clicked, and the two Func&lt;bool&gt;
        /// predicates decide whether those items are enabled.
        /// </summary>
        private EventHandler _checkAllSheetsHandler;
        private EventHandler _uncheckAllSheetsHandler;
        private Func<bool> _enableCheckAllSheetsHandler;
        private Func<bool> _enableUncheckAllSheetsHandler;

        public SheetMenu(GridView view, EventHandler checkAllSheetsHandler, EventHandler uncheckAllSheetsHandler, Func<bool> enableCheckAllSheetsHandler, Func<bool> enableUncheckAllSheetsHandler) : base(view)
        {
            _checkAllSheetsHandler = checkAllSheetsHandler;
            _uncheckAllSheetsHandler = uncheckAllSheetsHandler;
            _enableCheckAllSheetsHandler = enableCheckAllSheetsHandler;
            _enableUncheckAllSheetsHandler = enableUncheckAllSheetsHandler;
        }

        protected override void CreateItems()
        {
            // Clearing first means repeated calls replace the two items rather than appending
            // duplicates.
            Items.Clear();
            var checkAllItem = new DXMenuItem(Resources.Resources.CheckAllSheetsMenuOptionText, _checkAllSheetsHandler.Invoke);
            // The predicate is read once per build, so the enabled state reflects conditions at
            // that moment.
            checkAllItem.Enabled = _enableCheckAllSheetsHandler.Invoke();
            Items.Add(checkAllItem);
            var uncheckAllItem = new DXMenuItem(Resources.Resources.UncheckAllSheetsMenuOptionText, _uncheckAllSheetsHandler.Invoke);
            uncheckAllItem.Enabled = _enableUncheckAllSheetsHandler.Invoke();
            Items.Add(uncheckAllItem);
        }

    }
}
