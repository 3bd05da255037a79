using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Creates a new item without opening a new form and hands it to InsertBOMCommand to be added
    /// under the selected row.
    /// </summary>
    public class BOMAddRowFromNewItemCommand : ItemRevCommandBase
    {
        public BOMAddRowFromNewItemCommand()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            // create a new item via the new item command in a special context where we do not create a new form
            // and delegate most behavior to the BOM add command so it knows what todo
            ItemDataMgr dataMgr = null;
            Connectivity.Services.Item.ItemRevision newItem = null;
            
            try
            {
                // check that we have a valid BOM to add to
                if (!CommonValidate(context))
                    return;

                // Uses the shared edit-mode data manager, so the new item belongs to the current
                // edit session.
                dataMgr = ItemDataMgr.EditModeInstance;
                if(dataMgr == null)
                    throw new Exception("ItemDataMgr is null");

                if (CreateItemCommand.CreateItemRevision(dataMgr, out newItem, true))
                {
                    // now delegate back to the bom add item command to behave as the selection and structure already exsits
                    InsertBOMCommand bomAdder = new InsertBOMCommand(null, new List<IExplorerObject>() { new ItemRevisionExplorerObject(newItem) }, true);
                    bomAdder.Execute();
                }
            }
            catch (Exception ex)
            {
                // If anything fails after the item was created, its iteration is deleted so the
                // unused item does not remain.
                if (newItem != null && dataMgr != null)
                {
                    dataMgr.DeleteItemIteration(newItem, false);
                }

                ItemRestrictionUtility.HandleException(ex, (long)ItemRestriction.EditingRestrictionReason.Exception);
            }
        }

        /// <summary>
        /// Uses the same row rules as BOMAddRowCommand.
        /// </summary>
        private bool CommonValidate(ExplorerCommandContext context)
        {
            // standard BOM check
            if (!EnableBomEdit(context, false))
                return false;

            // BOM specific, must have a single item node or an included component node selected
            RowFlags flags = GetRowFlags(context);
            if (((flags & RowFlags.eItem) != RowFlags.eItem) && ((flags & RowFlags.eIncluded) != RowFlags.eIncluded))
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
