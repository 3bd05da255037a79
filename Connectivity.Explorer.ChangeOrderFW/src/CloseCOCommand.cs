/*
 * Runs the "Set Effectivity" workflow activity, shown as moving the change order to "Closed".
 * OnUpdate stores the single selected change order and enables the command when that activity is
 * allowed, and OnExecute acts on the stored object. Execution begins the activity on the server
 * and asks for a comment in a dialog. On OK it applies a lifecycle-state change to the change
 * order's item revisions and then completes the close. If that state change fails or the dialog is
 * not confirmed, the activity is cancelled. An exception after the begin also cancels the activity
 * and shows the error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class CloseCOCommand : COActivityCommandBase
    {
        /// <summary>
        /// Set by OnUpdate and replaced by the change order returned from each server call.
        /// </summary>
        ChangeOrder m_changeOrder = null;
        ChangeOrderMgr m_CODataMgr = null;
        /// <summary>
        /// Kept in a field so CompleteExecute and the catch block use the same activity id.
        /// </summary>
        long actId = -1;

        public CloseCOCommand()
            : base()
        { }

        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("CloseCOCommand_OnExecute_Start");
            base.OnExecute(context);
            // Fetched outside the try block, so an exception from this call is not handled by this
            // method's catch.
            m_CODataMgr = GetCODataMgr();

            bool activityBegun = false;
            try
            {
                if (m_changeOrder == null)
                    return;

                CODetailForm form = null;

                if (context != null && context.ActiveControl != null)
                {
                    form = context.ActiveControl.Control as CODetailForm;
                    // A cancel flag left on the form, for instance by ApproveCOCommand's Cancel
                    // branch, is cleared and ends this run without doing anything else;
                    // ApproveCOCommand, by contrast, clears it and carries on.
                    if (form != null && form.ActivityCancelled)
                    {
                        form.ActivityCancelled = false;
                        form.ActivityInProcess = false;
                        return;
                    }
                }

                // A change order with no "Set Effectivity" activity returns before anything has
                // begun.
                if ((actId = ActivityId(m_changeOrder, "Set Effectivity")) == -1)
                    return;

                // activityBegun is set right after Begin so any later exception cancels this
                // activity on the server.
                m_changeOrder = ChangeOrderMgr.Instance.BeginChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate);
                activityBegun = true;

                WorkflowInfo wfInfo = COServices.Instance.GetWorkflowInfo(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, m_changeOrder.Workflow.Id);
                string actDispName = wfInfo.ActivityDisplayName("Set Effectivity");
                string description = Resource.IDS_ADD_COMMENT_TEXT;
                string coName = m_changeOrder.Number;
                string stateDispName = wfInfo.StateDisplayName("Closed");

                CommentActionDialog dlg = new CommentActionDialog(actDispName + " - " + description, coName + " " + actDispName, "");
                dlg.Owner = ExplorerApp.Application.ExplorerForm;
                dlg.Mode = CommentActionControl.OpenMode.ADD_MODE;
                dlg.SetChangeOrderInformation(m_changeOrder, stateDispName, false);
                dlg.ShowDialog();
                if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    Message message = dlg.Message;
                    message.CreateUserID = UserID;
                    message.CreateUser = UserName;
                    message.State = m_changeOrder.StateName;
                    List<Message> comments = new List<Message>();
                    comments.Add(message);
                    List<MessageEmail> newEmails = new List<MessageEmail>();
                    if (dlg.MessageEmail != null)
                        newEmails.Add(dlg.MessageEmail);

                    // Revisions are rebuilt from the change order's item iteration ids, and an
                    // empty list skips the state change entirely.
                    List<Connectivity.Services.Item.ItemRevision> revList = GetItemRevisionList();
                    if (revList != null && revList.Count > 0)
                    {
                        ChangeLifecycleStateCommand cmd = new ChangeLifecycleStateCommand();
                        cmd.NoChangesOnOKAllowed = true;
                        DocFolder rootFolder = new DocFolder(RequestWrapper.GetRootFolderRequestWrapper());
                        // The revisions go in as IEntity, together with the root folder and the
                        // change order id that link the change to this order.
                        cmd.Execute(context, new List<Connectivity.Request.Foundation.Currency.IEntity>(revList), rootFolder, m_changeOrder.Id);
                        // If the item state change does not succeed, the close activity is
                        // cancelled and no comment is stored.
                        if (!cmd.Success)
                        {
                            m_changeOrder = ChangeOrderMgr.Instance.CancelChangeOrderActivity(m_changeOrder.Id, actId);
                            return;
                        }
                    }

                    CompleteExecute(context, m_changeOrder, comments, newEmails);
                }
                else
                {
                    // Any result other than OK cancels the activity and flags the form so the next
                    // run on it sees the cancel.
                    if (form != null)
                    {
                        form.ActivityCancelled = true;
                    }
                    m_changeOrder = ChangeOrderMgr.Instance.CancelChangeOrderActivity(m_changeOrder.Id, actId);
                }
            }
            catch (Exception ex)
            {
                // Only an activity that is still open is cancelled before the error is shown.
                if (activityBegun)
                {
                    CancelBegunActivity(m_changeOrder, actId);
                }
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Completes the close activity through CompleteChangeOrderCloseActivity, using co's id,
        /// state id and state-entered date, and stores the returned change order in the field. It
        /// then pushes that change order into the active detail form, refreshes the change list and
        /// updates related items and files. It is called only from OnExecute, where co is the same
        /// object as m_changeOrder.
        /// </summary>
        private void CompleteExecute(ExplorerCommandContext context, Connectivity.Services.ChangeOrder.ChangeOrder co, List<Connectivity.Services.ChangeOrder.Message> comments, List<Connectivity.Services.ChangeOrder.MessageEmail> newEmails)
        {
            // The activity id is resolved again against the current change order before
            // completing.
            if ((actId = ActivityId(m_changeOrder, "Set Effectivity")) == -1)
                return;

            m_changeOrder = m_CODataMgr.CompleteChangeOrderCloseActivity(co.Id, actId,
                co.StateId, co.StateEnteredDate, comments, newEmails);

            // The form is refreshed with the returned change order only when the active control is
            // a detail form control object.
            if (context.ActiveControl is CODetailForm.CODetailFormControlObject)
            {
                CODetailForm.CODetailFormControlObject coDetailFormControlObject = context.ActiveControl
                    as CODetailForm.CODetailFormControlObject;
                if (coDetailFormControlObject == null) return;
                CODetailForm form = coDetailFormControlObject.Control as CODetailForm;

                if (m_changeOrder != null && form != null)
                {
                    form.SetChangeOrder(m_changeOrder);
                }
            }

            // The change list and the related items and files are refreshed whether or not a
            // detail form was active.
            context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_changeOrder), true);
            COAssociatedRecordUtils.UpdateItemsAndFilesAfterChangeState(context, m_changeOrder);
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                // The command is always visible, and only a single selected change order can
                // enable it.
                commandState.Visible = true;
                commandState.Enabled = false;

                ExplorerSelectionSet sel = context.CurrentSelectionSet;
                if (sel == null)
                    return;

                ChangeOrderExplorerObject obj = sel.GetSingleSelection() as ChangeOrderExplorerObject;
                if (obj != null)
                {
                    // This stored change order is what OnExecute acts on.
                    m_changeOrder = obj.ChangeOrder;
                    commandState.Enabled = EnableActivity(m_changeOrder, "Set Effectivity", context.ActiveControl?.Control);
                }
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Gets each items with its assigned master from the iterations when activating the activity, this way we don't need to dig
        /// back thru the context when finaling
        /// </summary>
        private List<ItemRevision> GetItemRevisionList()
        {
            List<ItemRevision> itemRevList = new List<ItemRevision>();
            // With no change order there is nothing to read, so the list comes back empty.
            if (m_changeOrder == null)
                return itemRevList;

            // When no item masters are recorded or the workflow is missing, only the iteration ids
            // and the workflow are copied from the latest server copy; other fields of the stored
            // object are left as they were.
            if (m_changeOrder.AssociatedItemMasterIds.Count == 0 || m_changeOrder.Workflow == null)
            {
                ChangeOrder tmpChgOrder = m_CODataMgr.SyncToLatest(m_changeOrder);
                m_changeOrder.ItemIterationIds = tmpChgOrder.ItemIterationIds;
                m_changeOrder.Workflow = tmpChgOrder.Workflow;
            }

            // The master id list is rebuilt from the revisions fetched below, so ids with no
            // fetched revision do not remain in it.
            m_changeOrder.AssociatedItemMasterIds.Clear();
            foreach (long id in m_changeOrder.ItemIterationIds)
            {
                // A revision that cannot be fetched ends the fetch with the error passed on.
                try
                {
                    ItemRevision rev = Connectivity.Services.Item.ItemServices.Instance.GetItemRevisionByItemIterationId(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, id);
                    if (rev != null)
                    {
                        // Two iterations of the same master add two revisions to the list but only
                        // one master id.
                        if (!m_changeOrder.AssociatedItemMasterIds.Contains(rev.MasterID))
                            m_changeOrder.AssociatedItemMasterIds.Add(rev.MasterID);
                        itemRevList.Add(rev);
                    }
                }
                catch
                {
                    throw;
                }
            }

            return itemRevList;
        }
    }
}
