/*
 * Runs the Fast Track Approve activity on a change order. OnUpdate stores the selected order in
 * m_changeOrder and sets Enabled from the activity check, and OnExecute works on that stored
 * order. OnExecute checks authentication, re-reads the order and begins the activity, which puts
 * the order In Process. It then asks for a comment in CommentActionDialog and either completes the
 * activity with the message and optional email or cancels it. actId and the activityBegun flag let
 * the catch block cancel an activity that began but failed before completion.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.Framework;

using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.ChangeOrderObjects;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(Connectivity.Explorer.Document.CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    class FastTrackApprovalCOCommand : COActivityCommandBase
    {
        #region Private members
        // Context
        long actId = -1;
        /// <summary>
        /// Set by OnUpdate from the current selection and replaced by each server call in
        /// OnExecute, so OnExecute acts on whatever order OnUpdate last saw.
        /// </summary>
        ChangeOrder m_changeOrder;
        /// <summary>
        /// Cached at the start of each execution and used for the re-read and the completion call.
        /// </summary>
        ChangeOrderMgr m_CODataMgr;

        #endregion

        #region Constructor
        public FastTrackApprovalCOCommand() : base() {}
        #endregion

        #region Event handlers
        public override void OnExecute(ExplorerCommandContext context)
        {
            base.OnExecute(context);
            bool activityBegun = false;
            try
            {
                // Null when no single change order was selected at the last OnUpdate, in which
                // case the command does nothing.
                if (m_changeOrder == null)
                    return;

                CODetailForm coDetailForm = null;
                if(context != null && context.ActiveControl != null)
                {
                    coDetailForm = context.ActiveControl.Control as CODetailForm;
                }

                // A detail form still flagged from an earlier cancelled run is reset so this run
                // starts with both flags cleared; the Cancel branch below sets the cancelled flag
                // again.
                if(coDetailForm != null && coDetailForm.ActivityCancelled)
                {
                    coDetailForm.ActivityCancelled = false;
                    coDetailForm.ActivityInProcess = false;
                }

                m_CODataMgr = GetCODataMgr();
                if (m_CODataMgr == null)
                    throw new Exception();
            
                // A cancelled or failed authentication ends the command before the activity
                // begins, so the order's state is untouched.
                AuthenticationState state = CheckAuthentication("Fast Track Approve");

                if ((state == AuthenticationState.Cancel) ||
                    (state == AuthenticationState.Fail))
                    return;

                // The re-read supplies the current StateId and StateEnteredDate that the begin
                // call below passes to the server.
                m_changeOrder = m_CODataMgr.GetChangeOrderById(m_changeOrder.Id, false);

                WorkflowInfo i = COServices.Instance.GetWorkflowInfo(ConnectionManager.Instance.Connection, m_changeOrder.Workflow.Id);

                // Display names come from the order's workflow so the dialog shows that workflow's
                // wording for the activity and the Approved state.
                string activityDisplayName = i.ActivityDisplayName("Fast Track Approve");
                string dlgTitle = Resource.IDS_ADD_COMMENT_TEXT;
                string changeOrderNumber = m_changeOrder.Number;
                string nextState = i.StateDisplayName("Approved");

                // Get the activity ID of the 'Fast Track Approve Activity'
                actId = ActivityId(m_changeOrder, "Fast Track Approve");
                // A result of -1 ends the command here, before BeginChangeOrderActivity, so no
                // activity is left open.
                if (actId == -1)
                    return;

                // Set Change Order state to 'In Process'
                m_changeOrder = ChangeOrderMgr.Instance.BeginChangeOrderActivity(
                    m_changeOrder.Id,
                    actId,
                    m_changeOrder.StateId,
                    m_changeOrder.StateEnteredDate);
                // From here until completion succeeds, an exception makes the catch block cancel
                // the activity.
                activityBegun = true;

                #region Get the Comment for Fast Track Approval
                // The title joins the activity name, a dash and the comment caption; the prompt
                // joins order number, activity name, the to-text and the Approved state name, with
                // single spaces between them.
                CommentActionDialog frmToUse = new CommentActionDialog(
                    activityDisplayName + " - " + dlgTitle,
                    changeOrderNumber + " " + activityDisplayName + " " + Resource.IDS_TO_COMMENT + " " + nextState,
                    string.Empty); // no numbers for CO's

                frmToUse.Owner = ExplorerApp.Application.ExplorerForm;

                frmToUse.Mode = CommentActionControl.OpenMode.ADD_MODE;
                frmToUse.SetChangeOrderInformation(m_changeOrder, nextState, false);

                frmToUse.ShowDialog();
                #endregion

                // Only OK completes the approval; Cancel cancels the activity, and any other
                // result leaves the activity as begun.
                if (frmToUse.DialogResult == DialogResult.OK)
                {
                    //Prepare Date for Activity
                    List<Connectivity.Services.ChangeOrder.Message> message = new List<Connectivity.Services.ChangeOrder.Message> ();

                    Connectivity.Services.ChangeOrder.Message addMessage = frmToUse.Message;
                    // The comment is stamped with the current user and the state the order held
                    // when the activity began.
                    addMessage.CreateUserID = UserID;
                    addMessage.CreateUser = UserName;
                    addMessage.State = m_changeOrder.StateName;
                    message.Add(addMessage);

                    List<Connectivity.Services.ChangeOrder.MessageEmail> messageEmail =
                        new List<MessageEmail>();
                    // An email is sent along only when the dialog produced one; otherwise an empty
                    // list is passed.
                    if (frmToUse.MessageEmail != null)
                    {
                        messageEmail.Add(frmToUse.MessageEmail);
                    }

                    // The id is looked up again from the order returned by
                    // BeginChangeOrderActivity.
                    actId = ActivityId(m_changeOrder, "Fast Track Approve");
                    if (actId == -1)
                        return;

                    // Call APi to run the activity and update the changeOrder object.
                    this.m_changeOrder = m_CODataMgr.CompleteChangeOrderActivity(
                    			m_changeOrder.Id, 
                                actId, 
                                m_changeOrder.StateId,
                                m_changeOrder.StateEnteredDate,
                                message,
                                messageEmail);
                    // Cleared right after completion so a failure in the view updates below does
                    // not try to cancel a finished activity.
                    activityBegun = false;

                            // Tell the list view that the change order has been modified
                    context.ChangeList.OnUpdate(new ChangeOrderObjects.ChangeOrderExplorerObject(this.m_changeOrder), true);
                        
                    // Update items and Files after Approving CO
                    COAssociatedRecordUtils.UpdateItemsAndFilesAfterChangeState(context, m_changeOrder);
                }
                else if (frmToUse.DialogResult == DialogResult.Cancel)
                {
                    // The cancel path also needs the activity id, taken from the order returned by
                    // the begin call.
                    actId = ActivityId(m_changeOrder, "Fast Track Approve");
                    if (actId == -1)
                        return;

                    if(coDetailForm != null)
                    {
                        // Tells the detail form that this activity was cancelled; the next
                        // execution clears the flag again.
                        coDetailForm.ActivityCancelled = true;
                    }
                    // cancel the activity (also removes CO from 'In Process' state).
                    m_changeOrder = ChangeOrderMgr.Instance.CancelChangeOrderActivity(m_changeOrder.Id, actId);
                }
            }
            catch(Exception e)
            {
                // Also catches failures after the activity has begun; in that case the activity is
                // cancelled here so the order leaves the In Process state.
                if (activityBegun && m_changeOrder != null)
                {
                    // Uses the actId from the most recent lookup, which is the one passed to the
                    // begin call or a later lookup.
                    m_changeOrder = CancelBegunActivity(m_changeOrder, actId);
                }
                CORestrictionUtility.HandleException(e, 1);
            }
        }

        /// <summary>
        /// Starts visible but disabled, so a missing selection or a non-change-order object leaves
        /// the command off.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                commandState.Visible = true;
                commandState.Enabled = false;
                ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
                if (selectionSet == null)
                    return;

                ChangeOrderExplorerObject selObj = selectionSet.GetSingleSelection() as ChangeOrderExplorerObject;
                if (selObj != null)
                {
                    // Storing the order here is what OnExecute later depends on.
                    m_changeOrder = selObj.ChangeOrder;

                    commandState.Enabled = EnableActivity(
                        m_changeOrder, 
                        "Fast Track Approve",
                        context.ActiveControl?.Control);
                }
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }
        #endregion
    } // class FastTrackApprovalCOCommand
} // namespace Connectivity.Explorer.ChangeOrderFW
