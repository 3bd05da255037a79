/*
 * Turns selected BOM rows on or off, that is, marks them included or excluded. The abstract base
 * holds the logic, and two subclasses choose the direction through markAsIncluded: true for on,
 * false for off. OnUpdate enables the command only when BOM editing passes, the tree view is
 * shown, the root flag is absent, and some selected non-root row would change state. OnExecute
 * repeats the gating checks and passes the selection container to BomUIMgr.SetIncluded. Per-row
 * failures go to a dialog, and a circular-reference failure is stored on the form's
 * SaveDisabledError.
 */
namespace Connectivity.Explorer.Item
{
    using Autodesk.DataManagement.Client.Framework;
    using Autodesk.DataManagement.Client.Framework.Forms;
    using Connectivity.Common;
    using Connectivity.Explorer.Framework;
    using Connectivity.Explorer.Document;
    using Connectivity.Services.Item;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    internal abstract class BOMTurnRowOnOffCommand : ItemRevCommandBase
    {
        /// <summary>
        /// Supplies the direction: true includes rows in the BOM, false excludes them.
        /// </summary>
        protected abstract bool markAsIncluded();

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = false;
            commandState.Checked = false;

            EditCreateForm form = GetForm(context);
            if (form == null) { return; }

            if (!EnableBomEdit(context, true))
            {
                return;
            }

            ItemRevCommandBase.RowFlags flags = GetRowFlags(context);
            if ((flags & RowFlags.eRoot) == RowFlags.eRoot)
            {
                return;
            }

            ItemRevBomControl bomControl = form.TabControl.BomControl;
            if (!bomControl.IsTreeDisplayed) { return; }

            ExplorerSelectionContainer selectionSet = bomControl.SelectionSet as ExplorerSelectionContainer;

            if (selectionSet == null)
            {
                return;
            }

            List<ItemUIObject> selectedItems;
            // When an override selection is set, it replaces the regular selections as the only
            // row considered.
            if(selectionSet.OverrideSelection != null){
                selectedItems = new List<ItemUIObject> {(ItemUIObject)selectionSet.OverrideSelection};
            } else {
                selectedItems = new List<ItemUIObject>(selectionSet.Selections.Cast<ItemUIObject>());
            }

            // Example: for the off command, a selection containing one included child row enables
            // it. If every non-root row is already excluded, or only the root is selected, it
            // stays disabled.
            if ((selectedItems.Any(item => { return (item.GetIsIncludedInBOM(ItemDataMgr.EditModeInstance) && !item.IsRootObject); }) && !markAsIncluded()) ||
               (selectedItems.Any(item => { return (!item.GetIsIncludedInBOM(ItemDataMgr.EditModeInstance) && !item.IsRootObject); }) && markAsIncluded()))
            {
                commandState.Enabled = true;
            }
           
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage((markAsIncluded() ? "BOMTurnRowOnCommand" : "BOMTurnRowOffCommand") + "_OnExecute_Start");

            EditCreateForm form = GetForm(context);
            if (form == null) { return; }

            ItemRevBomControl bomControl = form.TabControl.BomControl;
            

            if (!EnableBomEdit(context, true))
            {
                return;
            }

            ItemRevCommandBase.RowFlags flags = GetRowFlags(context);
            if ((flags & RowFlags.eRoot) == RowFlags.eRoot)
            {
                return;
            }

            ExplorerSelectionContainer selectionSet = bomControl.SelectionSet as ExplorerSelectionContainer;

            if (selectionSet == null)
            {
                return;
            }

            BomUIMgr bomModel = GetBomUIMgr(context);
            try 
            {
                // The whole container is passed, so SetIncluded works from the container itself,
                // not from the list built in OnUpdate.
                bomModel.SetIncluded(selectionSet, markAsIncluded());
            }
            catch (ItemUIObjectToMultiSelectionOperationFailuresException ex)
            {
                // Failures for individual rows are reported together in one dialog with singular
                // and plural texts.
                ItemRestrictionUtility.HandleItemUIObjectToMultiSelectionOperationFailuresException(ex, Resource.CommitFailureDialogTitleSingular, Resource.CommitFailureSingleInfoText, Resource.CommitFailureDialogTitlePlural, Resource.CommitFailureMultipleInfoText, Resource.CommitFailureInfo2Text, Resource.CommitFailureListHeaderText);

                foreach (Exception exception in ex.ExceptionsDictionary.Values)
                {
                    // Matched by message text. Only the first circular-reference error is kept on
                    // the form, and the loop stops there.
                    if (exception.Message == Resource.ErrorCircularReferenceDetected)
                    {
                        form.SaveDisabledError = exception;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure goes to the shared handler and ends the command.
                ItemRestrictionUtility.HandleException(ex, 2L);
                return;
            }
        }
    }

    internal class BOMTurnRowOnCommand : BOMTurnRowOnOffCommand
    {
        protected override bool markAsIncluded() { return true; }
    }

    internal class BOMTurnRowOffCommand : BOMTurnRowOnOffCommand
    {
        protected override bool markAsIncluded() { return false; }
    }
}
