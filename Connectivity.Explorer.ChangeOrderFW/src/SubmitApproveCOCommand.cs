/*
 * Runs the Force Approve workflow activity on a selected change order after an authentication
 * check. OnUpdate stores the single selected change order in m_changeOrder and enables the command
 * through EnableActivity. OnExecute reads that field, reloads the change order, begins the
 * activity and shows a comment dialog. It completes the activity on OK and cancels it on Cancel.
 * lockedOrder and lockedActId remember a begun activity until it is completed or cancelled, so the
 * exception handler can release it.
 */
using System;
using System.Collections.Generic;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.ChangeOrderObjects.Forum;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;


namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// SubmitApproveCOCommand Command from Explorer
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class SubmitApproveCOCommand : COActivityCommandBase
    {
        #region Variable Declarations
        /// <summary>
        /// Set by OnUpdate from the single selection; each server call in OnExecute replaces it
        /// with the returned change order.
        /// </summary>
        private ChangeOrder m_changeOrder = null;

        /// <summary>
        /// Obtained at the start of each execution and used for the reload and for completing the
        /// activity.
        /// </summary>
        private ChangeOrderMgr m_CODataMgr = null;
       
        /// <summary>
        /// Force Approve activity id for the change order's current state; -1 means none, and it is
        /// looked up anew before each step.
        /// </summary>
        private long actId = -1;
      
        #endregion

        public SubmitApproveCOCommand()
        {
        }

        #region Command Overrides

        /// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context"></param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            // Called outside the try block, so an exception from the base call is not handled by
            // this method's catch.
            base.OnExecute(context);  

            // Holds the change order returned by Begin until Complete returns or Cancel is about
            // to run. A non-null value in the catch block means a begun activity was not finished.
            ChangeOrder lockedOrder = null;
            // Captured together with lockedOrder, so the release uses the id Begin was called with
            // even if actId is reassigned later.
            long lockedActId = -1;
            try
            {
                // Null unless OnUpdate found a single change order selected.
                if (m_changeOrder == null)
                    return;
                
                CODetailForm detailForm = null;
                if (context != null && context.ActiveControl != null)
                {
                    detailForm = context.ActiveControl.Control as CODetailForm;
                }

                // Resets a cancel flag left on the form by a previous cancelled run.
                if (detailForm != null && detailForm.ActivityCancelled)
                {
                    detailForm.ActivityCancelled = false;
                    detailForm.ActivityInProcess = false;
                }

                // get the data file manager
                m_CODataMgr = GetCODataMgr();

                if (m_CODataMgr == null)
                    throw new Exception();

                // Authentication is checked before any server call. Cancel or Fail ends the
                // command before the reload, so nothing needs releasing.
                AuthenticationState authen = CheckAuthentication("Force Approve");
                if (authen == AuthenticationState.Cancel || authen == AuthenticationState.Fail)
                {
                    return;
                }
                //Get latest version of changeorder first
                m_changeOrder = m_CODataMgr.GetChangeOrderById(m_changeOrder.Id, false);

                // The workflow supplies the activity display name for the dialog title and the
                // Approved state's display name for the prompt.
                WorkflowInfo wf = COServices.Instance.GetWorkflowInfo(ConnectionManager.Instance.Connection, m_changeOrder.Workflow.Id);
                string actName = wf.ActivityDisplayName("Force Approve");

                string sAddComment = Resource.IDS_ADD_COMMENT_TEXT;
                string coNumber = m_changeOrder.Number;
                string stateName = wf.StateDisplayName("Approved");

                // A -1 result returns before Begin, with lockedOrder still null.
                actId = ActivityId(m_changeOrder, "Force Approve");
                if (actId == -1)
                    return;

                // Begin uses the reloaded change order's state id and state-entered date; from
                // here on, a failure is released through lockedOrder.
                m_changeOrder = ChangeOrderMgr.Instance.BeginChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate);
                lockedOrder = m_changeOrder;
                lockedActId = actId;

                // Example: with number CO-12 and display names Force Approve and Approved, the
                // prompt is "CO-12 Force Approve", then the IDS_TO_COMMENT text, then "Approved".
                CommentActionDialog dialog = new CommentActionDialog(actName + " - " + sAddComment, coNumber + " " + actName + " " + Resource.IDS_TO_COMMENT + " " + stateName, string.Empty);
                dialog.Owner = ExplorerApp.Application.ExplorerForm;

                dialog.Mode = CommentActionControl.OpenMode.ADD_MODE;
                
                
                dialog.SetChangeOrderInformation(m_changeOrder, stateName, false);
                dialog.ShowDialog();

                if (dialog.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    Message message = dialog.Message;
                    message.CreateUserID = UserID;
                    message.CreateUser = UserName;
                    // The comment records the state name of the change order that Begin returned.
                    message.State = m_changeOrder.StateName;

                    List<Message> messages = new List<Message>();
                    messages.Add(message);

                    List<MessageEmail> alertMailItems = new List<MessageEmail>();
                    if (dialog.MessageEmail != null)
                    {
                        alertMailItems.Add(dialog.MessageEmail);
                    }

                    // The id is looked up again from the change order returned by Begin.
                    actId = ActivityId(m_changeOrder, "Force Approve");
                    if (actId == -1)
                        return;

                    // lockedOrder is cleared only after Complete returns, so a failure inside
                    // Complete still releases the activity in the catch block.
                    m_changeOrder = m_CODataMgr.CompleteChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate, messages, alertMailItems);
                    lockedOrder = null;

                    //Update ExplorerCommandContext
                    context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_changeOrder), true);
                    //remove from cache
                    FoundationRequestWrapper.ClearPropertyCacheByEntity(m_changeOrder as IEntity);

                    // Update linked items and files
                    COAssociatedRecordUtils.UpdateItemsAndFilesAfterChangeState(context, m_changeOrder);
                }
                else if (dialog.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    actId = ActivityId(m_changeOrder, "Force Approve");

                    if (actId == -1)
                        return;

                    // Marks the form so the next execution sees the user backed out and resets the
                    // flags.
                    if (detailForm != null)
                    {
                        detailForm.ActivityCancelled = true;
                    }

                    //Rollback the lockbit
                    lockedOrder = null;
                    // lockedOrder is already null, so if this Cancel call throws, the catch block
                    // does not try to release the same activity again.
                    m_changeOrder = ChangeOrderMgr.Instance.CancelChangeOrderActivity(m_changeOrder.Id, actId);
                }

            }
            catch (Exception ex)
            {
                // Errors after BeginChangeOrderActivity release the lock here before being
                // reported.
                if (lockedOrder != null)
                {
                    CancelBegunActivity(lockedOrder, lockedActId);
                }
                CORestrictionUtility.HandleException(ex, 1);
            }
        }

        /// <summary>
        /// Updates the state of the command.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="commandState">State of the command.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                // Visible is set first and stays true; Enabled needs a single selected change
                // order for which EnableActivity allows Force Approve.
                commandState.Visible = true;
                commandState.Enabled = false;

                ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
                if (selectionSet == null)
                    return;

                ChangeOrderExplorerObject coEO = selectionSet.GetSingleSelection() as ChangeOrderExplorerObject;
                if (coEO != null)
                {
                    m_changeOrder = coEO.ChangeOrder;
                    // A null active control passes null to EnableActivity; the change order stored
                    // just above is what OnExecute acts on.
                    commandState.Enabled = EnableActivity(m_changeOrder, "Force Approve", context.ActiveControl?.Control);
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        #endregion Command Overrides
    }
}
