/*
 * Adds a review comment to a change order through a CommentActionDialog, recording it as a
 * "Review" activity. OnExecute takes the change order from an open CODetailForm, from an explorer
 * panel's selection, or else from m_changeOrder as OnUpdate last stored it. It looks up the
 * activity id, begins the activity and shows the dialog. On OK it completes the activity with the
 * new message and an optional e-mail; on Cancel it cancels the activity. If an exception follows a
 * begun activity, the catch block cancels it through CancelBegunActivity. OnUpdate lets
 * EnableActivity decide the enable state for a single selected change order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Services.ChangeOrder;
using Connectivity.Request.Foundation.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Message = Connectivity.Services.ChangeOrder.Message;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class AddCommentCommand : COActivityCommandBase
    {
        /// <summary>
        /// Shared between OnUpdate and OnExecute. OnUpdate stores the single selected change order
        /// here, and OnExecute's last branch works on that stored value when the active control is
        /// neither a detail form nor an explorer panel. OnExecute replaces it with the change order
        /// returned by each activity call.
        /// </summary>
        ChangeOrder m_changeOrder;
        ChangeOrderMgr m_CODataMgr;
        /// <summary>
        /// Id of the "Review" activity; -1 means none was found and makes OnExecute stop. It is a
        /// field so the catch block can hand it to CancelBegunActivity.
        /// </summary>
        long actId = -1;

        public AddCommentCommand()
            : base()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            base.OnExecute(context);
            // True from a successful BeginChangeOrderActivity until CompleteChangeOrderActivity
            // returns; tells the catch block whether an activity still has to be cancelled.
            bool activityBegun = false;
            try
            {
                m_CODataMgr = this.GetCODataMgr();
                // A missing data manager is turned into an exception so the shared catch block
                // reports it.
                if (m_CODataMgr == null)
                {
                    throw new Exception();
                }

                // Detail form and explorer panel share this path. A form, when present, becomes
                // the dialog owner and receives the updated change order afterwards.
                if (context.ActiveControl is CODetailForm.CODetailFormControlObject
                    || context.ActiveControl is ExplorerPanel)
                {
                    CODetailForm form = null;
                    if (context.ActiveControl is CODetailForm.CODetailFormControlObject)
                    {
                        CODetailForm.CODetailFormControlObject controlObj = context.ActiveControl as CODetailForm.CODetailFormControlObject;
                        if (controlObj == null)
                            return;

                        form = controlObj.Control as CODetailForm;
                        if (form == null)
                            return;

                        // A Cancel in an earlier run sets ActivityCancelled on the form; both
                        // flags are cleared here before a new activity starts.
                        if (form.ActivityCancelled)
                        {
                            form.ActivityCancelled = false;
                            form.ActivityInProcess = false;
                        }

                        m_changeOrder = form.ChangeOrder;
                    }
                    else
                    {
                        // get a selection set
                        ExplorerSelectionSet _objSet = context.CurrentSelectionSet;
                        // From a panel, exactly one selected object is required.
                        if (_objSet == null || _objSet.Objects.Count != 1)
                        {
                            return;
                        }
                        if (_objSet.Objects[0] is ChangeOrderExplorerObject)
                        {
                            m_changeOrder = ((ChangeOrderExplorerObject)_objSet.Objects[0]).ChangeOrder;
                        }
                        else
                        {
                            m_changeOrder = null;
                        }

                    }
                    // Looked up for "Review" on this change order; -1 returns before any activity
                    // is begun on the server.
                    actId = ActivityId(m_changeOrder, "Review");
                    if (actId == -1)
                    {
                        return;
                    }
                    // StateId and StateEnteredDate are passed along with the ids; the same values
                    // go to CompleteChangeOrderActivity later.
                    ChangeOrderMgr.Instance.BeginChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate);
                    activityBegun = true;

                    // Dialog title is the change order number, a space, then the localized
                    // add-comments text.
                    string myFormName = m_changeOrder.Number + " " + Resource.IDS_ADDCOMMENTSDIALOG_ADD;

                    CommentActionDialog addCommentForm = new CommentActionDialog(string.Empty, myFormName, string.Empty);
                    // On the panel path form is still null, so the dialog has no owner.
                    addCommentForm.Owner = form; // set the dialog as modal from the CODetailForm.
                    addCommentForm.Mode = CommentActionControl.OpenMode.ADD_MODE;
                    addCommentForm.SetChangeOrderInformation(m_changeOrder, string.Empty, true);
                    addCommentForm.FileVerList = m_changeOrder.AttachedFileVerList(ConnectionManager.Instance.Connection);
                    addCommentForm.ShowDialog();


                    if (addCommentForm.DialogResult == DialogResult.OK)
                    {
                        // The message is stamped with the current user and the change order's
                        // displayed state before it is stored.
                        addCommentForm.Message.CreateUserID = UserID;
                        addCommentForm.Message.CreateUser = UserName;
                        addCommentForm.Message.State = m_changeOrder.StateDisplayName;

                        List<Message> messages = new List<Message>();
                        messages.Add(addCommentForm.Message);
                        // The message goes both into the change order's local message board and
                        // into the list sent with the activity completion.
                        m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).CreateMessage(addCommentForm.Message);

                        List<MessageEmail> messageEmails = new List<MessageEmail>();
                        // The e-mail is optional; when the dialog produced none, an empty list is
                        // sent.
                        if (addCommentForm.MessageEmail != null)
                        {
                            messageEmails.Add(addCommentForm.MessageEmail);
                        }

                        // The activity id is looked up again just before completing; -1 here
                        // returns without completing.
                        actId = ActivityId(m_changeOrder, "Review");
                        if (actId == -1)
                        {
                            return;
                        }

                        // Completion returns the updated change order, which replaces
                        // m_changeOrder. Clearing activityBegun straight after keeps the catch
                        // block from cancelling a finished activity.
                        m_changeOrder = m_CODataMgr.CompleteChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate, messages, messageEmails);
                        activityBegun = false;

                        // Review status is recomputed only while the completed change order is in
                        // the Submitted state.
                        if (m_changeOrder.StateName == "Submitted")
                        {
                            ChangeOrderObjectType coType = (ChangeOrderObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];
                            coType.UpdateReviewStatus(m_changeOrder);
                        }

                        
                        // Only on the detail form path: the form is refreshed with the completed
                        // change order.
                        if (form != null)
                        {
                            form.SetChangeOrder(m_changeOrder);
                        }

                        // Every OK outcome on this path ends by pushing the change order to the
                        // explorer's change list.
                        context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_changeOrder), true);
                    }
                    else if (addCommentForm.DialogResult == DialogResult.Cancel)
                    {
                        actId = ActivityId(m_changeOrder, "Review");
                        if (actId == -1)
                        {
                            return;
                        }
                        if (form != null)
                        {
                            // Marks the form so the next run of this command resets its activity
                            // flags before beginning again.
                            form.ActivityCancelled = true;
                        }

                        // Cancelling returns the change order, which replaces m_changeOrder. If
                        // this call throws, activityBegun is still true, so the catch block also
                        // calls CancelBegunActivity.
                        m_changeOrder = ChangeOrderMgr.Instance.CancelChangeOrderActivity(m_changeOrder.Id, actId);

                    }

                }
                else if (context.ActiveControl is CODetailForm.CODetailFormControlObject)
                {

                    CODetailForm.CODetailFormControlObject controlObj = context.ActiveControl as CODetailForm.CODetailFormControlObject;
                    if (controlObj == null)
                        return;

                    CODetailForm form = controlObj.Control as CODetailForm;
                    if (form == null)
                        return;

                    m_changeOrder = form.ChangeOrder;



                    m_changeOrder = m_CODataMgr.EditChangeOrder(m_changeOrder.Id);

                    CommentActionDialog addCommentForm = new CommentActionDialog();
                    addCommentForm.Owner = form;
                    addCommentForm.Mode = CommentActionControl.OpenMode.ADD_MODE;
                    addCommentForm.SetChangeOrderInformation(m_changeOrder, string.Empty, true);
                    addCommentForm.FileVerList = m_changeOrder.AttachedFileVerList(ConnectionManager.Instance.Connection);
                    addCommentForm.ShowDialog();

                    if (addCommentForm.DialogResult == DialogResult.OK)
                    {
                        addCommentForm.Message.CreateUserID = this.UserID;
                        addCommentForm.Message.CreateUser = this.UserName;
                        addCommentForm.Message.State = m_changeOrder.StateDisplayName;

                        m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).CreateMessage(addCommentForm.Message);

                        List<MessageEmail> messageEmails = new List<MessageEmail>();
                        if (addCommentForm.MessageEmail != null)
                        {
                            messageEmails.Add(addCommentForm.MessageEmail);
                        }

                        m_changeOrder = m_CODataMgr.UpdateChangeOrder(m_changeOrder.Id,
                                                                            m_changeOrder.Number,
                                                                            m_changeOrder.Title,
                                                                            m_changeOrder.Description,
                                                                            m_changeOrder.ApprovalDeadline,
                                                                            new List<long>(),   // Reviewers added
                                                                            new List<long>(),   // Reviewers deleted
                                                                            new List<long>(),   // Reviewers rejected
                                                                            new List<long>(),   // Reviewers updated
                                                                            new List<long>(),	// File added
                                                                            new List<long>(),   // File removed
                                                                            new List<PropertyItem>(),	// Extended Properties
                                                                            new List<long>(),   // Watched Item Added
                                                                            new List<AssociationPropertyItem>(),
                                                                            new List<long>(),   // Watched Item Removed
                                                                            m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).NewAddServerState,
                                                                            messageEmails,
                                                                            -1,
                                                                            null,
                                                                            null);

                        if (form != null)
                        {
                            form.SetChangeOrder(m_changeOrder);
                        }

                        context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_changeOrder), true);

                    }
                    else if (addCommentForm.DialogResult == DialogResult.Cancel)
                    {
                        ChangeOrder changeOrder = m_CODataMgr.UndoEditChangeOrder(m_changeOrder.Id);
                    }

                }

                else if (m_changeOrder != null)
                {

                    // Reached when the active control is neither a detail form nor an explorer
                    // panel. It uses m_changeOrder as OnUpdate left it, with the same begin,
                    // dialog and complete-or-cancel steps as above. It has no owner form, no form
                    // refresh and no review status update.
                    actId = ActivityId(m_changeOrder, "Review");
                    if (actId == -1)
                    {
                        return;
                    }
                    ChangeOrderMgr.Instance.BeginChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate);
                    activityBegun = true;

                    string myFormName = m_changeOrder.Number + " " + Resource.IDS_ADDCOMMENTSDIALOG_ADD;

                    CommentActionDialog addCommentForm = new CommentActionDialog(string.Empty, myFormName, string.Empty);
                    addCommentForm.Owner = null;
                    addCommentForm.Mode = CommentActionControl.OpenMode.ADD_MODE;
                    addCommentForm.SetChangeOrderInformation(m_changeOrder, string.Empty, true);
                    addCommentForm.FileVerList = m_changeOrder.AttachedFileVerList(ConnectionManager.Instance.Connection);
                    addCommentForm.ShowDialog();


                    if (addCommentForm.DialogResult == DialogResult.OK)
                    {
                        addCommentForm.Message.CreateUserID = UserID;
                        addCommentForm.Message.CreateUser = UserName;
                        addCommentForm.Message.State = m_changeOrder.StateDisplayName;

                        List<Message> messages = new List<Message>();
                        messages.Add(addCommentForm.Message);
                        m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).CreateMessage(addCommentForm.Message);

                        List<MessageEmail> messageEmails = new List<MessageEmail>();
                        if (addCommentForm.MessageEmail != null)
                        {
                            messageEmails.Add(addCommentForm.MessageEmail);
                        }

                        actId = ActivityId(m_changeOrder, "Review");
                        if (actId == -1)
                        {
                            return;
                        }
                        // As on the panel path, the result replaces m_changeOrder and the flag is
                        // cleared before the change list is updated.
                        m_changeOrder = m_CODataMgr.CompleteChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId, m_changeOrder.StateEnteredDate, messages, messageEmails);
                        activityBegun = false;
                        context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_changeOrder), true);
                    }
                    else if (addCommentForm.DialogResult == DialogResult.Cancel)
                    {
                        actId = ActivityId(m_changeOrder, "Review");
                        if (actId == -1)
                        {
                            return;
                        }
                        m_changeOrder = ChangeOrderMgr.Instance.CancelChangeOrderActivity(m_changeOrder.Id, actId);
                    }
                }

            }
            catch (Exception ex)
            {
                // Only an activity that was begun and not yet completed is cancelled before the
                // exception is passed to CORestrictionUtility.HandleException.
                if (activityBegun)
                {
                    CancelBegunActivity(m_changeOrder, actId);
                }
                CORestrictionUtility.HandleException(ex, 1);
            }
        }

        /// <summary>
        /// Visible at all times and disabled until a single change order is found. The selected
        /// change order is kept in m_changeOrder for OnExecute. EnableActivity decides from it, the
        /// "Review" activity and the active control's Control, which is null when there is no
        /// active control. Exceptions are shown and leave Enabled false.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            try
            {
                commandState.Visible = true;
                commandState.Enabled = false; // Initial state

                ExplorerSelectionSet _objSet = context.CurrentSelectionSet;
                if (_objSet == null)
                {
                    return;
                }

                // Anything other than a single change order leaves the command disabled.
                if (_objSet.GetSingleSelection() is ChangeOrderExplorerObject)
                {
                    m_changeOrder = ((ChangeOrderExplorerObject)_objSet.GetSingleSelection()).ChangeOrder;
                    commandState.Enabled = EnableActivity(m_changeOrder, "Review", context.ActiveControl?.Control);
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

    }
}
