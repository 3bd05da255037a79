/*
 * For the item revisions selected on a change order's records tab, runs the lifecycle-state change
 * command tied to that change order, then tells the explorer's change list to refresh each
 * revision. OnUpdate decides availability: the command stays hidden unless a change order detail
 * form is open and its records tab is in edit mode. It is visible but disabled while the change
 * order is in the "Create" state. Otherwise it is shown and enabled only when every selected
 * revision is controlled by the change order and the base class allows editing in the current
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;
using Connectivity.Services.Document;
using Connectivity.Explorer.ChangeOrderObjects;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    public class AllowItemEditCommand : ItemRevCommandBase
    {
        private List<ItemRevision> m_bulkItemRevisionList = new List<ItemRevision>();
        public AllowItemEditCommand()
            : base()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            // get the detail form
            CODetailForm form = COAssociatedRecordUtils.GetDetailForm(context);
            // Without an open detail form there is no change order id to tie the state change to,
            // so nothing runs.
            if (form == null) return;

            // get the change order
            long coId = form.ChangeOrder.Id;

            // Query selected item revisions
            List<ItemRevision> selectedItemRevisions = COAssociatedRecordUtils.GetMultiSelectedItemRevisions(context);
            // An empty selection leaves nothing to change, so the lifecycle command is never
            // created.
            if (selectedItemRevisions == null || selectedItemRevisions.Count == 0) return;

            DocFolder rootFolder = new DocFolder(RequestWrapper.GetRootFolderRequestWrapper());

            ChangeLifecycleStateCommand cmd = new ChangeLifecycleStateCommand();
            // The revisions are cast to the shared IEntity type because the command takes a list
            // of that type; coId links the state change to this change order.
            cmd.Execute(context, selectedItemRevisions.Cast<Connectivity.Request.Foundation.Currency.IEntity>().ToList(), rootFolder, coId);

            // The objects reported are the same revision objects that were selected, not ones
            // fetched again; true asks the change list to refresh views showing them.
            foreach (ItemRevision item in selectedItemRevisions)
                context.ChangeList.OnUpdate(new ItemRevisionExplorerObject(item), true);
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Start hidden and disabled so every early return below leaves the command
            // unavailable.
            commandState.Visible = false;
            commandState.Enabled = false;

            // get the detail form
            CODetailForm form = COAssociatedRecordUtils.GetDetailForm(context);
            if (form == null) return;

            CORecordsTabControl recordTabCtrl = COAssociatedRecordUtils.GetRecordsTabControl(context);
            if (recordTabCtrl == null || recordTabCtrl.Mode != ComponentMode.EDIT_MODE) return;

            // From here on the command is visible, but a change order still in "Create" keeps it
            // disabled.
            commandState.Visible = true;
            if (form.ChangeOrder.StateName == "Create")
            {
                commandState.Enabled = false;
                return;
            }

            // Query selected item revisions
            List<ItemRevision> selectedItemRevisions = COAssociatedRecordUtils.GetMultiSelectedItemRevisions(context);
            // With no selection, the command stays visible but disabled, since Enabled is still
            // false from the start.
            if (selectedItemRevisions != null && selectedItemRevisions.Count > 0)
            {
                // Axiom: all selected items are also in co record table

                bool allFromCORecords = true;

                foreach (ItemRevision itemRev in selectedItemRevisions)
                {
                    // One revision not controlled by the change order is enough: with three
                    // selected and the second uncontrolled, the loop stops there and the command
                    // is hidden and disabled.
                    if (!itemRev.ControlledByChangeOrder)
                    {
                        allFromCORecords = false;
                        break;
                    }
                }

                commandState.Visible = allFromCORecords;
                // Even when all revisions qualify, EditAllowedFromCurrentContext from the base
                // class can still keep the command disabled.
                commandState.Enabled = allFromCORecords && EditAllowedFromCurrentContext(context);
            }
        }

        private void ToArray(List<ItemRevision> itemRevisions, out List<long> idArray)
        {
            if (itemRevisions == null)
            {
                idArray = null;
                return;
            }

            idArray = new List<long>(itemRevisions.Count);
            for (int i = 0; i < itemRevisions.Count; i++)
            {
                ItemRevision revision = itemRevisions[i];
                idArray.Add(revision.IterationID);
            }
        }


        private List<long> ToIDArray(List<ItemRevision> itemRevs)
        {
            List<long> res = new List<long>(itemRevs.Count);
            if (itemRevs != null)
            {
                for (int i = 0; i < itemRevs.Count; i++)
                {
                    ItemRevision rev = itemRevs[i];
                    res.Add(rev.IterationID);
                }
            }
            return res;
        }

    }
}
