using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Foundation;
using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.ChangeOrderFW;
using Connectivity.Request.Foundation;
using Connectivity.Application.VaultBase;
using Message = Connectivity.Services.ChangeOrder.Message;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Submit command for a single selected change order. Execution relies on m_changeOrder set by
    /// OnUpdate, so the command does nothing unless OnUpdate has first seen a single change order
    /// selected.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class SubmitCOCommand : COActivityCommandBase
    {

        /// <summary>
        /// Instance of the Change Order object
        /// </summary>
        private ChangeOrder m_changeOrder;
        /// <summary>
        /// An instance of the <c>ChangeOrderMgr </c> to execute the activity against the 'Change Order'.
        /// </summary>
        private ChangeOrderMgr m_CODataMgr;
        /// <summary>
        /// Activity id of the most recent lookup; -1 means the workflow offers no matching
        /// activity.
        /// </summary>
        private long actId = -1;
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SubmitCOCommand()
        {
        }
        #endregion

        /// <summary>
        /// Action method when the command is clicked.
        /// </summary>
        /// <param name="context"></param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            // Marks the start of the submit timing so it can be paired with later performance
            // messages.
            PerformanceLoggingUtil.LogPerformanceMessage("SubmitCOCommand_OnExecute_Start");
            base.OnExecute(context);

            bool activityBegun = false;
            try
            {
                // m_changeOrder is only assigned in OnUpdate; without a prior single selection
                // there is nothing to submit.
                if (m_changeOrder == null)
                {
                    return;
                }

                // Get an instance of the <c>ChangeOrderMgr</c>.
                m_CODataMgr = GetCODataMgr();

                // If error occurs while getting the <c>ChangeOrderMgr</c> instance, raise an exception.
                if (m_CODataMgr == null)
                {
                    // Any exception here is routed to CORestrictionUtility.HandleException in the
                    // catch block below.
                    throw new Exception();
                }
                // Syncs to the latest version before reading state, so the activity is started
                // against current server data.
                m_changeOrder = m_CODataMgr.SyncToLatest(m_changeOrder);

                // Populate the Current Form 
                CODetailForm currentForm = null;
                if (context != null && context.ActiveControl != null)
                {
                    currentForm = context.ActiveControl.Control as CODetailForm;
                }
                // Determine if currentForm is cancelled or not 
                if (currentForm != null)
                {
                    // Clears a cancel flag left on the detail form by an earlier cancelled run, so
                    // this run starts from a clean state.
                    if (currentForm.ActivityCancelled)
                    {
                        currentForm.ActivityCancelled = false;
                        currentForm.ActivityInProcess = false;
                    }
                }



                // Reloads by id so StateName, StateId and StateEnteredDate reflect the server
                // before choosing the target state.
                m_changeOrder = m_CODataMgr.GetChangeOrderById(m_changeOrder.Id, false);



                // Display names come from the change order's own workflow, so labels follow that
                // workflow's configuration.
                WorkflowInfo WorkflowInformation = COServices.Instance.GetWorkflowInfo(ConnectionManager.Instance.Connection, m_changeOrder.Workflow.Id);

                // Resource strings to construct the Submit comment dialog header.                
                string acitivityName = WorkflowInformation.ActivityDisplayName("Submit");
                string commentStr = Resource.IDS_ADD_COMMENT_TEXT;
                string changeOrderNum = m_changeOrder.Number;
                string targetStateName = null;
                // The target label depends on the current state. For any state other than Open,
                // Create or Submitted it stays null and the dialog text ends with an empty name.
                if (m_changeOrder.StateName == "Open")
                {
                    targetStateName = WorkflowInformation.StateDisplayName("Submitted");
                }
                else if (m_changeOrder.StateName == "Create")
                {
                    targetStateName = WorkflowInformation.StateDisplayName("Open");
                }
                else if (m_changeOrder.StateName == "Submitted")
                {
                    // An empty display name for "Check" is taken to mean the workflow has no check
                    // state, so the label falls back to "Final Approval".
                    if (WorkflowInformation.StateDisplayName("Check") != string.Empty)
                    {
                        targetStateName = WorkflowInformation.StateDisplayName("Check");
                    }
                    else
                    {
                        targetStateName = WorkflowInformation.StateDisplayName("Final Approval");
                        //If there is no Checker defined the "Responsible Engineer's Submit" activity can tranist state from "Submitted" to "Final Approval"
                    }
                }


                // Get the Activity Id of the 'Submit' or 'Submit For Approval' or 'Submit For Check' or 'Submit To Open. Reviewed in workflow 
                if ((actId = ActivityId(m_changeOrder, "Submit")) == (-1))
                {
                    // Tries the submit activity names in a fixed order and keeps the first one the
                    // workflow offers. If none match, the command exits before any activity is
                    // begun.
                    if ((actId = ActivityId(m_changeOrder, "Submit For Approval")) == (-1))
                    {
                        if ((actId = ActivityId(m_changeOrder, "Submit To Open")) == (-1))
                        {
                            if ((actId = ActivityId(m_changeOrder, "Submit For Check")) == (-1))
                            {
                                return;
                            }
                        }
                    }
                }

                // Begins the activity before the dialog opens. Every path after this point must
                // either complete or cancel it.
                m_changeOrder = ChangeOrderMgr.Instance.BeginChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate);
                activityBegun = true;

                // Comment dialog instance
                CommentActionDialog commentDlg = new CommentActionDialog(
                    acitivityName + " - " + commentStr,
                        changeOrderNum + " " + acitivityName + " " + Resource.IDS_TO_COMMENT + " " + targetStateName,
                        string.Empty
                    );
                // Owning the dialog by the main Explorer form keeps it modal over that window.
                commentDlg.Owner = ExplorerApp.Application.ExplorerForm;
                commentDlg.Mode = CommentActionControl.OpenMode.ADD_MODE;
                commentDlg.SetChangeOrderInformation(m_changeOrder, targetStateName, false);


                // Display the comment dialog box
                commentDlg.ShowDialog();
                if (commentDlg.DialogResult == DialogResult.OK)
                {
                    // Get the message
                    Message msgObj = commentDlg.Message;
                    // The comment is stamped with the current user and the state it was written
                    // in, which is the state before the transition.
                    msgObj.CreateUserID = UserID;
                    msgObj.CreateUser = UserName;
                    msgObj.State = m_changeOrder.StateName;
                    List<Message> messages = new List<Message>();
                    messages.Add(msgObj);
                    List<MessageEmail> messageEmails = new List<MessageEmail>();
                    if (commentDlg.MessageEmail != null)
                    {
                        messageEmails.Add(commentDlg.MessageEmail);
                    }
                    // Get the Activity Id of the 'Submit' or 'Submit For Approval' or 'Submit For Check' or 'Submit To Open. Reviewed in workflow 
                    if ((actId = ActivityId(m_changeOrder, "Submit")) == (-1))
                    {
                        if ((actId = ActivityId(m_changeOrder, "Submit For Approval")) == (-1))
                        {
                            if ((actId = ActivityId(m_changeOrder, "Submit To Open")) == (-1))
                            {
                                if ((actId = ActivityId(m_changeOrder, "Submit For Check")) == (-1))
                                {
                                    return;
                                }
                            }
                        }
                    }
                    // Call the 'ChangeOrder Manager' - type specific manager to CO the activity
                    m_changeOrder = m_CODataMgr.CompleteChangeOrderActivity(m_changeOrder.Id,
                                                                      actId,
                                                                      m_changeOrder.StateId,
                                                                      m_changeOrder.StateEnteredDate,
                                                                      messages,
                                                                      messageEmails);
                    activityBegun = false;

                    // Refreshes the review status shown for the updated change order before
                    // subscribers are notified.
                    ChangeOrderObjectType eType = (ChangeOrderObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];
                    eType.UpdateReviewStatus(m_changeOrder);


                    // Clear cache before sending the update to the Explorer to update the Search/Recently Used NAV panels
                    FoundationRequestWrapper.ClearPropertyCacheByEntity(m_changeOrder);

                    // Notifies views of the new state only after the property cache is cleared, so
                    // they do not read stale values.
                    context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_changeOrder), true);

                    // In CO Respond dialog, only comment box is editable. So need to check the item and the item file in Vault
                    COAssociatedRecordUtils.UpdateItemsAndFilesAfterChangeState(context, m_changeOrder);
                }
                else if (commentDlg.DialogResult == DialogResult.Cancel)
                {
                    // This lookup tries the same activity names, in the same order, as the one
                    // used before the activity was begun.
                    if ((actId = ActivityId(m_changeOrder, "Submit")) == (-1))
                    {
                        if ((actId = ActivityId(m_changeOrder, "Submit For Approval")) == (-1))
                        {
                            if ((actId = ActivityId(m_changeOrder, "Submit To Open")) == (-1))
                            {
                                if ((actId = ActivityId(m_changeOrder, "Submit For Check")) == (-1))
                                {
                                    return;
                                }
                            }
                        }
                    }

                    if (currentForm != null)
                    {
                        // Flags the form so the next run resets the form's activity flags.
                        currentForm.ActivityCancelled = true;
                    }
                    // Releases the activity begun before the dialog opened, leaving the state
                    // unchanged.
                    m_changeOrder = ChangeOrderMgr.Instance.CancelChangeOrderActivity(m_changeOrder.Id, actId);
                }
            }
            catch (Exception e)
            {
                if (activityBegun)
                {
                    CancelBegunActivity(m_changeOrder, actId);
                }
                // The 1L argument is passed through as shown; all failures in the flow end here.
                CORestrictionUtility.HandleException(e, 1L);
            }
        }


        /// <summary>
        /// Updates the command state for updation.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="commandState"></param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                // Can choose to Submit only when there's a selection, selection contains 1 ECO and the ECO is in "open" state

                // Default: disabled
                commandState.Visible = true;
                // The command stays visible but is disabled unless a submit activity is available.
                commandState.Enabled = false;

                ExplorerSelectionSet selection = context.CurrentSelectionSet;
                if (selection == null)
                {
                    return;
                }

                // GetSingleSelection yields a change order only for a single selection; otherwise
                // the command stays disabled.
                ChangeOrderExplorerObject eco = selection.GetSingleSelection() as ChangeOrderExplorerObject;
                if (eco != null)
                {
                    // Caches the selection for OnExecute; this is the only place m_changeOrder
                    // gets its first value.
                    m_changeOrder = eco.ChangeOrder;
                    //When title bar Submit For Approval is clicked the actId is -1, so we need to retry using Submit For Approval.
                    commandState.Enabled = EnableActivity(m_changeOrder, "Submit", context.ActiveControl?.Control)
                                           || EnableActivity(m_changeOrder, "Submit For Approval", context.ActiveControl?.Control)
                                           || EnableActivity(m_changeOrder, "Submit For Check", context.ActiveControl?.Control)
                                           || EnableActivity(m_changeOrder, "Submit To Open", context.ActiveControl?.Control);
                }
            }
            catch (Exception exc)
            {
                // Errors while updating the command state are shown to the user rather than
                // rethrown.
                Library.ShowError(exc, null);
            }
        }
    }
}
