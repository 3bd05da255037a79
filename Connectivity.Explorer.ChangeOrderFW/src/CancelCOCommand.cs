/*
 * Runs the "Cancel" workflow activity on the change order selected in the explorer. OnUpdate keeps
 * the single selected change order in m_changeOrder and enables the command when "Cancel" is
 * available, so it must run before OnExecute. OnExecute reloads that order, begins the activity on
 * the server, and then shows a rollback warning followed by a comment dialog. OK on both completes
 * the activity with the comment and any e-mail, then refreshes the explorer and the related items
 * and files. Declining either dialog cancels the begun activity and flags the detail form.
 * activityBegun tells the catch block whether a begun activity must be cancelled.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Runs the "Cancel" activity. A rollback warning is confirmed before the comment is asked for.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class CancelCOCommand : COActivityCommandBase
    {
        /// <summary>
        /// Set by OnUpdate, then replaced by the change order returned from each server call in
        /// OnExecute.
        /// </summary>
        ChangeOrder m_changeOrder = null;
        ChangeOrderMgr m_CODataMgr = null;
        /// <summary>
        /// Id of the "Cancel" activity, or -1 when the change order has none. The catch block uses
        /// it to cancel a begun activity.
        /// </summary>
        long actId = -1;
        public CancelCOCommand()
            : base()
        { }

        /// <summary>
        /// Unlike approve, no authentication is asked for before the activity begins.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            base.OnExecute(context);
            // True only between Begin and Complete. Before Begin, or after Complete, an exception
            // is only reported and nothing is cancelled.
            bool activityBegun = false;
            try
            {
                // Nothing happens unless OnUpdate has captured a change order.
                if (m_changeOrder == null)
                    return;
                CODetailForm form = null;
                if (context != null && context.ActiveControl != null)
                {
                    form = context.ActiveControl.Control as CODetailForm;
                }
                // A cancelled flag set by an earlier run is cleared here so that this run is not
                // treated as cancelled.
                if (form != null && form.ActivityCancelled)
                {
                    form.ActivityCancelled = false;
                    form.ActivityInProcess = false;
                }

                m_CODataMgr = GetCODataMgr();
                // This throws before anything is begun, so the catch only reports the error.
                if (m_CODataMgr == null)
                    throw new Exception();

                // Reloaded so the state id and entered date passed to Begin are current.
                m_changeOrder = m_CODataMgr.GetChangeOrderById(m_changeOrder.Id);
                // The workflow supplies the display names of the activity and the target state,
                // which are used in the dialog texts.
                WorkflowInfo wfInfo = COServices.Instance.GetWorkflowInfo(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, m_changeOrder.Workflow.Id);
                string actDispName = wfInfo.ActivityDisplayName("Cancel");
                string description = Resource.IDS_ADD_COMMENT_TEXT;
                string coName = m_changeOrder.Number;
                string stateDispName = wfInfo.StateDisplayName("Cancelled");
                // Without a "Cancel" activity the command returns before anything is begun.
                if ((actId = ActivityId(m_changeOrder, "Cancel")) == -1)
                    return;

                // From this point on, any exception cancels the begun activity through the catch
                // block.
                m_changeOrder = ChangeOrderMgr.Instance.BeginChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate);
                activityBegun = true;

                string cancelMsgTxt = String.Format(Resource.IDS_CANCELCO_WARNINGDLG_MESSAGE, coName);
                string cancelCaptionTxt = Resource.IDS_CANCELCO_WARNINGDLG_CAPTION;

                // Bug - 4755: The File Not to be Checked Out message is displayed on the Cancel workflow activity
                RollbackLifecycleForm rollbackLifecycleForm = new RollbackLifecycleForm(RollbackLifecycleForm.Mode.RollbackChangeOrder);
                rollbackLifecycleForm.SetMainText(cancelMsgTxt);
                rollbackLifecycleForm.SetFormTitle(cancelCaptionTxt);
                // The comment dialog appears only after the rollback warning is confirmed with OK.
                if (System.Windows.Forms.DialogResult.OK == rollbackLifecycleForm.ShowDialog())
                {
                    // The title is the activity name plus the comment hint. The prompt reads as
                    // the number, the activity name, the to-comment text and then the state name.
                    CommentActionDialog dlg = new CommentActionDialog(actDispName + " - " + description, coName + " " + actDispName + " " + Resource.IDS_TO_COMMENT + " " + stateDispName, "");
                    dlg.Owner = ExplorerApp.Application.ExplorerForm;
                    dlg.Mode = CommentActionControl.OpenMode.ADD_MODE;
                    dlg.SetChangeOrderInformation(m_changeOrder, stateDispName, false);
                    dlg.ShowDialog();
                    if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        Message message = dlg.Message;
                        message.CreateUserID = UserID;
                        message.CreateUser = UserName;
                        // The message records the state of the change order returned by Begin,
                        // before the cancel completes.
                        message.State = m_changeOrder.StateName;
                        List<Message> comments = new List<Message>();
                        comments.Add(message);
                        List<MessageEmail> newEmails = new List<MessageEmail>();
                        if (dlg.MessageEmail != null)
                            newEmails.Add(dlg.MessageEmail);

                        // The activity id is looked up again on the change order returned by
                        // Begin.
                        if ((actId = ActivityId(m_changeOrder, "Cancel")) == -1)
                            return;

                        // Completion takes the state id and entered date from the change order
                        // returned by Begin.
                        m_changeOrder = m_CODataMgr.CompleteChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate, comments, newEmails);
                        // Cleared before the refresh calls, so a failure while refreshing does not
                        // cancel an activity that has already completed.
                        activityBegun = false;
                        context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_changeOrder), true);
                        COAssociatedRecordUtils.UpdateItemsAndFilesAfterChangeState(context, m_changeOrder);
                    }
                    else if (dlg.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                    {
                        if ((actId = ActivityId(m_changeOrder, "Cancel")) == -1)
                            return;
                        if (form != null)
                        {
                            form.ActivityCancelled = true;
                        }
                        // Cancelling the comment ends the begun activity and flags the form for
                        // the next run.
                        m_changeOrder = ChangeOrderMgr.Instance.CancelChangeOrderActivity(m_changeOrder.Id, actId);
                    }
                }
                else
                {
                    // Declining the rollback warning ends the begun activity and flags the form,
                    // just as cancelling the comment does. The actId found before Begin is used
                    // here.
                    if (form != null)
                    {
                        form.ActivityCancelled = true;
                    }
                    m_changeOrder = ChangeOrderMgr.Instance.CancelChangeOrderActivity(m_changeOrder.Id, actId);
                }
            }
            catch (Exception ex)
            {
                if (activityBegun)
                {
                    CancelBegunActivity(m_changeOrder, actId);
                }
                // Failures go to the shared handler, the same as approve.
                CORestrictionUtility.HandleException(ex);
            }
        }

        /// <summary>
        /// The command is always visible. It starts disabled and is enabled only when a single
        /// change order is selected and its "Cancel" activity is allowed.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                commandState.Visible = true;
                commandState.Enabled = false;

                ExplorerSelectionSet sel = context.CurrentSelectionSet;
                if (sel == null)
                    return;

                // Only a single selected change order enables the command, and that order is kept
                // for OnExecute.
                ChangeOrderExplorerObject obj = sel.GetSingleSelection() as ChangeOrderExplorerObject;
                if (obj != null)
                {
                    m_changeOrder = obj.ChangeOrder;
                    // The active control, which may be null, is passed so that EnableActivity can
                    // take the open form into account.
                    commandState.Enabled = EnableActivity(m_changeOrder, "Cancel", context.ActiveControl?.Control);
                }
            }
            catch (Exception ex)
            {
                // An error here is shown to the user. If EnableActivity throws, the command stays
                // disabled.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }
    }
}
