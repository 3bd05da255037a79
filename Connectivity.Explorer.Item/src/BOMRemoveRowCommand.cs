/*
 * Removes the selected rows from the BOM shown in an item dialog after the user confirms. OnUpdate
 * and OnExecute apply the same gate: the base class's EnableBomEdit must pass, and
 * ValidateSelection must accept the selection. That check requires every selected row to be a
 * non-root item revision under one shared item-revision parent. OnExecute then prompts with the
 * row count and passes the rows to the BOM editor's DeleteItems.
 */
using Connectivity.Explorer.DocumentPS;
namespace Connectivity.Explorer.Item
{
    using Autodesk.DataManagement.Client.Framework;
    using Autodesk.DataManagement.Client.Framework.Forms;
    using Autodesk.Connectivity.WebServices;
    using Connectivity.Common;
    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Framework;
    using Connectivity.Services.Item;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class BOMRemoveRowCommand : ItemRevCommandBase
    {
        #region Constructor

        public BOMRemoveRowCommand()
            : base()
        {
        }

        #endregion

        #region Methods - Command Overrides

        /// <summary>
        /// Remove the selected row from the BOM
        /// </summary>
        /// <param name="context">The command context.</param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("BOMRemoveRowCommand_OnExecute_Start");
            try
            {
                EditCreateForm form = GetForm(context);
                if (form == null) { return; }

                if (!EnableBomEdit(context, true))
                {
                    return;
                }

                IBomEditor editor = form.TabControl.BomControl.BomEditor;
                if (editor == null) { return; }

                // Checked again at execution because the selection may have changed since OnUpdate
                // last ran. Passing here also means GetSelectedItemUIObjects returns a non-empty
                // list below.
                if (!ValidateSelection(context))
                {
                    return;
                }

                List<ItemUIObject> selectedItems = GetSelectedItemUIObjects(context);
                // A declined prompt leaves the BOM unchanged.
                if (!RemoveBOMRowPromptUtil.PromptRemoveBOMRows(selectedItems.Count))
                {
                    return;
                }

                editor.DeleteItems(selectedItems);
            }
            catch (Exception ex)
            {
                // Any failure, including one from DeleteItems, goes to the shared restriction
                // handler instead of leaving the command.
                ItemRestrictionUtility.HandleException(ex, 2L);
            }

        }

        /// <summary>
        /// Returns null rather than an empty list when nothing is selected. The Cast throws
        /// InvalidCastException if any selected object is not an ItemUIObject.
        /// </summary>
        private static List<ItemUIObject> GetSelectedItemUIObjects(ExplorerCommandContext context)
        {
            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
            if (selectionSet == null || selectionSet.Objects == null || selectionSet.Objects.Count <= 0) return null;

            return context.CurrentSelectionSet.Objects.Cast<ItemUIObject>().ToList();
        }

        /// <summary>
        /// Validates the selection.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        private bool ValidateSelection(ExplorerCommandContext context)
        {
            EditCreateForm form = GetForm(context);
            if (form == null)
            {
                return false;
            }

            ItemRevBomControl revBomControl = form.TabControl.BomControl;
            if (revBomControl == null)
            {
                return false;
            }

            // collect and check the objects to delete
            List<ItemUIObject> objectsToDelete = GetSelectedItemUIObjects(context);

            if (objectsToDelete == null || objectsToDelete.Count < 1)
            {
                return false;
            }

            // get the parent
            ItemUIObject parent = objectsToDelete[0].Parent;

            // check the parent and selected objects
            if (parent == null) { return false; }
            // Rows may only be removed from under an item revision.
            if (!parent.IsItemRevision) { return false; }

            // validate the selected items
            foreach (ItemUIObject item in objectsToDelete)
            {
                // Example: two children of the same assembly pass. Adding the root row, or a row
                // from another branch, fails the whole selection, since every row must share the
                // first row's parent.
                if (!item.IsItemRevision || item.IsRootObject || item.Parent != parent)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Check if the command should be enabled or disabled.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="commandState">The command state.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;

            // Enabled is only ever set to true in this method; when a check fails it keeps
            // whatever value it arrived with.
            if (!EnableBomEdit(context, true)
                || !ValidateSelection(context)
               )
            {
                return;
            }

            commandState.Enabled = true;
        }

        #endregion Methods - Command Overrides
    }

}
