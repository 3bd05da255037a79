/*
 * A checkable toggle for whether selected BOM rows use a static quantity. OnUpdate shows it only
 * when the visible tab is the BOM in edit or new mode, with the tree shown, compare mode off, and
 * the editable version displayed. OnExecute clears the static flag on every selected row through
 * the BOM UI manager. It then marks the BOM dirty so the change is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    public class BOMCalculatedQtyCommand : ExplorerCommand
    {
        public BOMCalculatedQtyCommand()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                EditCreateForm form = ItemRevCommandBase.GetForm(context); 
                if(form == null)
                    return;

                ItemRevBomControl bomCtrl = form.TabControl.VisibleControl as ItemRevBomControl;

                if (bomCtrl != null)
                {
                    // A direct cast, so an editor of another type throws here and is reported by
                    // the catch. The null check covers only a missing editor.
                    BomUIMgr bomUIMgr = (BomUIMgr)form.TabControl.BomControl.BomEditor;
                    if(bomUIMgr == null)
                        return;
                    
                    // Cast throws for any selected object that is not an ItemUIObject, which the
                    // catch reports.
                    List<ItemUIObject> selUIObjs = context.CurrentSelectionSet.Objects.Cast<ItemUIObject>().ToList();
                    bomUIMgr.SetQuantityIsStatic(selUIObjs, false);
                    
                    form.TabControl.BomControl.IsDirty = true;
                }
            }
            catch (Exception ex)
            {
                ItemRestrictionUtility.HandleException(ex, (long)ItemRestriction.EditingRestrictionReason.Exception);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            // Starts hidden, disabled and unchecked, and only turns on when the BOM tab is
            // editable.
            commandState.Visible = false;
            commandState.Enabled = false;
            commandState.Checked = false;

            EditCreateForm form = ItemRevCommandBase.GetForm(context);
            if (form == null)
                return;

            ItemRevBomControl bomCtrl = form.TabControl.VisibleControl as ItemRevBomControl;
            if (bomCtrl != null)
            {
                if (bomCtrl.Mode.IsEditOrNewMode() && bomCtrl.IsTreeDisplayed && !bomCtrl.CompareMode && bomCtrl.IsEditableVersionDisplayed)
                {
                    commandState.Visible = true;
                    commandState.Enabled = true;
                    commandState.Checked = true;

                    List<ItemUIObject> selUIObjs = new List<ItemUIObject>();
                    // An empty or missing selection shows the command unchecked and disabled.
                    if (context.CurrentSelectionSet == null ||
                        context.CurrentSelectionSet.Objects == null ||
                        context.CurrentSelectionSet.Objects.Count == 0)
                    {
                        commandState.Checked = false;
                        commandState.Enabled = false;
                        return;
                    }

                    selUIObjs = context.CurrentSelectionSet.Objects.Cast<ItemUIObject>().ToList();

                    foreach (ItemUIObject uiObj in selUIObjs)
                    {
                        // Root rows are skipped and affect neither Checked nor Enabled.
                        if (uiObj.Parent != null) // this means its not a root node
                        {
                            // A row whose parent failed reservation disables the command. A static
                            // row unchecks it, and a non-static row disables it. Example: one
                            // static and one non-static row under reserved parents give Checked
                            // false, then Enabled false, then Enabled true again below.
                            if (ItemDataMgr.EditModeInstance.ItemFailedReserve(uiObj.Parent.ItemRevision.ItemRevision.EntityMasterId))
                            {
                                commandState.Enabled = false;
                                if (uiObj.GetIsStatic(form.ExplorerDataModel as ItemDataMgr))
                                    commandState.Checked = false;
                            }
                            else if (uiObj.GetIsStatic(form.ExplorerDataModel as ItemDataMgr))
                                commandState.Checked = false;
                            else
                                commandState.Enabled = false;
                        }
                    }

                    // always turn it off if it is already on to avoid locking regardless of number selected 
                    if (commandState.Checked == false)
                        commandState.Enabled = true;
                }
            }
        }
    }
}
