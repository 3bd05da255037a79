using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Connectivity.Services.ChangeOrder;
using Connectivity.Common;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Foundation;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Request.Foundation;
using Connectivity.Application.VaultBase;
using Connectivity.Request.ChangeOrder;
using Message = Connectivity.Services.ChangeOrder.Message;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Withdraw command for a single selected change order, with the same begin, dialog, then
    /// complete or cancel flow as submit.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class WithdrawCOCommand : COActivityCommandBase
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
        /// Withdraw activity id; -1 means the workflow does not offer Withdraw in the current
        /// state.
        /// </summary>
        private long actId = -1;
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public WithdrawCOCommand()
        {
        }
        #endregion

        /// <summary>
        /// Action method when the command is clicked.
        /// </summary>
        /// <param name="context"></param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            base.OnExecute(context);
            bool activityBegun = false;
            try
            {
                // Set only by OnUpdate; without a prior single selection there is nothing to
                // withdraw.
                if (m_changeOrder == null)
                {
                    return;
                }


                // Populate the Current Form 
                CODetailForm currentForm = null;
                if (context != null && context.ActiveControl != null)
                {
                    currentForm = context.ActiveControl.Control as CODetailForm;
                }
                // Determine if currentForm is cancelled or not 
                if (currentForm != null)
                {
                    if (currentForm.ActivityCancelled)
                    {
                        currentForm.ActivityCancelled = false;
                        currentForm.ActivityInProcess = false;
                    }
                }

                // Get an instance of the <c>ChangeOrderMgr</c>.
                m_CODataMgr = GetCODataMgr();

                // If error occurs while getting the <c>ChangeOrderMgr</c> instance, raise an exception.
                if (m_CODataMgr == null)
                {
                    throw new Exception();
                }

                // Reloads the change order so the state id and entered date passed to Begin match
                // the server.
                m_changeOrder = m_CODataMgr.GetChangeOrderById(m_changeOrder.Id, false);

                WorkflowInfo WorkflowInformation = COServices.Instance.GetWorkflowInfo(ConnectionManager.Instance.Connection, m_changeOrder.Workflow.Id);

                // Resource strings to construct the Withdraw comment dialog header.                
                string acitivityName = WorkflowInformation.ActivityDisplayName("Withdraw");
                string commentStr = Resource.IDS_ADD_COMMENT_TEXT;
                string changeOrderNum = m_changeOrder.Number;
                // The target label is always Open, regardless of the current state.
                string targetStateName = WorkflowInformation.StateDisplayName("Open");


                // Get the Activity Id of the 'Withdraw'. Reviewed in workflow 
                actId = ActivityId(m_changeOrder, "Withdraw");

                if (actId == (-1))
                {
                    return;
                }

                // Begins the activity before the dialog opens; it must then be either completed or
                // cancelled.
                m_changeOrder = ChangeOrderMgr.Instance.BeginChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate);
                activityBegun = true;

                // Comment dialog instance
                CommentActionDialog commentDlg = new CommentActionDialog(
                    acitivityName + " - " + commentStr,
                    changeOrderNum + " " + acitivityName + " " + Resource.IDS_TO_COMMENT + " " + targetStateName,
                    string.Empty
                    );
                commentDlg.Owner = ExplorerApp.Application.ExplorerForm;
                commentDlg.Mode = CommentActionControl.OpenMode.ADD_MODE;
                commentDlg.SetChangeOrderInformation(m_changeOrder, targetStateName, false);

                // Display the comment dialog box
                commentDlg.ShowDialog();
                if (commentDlg.DialogResult == DialogResult.OK)
                {
                    // Get the message
                    Message msgObj = commentDlg.Message;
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
                    // The lookup is repeated after the dialog in case actId was changed while it
                    // was open.
                    actId = ActivityId(m_changeOrder, "Withdraw");

                    if (actId == (-1))
                    {
                        return;
                    }
                    // Call the 'ChangeOrder Manager' - type specific manager to CO the activity
                    m_changeOrder = m_CODataMgr.CompleteChangeOrderActivity(m_changeOrder.Id,
                                                                      actId,
                                                                      m_changeOrder.StateId,
                                                                      m_changeOrder.StateEnteredDate,
                                                                      messages,
                                                                      messageEmails);
                    activityBegun = false;

                    // Unlike submit, subscribers are notified here before the property cache is
                    // cleared.
                    context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_changeOrder), true);

                    // Clear cache before sending the update to the Explorer to update the Search/Recently Used NAV panels
                    FoundationRequestWrapper.ClearPropertyCacheByEntity(m_changeOrder);

                    // In CO Respond dialog, only comment box is editable. So need to check the item and the item file in Vault
                    COAssociatedRecordUtils.UpdateItemsAndFilesAfterChangeState(context, m_changeOrder);
                }
                else if (commentDlg.DialogResult == DialogResult.Cancel)
                {

                    // If Withdraw is no longer offered, the begun activity is left without a
                    // cancel call.
                    actId = ActivityId(m_changeOrder, "Withdraw");

                    if (actId == (-1))
                    {
                        return;
                    }

                    if (currentForm != null)
                    {
                        currentForm.ActivityCancelled = true;
                    }
                    // Cancels the begun activity, leaving the state unchanged.
                    m_changeOrder = ChangeOrderMgr.Instance.CancelChangeOrderActivity(m_changeOrder.Id, actId);
                }
            }
            catch (Exception e)
            {
                if (activityBegun)
                {
                    CancelBegunActivity(m_changeOrder, actId);
                }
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
                // Can choose to Withdraw only when there's a selection, selection contains 1 CO and the CO is in "SUBMITTED" state

                // Default: disabled
                commandState.Visible = true;
                commandState.Enabled = false;

                ExplorerSelectionSet selection = context.CurrentSelectionSet;
                if (selection == null)
                {
                    return;
                }

                ChangeOrderExplorerObject co = selection.GetSingleSelection() as ChangeOrderExplorerObject;
                if (co != null)
                {
                    m_changeOrder = co.ChangeOrder;
                    // Enabled only when the workflow allows Withdraw for this change order in its
                    // current state.
                    commandState.Enabled = EnableActivity(m_changeOrder, "Withdraw", context.ActiveControl != null ? context.ActiveControl.Control : null);
                }
            }
            catch (Exception exc)
            {
                Library.ShowError(exc, null);
            }
        }
    }
}
