/*
 * Runs the Re-Open workflow activity on a selected change order. OnUpdate stores the single
 * selected change order in m_changeOrder and enables the command through EnableActivity. OnExecute
 * reads that field, so it does nothing unless an update first found a change order selected. It
 * then reloads the change order, begins the activity and shows a comment dialog. On OK it
 * completes the activity with the comment; on Cancel it cancels the activity. The activityBegun
 * flag tracks whether a begun activity is still open, so the exception handler can release it.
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
    /// ReopenCOCommand Command from Explorer
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class ReopenCOCommand : COActivityCommandBase
    {
        #region Variable Declarations
        /// <summary>
        /// The change order the command acts on. OnUpdate sets it from the single selection, and
        /// each server call in OnExecute replaces it with the version that call returns.
        /// </summary>
        private ChangeOrder m_changeOrder = null;

        /// <summary>
        /// Obtained from GetCODataMgr at the start of each execution and used for the reload and
        /// for completing the activity.
        /// </summary>
        private ChangeOrderMgr m_CODataMgr = null;
       
        /// <summary>
        /// Id of the Re-Open activity for the change order's current state; -1 means none was
        /// found. It is looked up again before each server step that needs it.
        /// </summary>
        private long actId = -1;

        #endregion

        public ReopenCOCommand()
        {
        }

        #region Command Overrides

        /// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context"></param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            // True only between a successful BeginChangeOrderActivity and the matching Complete or
            // Cancel call.
            bool activityBegun = false;
            // Runs before the try block, so an exception from the base call is not handled by this
            // method's catch.
            base.OnExecute(context);  

            try
            {
                // Null when no OnUpdate ran with a single change order selected, so there is
                // nothing to re-open.
                if (m_changeOrder == null)
                    return;           

                //Initialize activity busy flag and cancel flag
                CODetailForm detailForm = null;
                // The command can run with no active control, so the detail form is optional and
                // every later use checks it for null.
                if (context != null && context.ActiveControl != null)
                {
                    detailForm = context.ActiveControl.Control as CODetailForm;
                }

                // Clears a cancel flag left by an earlier cancelled run, so the form's activity
                // flags start reset.
                if (detailForm != null && detailForm.ActivityCancelled)
                {
                    detailForm.ActivityCancelled = false;
                    detailForm.ActivityInProcess = false;
                }

                // get the data file manager
                m_CODataMgr = GetCODataMgr();

                // Without a manager nothing can be loaded; the empty exception is reported through
                // the catch block.
                if (m_CODataMgr == null)
                    throw new Exception();
                //Get latest version of changeorder first
                m_changeOrder = m_CODataMgr.GetChangeOrderById(m_changeOrder.Id, false);

                // The workflow of the reloaded change order supplies the display names used in the
                // dialog title and prompt.
                WorkflowInfo wf = COServices.Instance.GetWorkflowInfo(ConnectionManager.Instance.Connection, m_changeOrder.Workflow.Id);
                string actName = wf.ActivityDisplayName("Re-Open");

                string sAddComment = Resource.IDS_ADD_COMMENT_TEXT;
                string coNumber = m_changeOrder.Number;
                string stateName = wf.StateDisplayName("Open");

                // A -1 result ends the command before any activity is begun, so there is nothing
                // to release.
                actId = ActivityId(m_changeOrder, "Re-Open");
                if (actId == -1)
                    return;

                // Begin receives the state id and state-entered date of the just-reloaded change
                // order. The returned change order replaces the field and carries those values
                // into Complete.
                m_changeOrder = ChangeOrderMgr.Instance.BeginChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate);
                activityBegun = true;

                // Example: with number CO-7 and display names Re-Open and Open, the prompt is
                // "CO-7 Re-Open", then the IDS_TO_COMMENT text, then "Open".
                CommentActionDialog dialog = new CommentActionDialog(actName + " - " + sAddComment, coNumber + " " + actName + " " + Resource.IDS_TO_COMMENT + " " + stateName, string.Empty);
                dialog.Owner = ExplorerApp.Application.ExplorerForm;

                dialog.Mode = CommentActionControl.OpenMode.ADD_MODE;
                dialog.SetChangeOrderInformation(m_changeOrder, stateName, false);
                dialog.ShowDialog();
                // OK completes the activity with the entered comment and optional alert email;
                // Cancel releases it.
                if (dialog.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    Message message = dialog.Message;
                    message.CreateUserID = UserID;
                    message.CreateUser = UserName;
                    // The comment records the state name of the change order returned by Begin.
                    message.State = m_changeOrder.StateName;

                    List<Message> messages = new List<Message>();
                    messages.Add(message);

                    List<MessageEmail> alertMailItems = new List<MessageEmail>();
                    if (dialog.MessageEmail != null)
                    {
                        alertMailItems.Add(dialog.MessageEmail);
                    }

                    // The id is looked up again from the change order that Begin returned, before
                    // completing.
                    actId = ActivityId(m_changeOrder, "Re-Open");
                    if (actId == -1)
                        return;

                    // activityBegun is cleared only after Complete returns, so a failure inside
                    // Complete still releases the activity in the catch block.
                    m_changeOrder = m_CODataMgr.CompleteChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate, messages, alertMailItems);
                    activityBegun = false;

                    //Update ExplorerCommandContext
                    context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_changeOrder), true);
                    //remove from cache
                    FoundationRequestWrapper.ClearPropertyCacheByEntity(m_changeOrder as IEntity);

                    // Update linked items and files
                    COAssociatedRecordUtils.UpdateItemsAndFilesAfterChangeState(context, m_changeOrder);
                }
                else if (dialog.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    actId = ActivityId(m_changeOrder, "Re-Open");

                    if (actId == -1)
                        return;

                    // Marks the form so the next execution sees the user backed out and resets the
                    // flags.
                    if (detailForm != null)
                    {
                        detailForm.ActivityCancelled = true;
                    }

                    //Rollback the lockbit
                    m_changeOrder = ChangeOrderMgr.Instance.CancelChangeOrderActivity(m_changeOrder.Id, actId);
                    activityBegun = false;
                }

            }
            catch (Exception ex)
            {
                // Errors from any step, including the Begin and Complete calls, are all reported
                // here; a lock taken by Begin and not yet completed is released on this path.
                if (activityBegun)
                {
                    CancelBegunActivity(m_changeOrder, actId);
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
                // Visible is set first and stays true; Enabled becomes true only when a single
                // change order is selected and EnableActivity allows Re-Open for it.
                commandState.Visible = true;
                commandState.Enabled = false;

                ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
                if (selectionSet == null)
                    return;

                // Any selection other than a single change order leaves the command disabled and
                // m_changeOrder unchanged.
                ChangeOrderExplorerObject coEO = selectionSet.GetSingleSelection() as ChangeOrderExplorerObject;
                if (coEO != null)
                {
                    // This cached change order is what OnExecute later acts on.
                    m_changeOrder = coEO.ChangeOrder;
                    commandState.Enabled = EnableActivity(m_changeOrder, "Re-Open", context.ActiveControl != null ? context.ActiveControl.Control : null);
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
