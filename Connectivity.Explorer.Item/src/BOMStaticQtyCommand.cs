/*
 * Marks selected BOM rows as having a static quantity and shows whether the selection already is
 * static. When the dialog's visible tab is the BOM control, OnExecute passes the selected rows to
 * the BomUIMgr with true and sets IsDirty on the BOM control. OnUpdate shows the command only for
 * an editable tree view in edit or new mode that is not comparing. It then derives the checked and
 * enabled states from each non-root row's static flag and from whether its parent failed to be
 * reserved.
 */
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
    
    public class BOMStaticQtyCommand : ExplorerCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BOMStaticQtyCommand" /> class.
        /// </summary>
        public BOMStaticQtyCommand()
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The command context.</param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                EditCreateForm form = ItemRevCommandBase.GetForm(context);
                if (form == null) { return; }

                ItemRevBomControl itemBomControl = form.TabControl.VisibleControl as ItemRevBomControl;
                if (itemBomControl != null)
                {
                    // Direct cast: a BOM editor of another type throws, and the catch below
                    // handles it.
                    BomUIMgr bomEditor = (BomUIMgr)form.TabControl.BomControl.BomEditor;
                    if (bomEditor == null) { return; }

                    List<ItemUIObject> selectedItems = context.CurrentSelectionSet.Objects.Cast<ItemUIObject>().ToList();
                    // Always passes true, so this command only turns the static flag on.
                    bomEditor.SetQuantityIsStatic(selectedItems, true);
                    form.TabControl.BomControl.IsDirty = true;
                }
            }
            catch (Exception ex)
            {
                ItemRestrictionUtility.HandleException(ex, 2L);
            }
        }

        /// <summary>
        /// Determines whether the BOM command should be enabled/disabled
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="commandState">State of the command.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Hidden by default; the command becomes visible only when every condition below
            // holds.
            commandState.Visible = false;
            commandState.Enabled = false;
            commandState.Checked = false;

            EditCreateForm form = ItemRevCommandBase.GetForm(context);
            if (form == null) { return; }

            ItemRevBomControl itemBomControl = form.TabControl.VisibleControl as ItemRevBomControl;
            if (itemBomControl != null
                && itemBomControl.Mode.IsEditOrNewMode()
                && itemBomControl.IsTreeDisplayed
                && !itemBomControl.CompareMode
                && itemBomControl.IsEditableVersionDisplayed)
            {
                commandState.Visible = true;
                commandState.Enabled = true;
                // Starts checked and enabled; the per-row checks below can only clear these two
                // flags.
                commandState.Checked = true;

                List<ItemUIObject> selectedItems = new List<ItemUIObject>();
                if ((context.CurrentSelectionSet == null) ||
                    (context.CurrentSelectionSet.Objects == null))
                {
                    commandState.Checked = false;
                    commandState.Enabled = false;
                    return;
                }
                if (context.CurrentSelectionSet.Objects.Count == 0)
                {
                    commandState.Checked = false;
                    commandState.Enabled = false;
                    return;
                }
                selectedItems = context.CurrentSelectionSet.Objects.Cast<ItemUIObject>().ToList();
                // A selection holding only root rows changes nothing here, so it stays checked and
                // enabled.
                foreach (ItemUIObject item in selectedItems)
                {
                    // root objects can not be made static and do not count in the checked logic
                    if (item.Parent != null)
                    {
                        // A row whose parent failed to be reserved cannot be changed. It disables
                        // the command, and unchecks it unless the row is already static.
                        if (ItemDataMgr.EditModeInstance.ItemFailedReserve(item.Parent.ItemRevision.ItemRevision.EntityMasterId))
                        {
                            commandState.Enabled = false;
                            if (!item.GetIsStatic(form.ExplorerDataModel as ItemDataMgr))
                            {
                                commandState.Checked = false;
                            }
                        }
                        else
                        {
                            // A static row disables the command, because the flag cannot be
                            // cleared from here; a non-static row unchecks it.
                            if (item.GetIsStatic(form.ExplorerDataModel as ItemDataMgr))
                            {
                                commandState.Enabled = false;
                            }
                            else
                            {
                                commandState.Checked = false;
                            }
                        }
                    }
                }
                //If the static is false it either means that it was false or that
                //when static is disabled it can not be unchecked.
                if (!commandState.Checked)
                {
                    // Example: with one static and one non-static row, the first clears Enabled
                    // and the second clears Checked, so this step enables it again and the rest
                    // can be made static. With every row static, it stays checked and disabled.
                    commandState.Enabled = true;
                }
            }
        }
    }
}
