/*
 * Runs the "Approve" workflow activity on a change order, falling back to "Approve For Final
 * Approval" when "Approve" has no id. OnUpdate stores the single selected change order in a field
 * and enables the command when either activity is allowed. OnExecute reads that field, so it
 * relies on OnUpdate having run for the same selection first. Execution reloads the change order,
 * begins the activity on the server and asks for a comment in a dialog. On OK the activity is
 * completed with that comment, and on Cancel it is cancelled. An exception after the begin cancels
 * the begun activity before the error is handled.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Explorer.Foundation;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class ApproveCOCommand : COActivityCommandBase
    {
        /// <summary>
        /// Set by OnUpdate from the selection and replaced by the change order each server call in
        /// OnExecute returns.
        /// </summary>
        ChangeOrder m_changeOrder = null;
        ChangeOrderMgr m_CODataMgr = null;
        /// <summary>
        /// Kept in a field rather than a local so the catch block can cancel the same activity that
        /// was begun.
        /// </summary>
        long actId = -1;

        public ApproveCOCommand()
            : base()
        { }

        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("ApproveCOCommand_OnExecute_Start");
            base.OnExecute(context);
            bool activityBegun = false;
            try
            {
                // OnUpdate captured no change order, so there is nothing to approve.
                if (m_changeOrder == null)
                    return;
                CODetailForm form = null;
                if (context != null && context.ActiveControl != null)
                {
                    form = context.ActiveControl.Control as CODetailForm;
                }
                // A cancel flag left on the form by an earlier cancelled activity is cleared, and
                // this run carries on.
                if (form != null && form.ActivityCancelled)
                {
                    form.ActivityCancelled = false;
                    form.ActivityInProcess = false;
                }

                m_CODataMgr = GetCODataMgr();
                // The bare exception goes to the catch block; activityBegun is still false there,
                // so nothing is cancelled.
                if (m_CODataMgr == null)
                    throw new Exception();

                AuthenticationState eAuthLevel;
                // The authentication prompt appears only outside the "Check" state, and Cancel or
                // Fail stops the command before any server call.
                if (m_changeOrder.StateName != "Check")
                {
                    eAuthLevel = CheckAuthentication("Approve");
                    if (eAuthLevel == AuthenticationState.Cancel || eAuthLevel == AuthenticationState.Fail)
                        return;
                }

                // Reloaded by id so the state id and state-entered date passed to Begin below are
                // current.
                m_changeOrder = m_CODataMgr.GetChangeOrderById(m_changeOrder.Id);
                WorkflowInfo wfInfo = COServices.Instance.GetWorkflowInfo(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, m_changeOrder.Workflow.Id);
                string actDispName = wfInfo.ActivityDisplayName("Approve");
                string description = Resource.IDS_ADD_COMMENT_TEXT;
                string coName = m_changeOrder.Number;
                // The target state shown in the dialog depends on the current state: from "Check"
                // it reads as "Final Approval", from any other state as "Approved".
                string stateDispName;
                // Bug - 4988: Lifecycle messages on history tab incorrect
                if (m_changeOrder.StateName == "Check")
                    stateDispName = wfInfo.StateDisplayName("Final Approval");
                else
                    stateDispName = wfInfo.StateDisplayName("Approved");
                // "Approve" is tried first and "Approve For Final Approval" second; if neither
                // yields an id, the command returns before anything has begun.
                if ((actId = ActivityId(m_changeOrder, "Approve")) == -1)
                {
                    if ((actId = ActivityId(m_changeOrder, "Approve For Final Approval")) == -1)
                        return;
                }

                // Begin returns the updated change order, which replaces the field; activityBegun
                // is set right after so any later exception cancels this activity.
                m_changeOrder = ChangeOrderMgr.Instance.BeginChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate);
                activityBegun = true;

                // The caption is the activity name plus the comment prompt; the text joins the
                // change order number, activity name, a resource string and the target state name.
                CommentActionDialog dlg = new CommentActionDialog(actDispName + " - " + description, coName + " " + actDispName + " " + Resource.IDS_TO_COMMENT + " " + stateDispName, "");
                dlg.Owner = ExplorerApp.Application.ExplorerForm;
                dlg.Mode = CommentActionControl.OpenMode.ADD_MODE;
                dlg.SetChangeOrderInformation(m_changeOrder, stateDispName, false);
                dlg.ShowDialog();
                if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    Message message = dlg.Message;
                    // The comment is stamped with the current user and the state the change order
                    // is in before completion.
                    message.CreateUserID = UserID;
                    message.CreateUser = UserName;
                    message.State = m_changeOrder.StateName;
                    List<Message> comments = new List<Message>();
                    comments.Add(message);
                    List<MessageEmail> newEmails = new List<MessageEmail>();
                    if (dlg.MessageEmail != null)
                        newEmails.Add(dlg.MessageEmail);

                    // The activity id is looked up again against the change order returned by
                    // Begin.
                    if ((actId = ActivityId(m_changeOrder, "Approve")) == -1)
                    {
                        if ((actId = ActivityId(m_changeOrder, "Approve For Final Approval")) == -1)
                            return;
                    }
                    // After Complete the activity is no longer open, so activityBegun is cleared
                    // and a later exception in the refresh steps does not cancel it.
                    m_changeOrder = m_CODataMgr.CompleteChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate, comments, newEmails);
                    activityBegun = false;
                    // The change list is refreshed, cached properties for the change order are
                    // dropped, and then its related items and files are updated.
                    context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_changeOrder), true);
                    FoundationRequestWrapper.ClearPropertyCacheByEntity(m_changeOrder);
                    COAssociatedRecordUtils.UpdateItemsAndFilesAfterChangeState(context, m_changeOrder);
                }
                else if (dlg.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    // On Cancel the form is flagged ActivityCancelled, a flag CloseCOCommand
                    // checks when it starts, and the begun activity is cancelled on the server.
                    if ((actId = ActivityId(m_changeOrder, "Approve")) == -1)
                    {
                        if ((actId = ActivityId(m_changeOrder, "Approve For Final Approval")) == -1)
                            return;
                    }
                    if (form != null)
                    {
                        form.ActivityCancelled = true;
                    }
                    m_changeOrder = ChangeOrderMgr.Instance.CancelChangeOrderActivity(m_changeOrder.Id, actId);
                }
            }
            catch (Exception ex)
            {
                // Only an activity that was begun and not yet completed is cancelled before the
                // exception is handled.
                if (activityBegun)
                {
                    CancelBegunActivity(m_changeOrder, actId);
                }
                CORestrictionUtility.HandleException(ex);
            }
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
                    // This stored change order is what OnExecute acts on later.
                    m_changeOrder = obj.ChangeOrder;
                    // The command is enabled when either the "Approve" or the "Approve For Final
                    // Approval" activity is allowed.
                    commandState.Enabled = EnableActivity(m_changeOrder, "Approve", context.ActiveControl?.Control) || EnableActivity(m_changeOrder, "Approve For Final Approval", context.ActiveControl?.Control);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown rather than rethrown, so the command keeps whatever state was
                // set before the failure.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }
    }
}
