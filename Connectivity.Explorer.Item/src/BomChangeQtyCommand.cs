/*
 * Lets the user change the quantity of the selected BOM row in an edit/create form. OnExecute
 * needs a BOM editor and a selection context whose selection parent and root are both item
 * revisions. It then runs the same CommonValidate as OnUpdate and shows BOMChangeQtyForm seeded
 * with the current quantity. On OK, the new quantity goes to the editor for the selected row.
 */
using System;
using Connectivity.Explorer.Framework;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Connectivity.Explorer.Item
{
    public class BOMChangeQtyCommand : ItemRevCommandBase
    {
        public BOMChangeQtyCommand()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                EditCreateForm form = GetForm(context);
                if (form == null)
                    return;

                IBomEditor bomEditor = form.TabControl.BomControl.BomEditor;
                BomSelectionContext selectionContext = form.TabControl.BomControl.Context;
                // Without an editor or selection context there is nothing to edit, so the command
                // ends quietly.
                if (bomEditor == null || selectionContext == null)
                    return;

                ItemUIObject parentObj = selectionContext.SelectionParent;
                ItemUIObject rootObj = selectionContext.Root;
                // Quantities are only changed on rows whose parent and root are item revisions,
                // not components.
                if (parentObj == null || !parentObj.IsItemRevision ||
                    rootObj == null || !rootObj.IsItemRevision)
                    return;

                if (!CommonValidate(context))
                    return;

                // The dialog starts from the row's current quantity.
                double oldQty = selectionContext.SelectedItemQty;
                
                using (BOMChangeQtyForm ChangeQty = new BOMChangeQtyForm(oldQty))
                {
                    if (ChangeQty == null)
                        return;
                    if (ChangeQty.ShowDialog() == DialogResult.OK)
                    {
                        var newQty = ChangeQty.GetNewQty();
                        // Only the context's selected row is changed, even when more rows are
                        // selected.
                        bomEditor.SetQuantity(new List<ItemUIObject>() { selectionContext.SelectedItemUIObj }, newQty);
                    }
                }
            }
            catch (Exception ex)
            {
                ItemRestrictionUtility.HandleException(ex, (long)ItemRestriction.EditingRestrictionReason.Exception);
            }
        }

        private bool CommonValidate(ExplorerCommandContext context)
        {
            // check for BOM specifc cases
            //   1) BOMComponent that is not a child of root
            if (!EnableBomEdit(context, false))
                return false;

            // BOM specific, the selected row must be a direct child
            RowFlags flags = GetRowFlags(context);
            // Only direct children of the selection parent may change quantity.
            if ((flags & RowFlags.eDirectChild) != RowFlags.eDirectChild)
                return false;

            // if we made it this far, we can assume its enabled
            return true;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = false;

            if (!CommonValidate(context))
                return;

            commandState.Enabled = true;
        }
    }
}
