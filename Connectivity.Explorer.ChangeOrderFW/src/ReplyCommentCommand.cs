/*
 * Adds a reply to a comment selected on the Comments tab of an open change order detail form.
 * OnUpdate enables the command only when the Comments tab is visible and a comment is selected.
 * The tab must also be in add-comment, new or edit mode, and the change order state must be
 * neither Cancelled nor Closed. On OK, OnExecute records the reply and any alert email on the
 * change order's message board, marks the board dirty and repopulates the comments view. The
 * command itself makes no save call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.ChangeOrderObjects.Forum;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.ChangeOrderObjects;
using Message = Connectivity.Services.ChangeOrder.Message;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Implements the <see cref="Connectivity.Explorer.Framework.ExplorerCommand"/> for replying to a change order comment.
    /// </summary>
    /// 
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]     
    public class ReplyCommentCommand : COActivityCommandBase
    {
        // Vars
        ChangeOrder m_changeOrder = null;

        /// <summary>
        /// Fetched at each execution. It is only checked for null here, which stops the command
        /// before any dialog opens.
        /// </summary>
        private ChangeOrderMgr m_CODataMgr = null;

        #region Commands
        /// <summary>
        /// Implements Command Execution by this instance of the <see cref="Connectivity.Explorer.Framework.ExplorerCommand"/>
        /// </summary>
        /// <param name="context">An <see cref="Connectivity.Explorer.Framework.ExplorerCommandContext"/>
        /// providing the execution context in which the command the executed.</param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                // get the data file manager
                m_CODataMgr = GetCODataMgr();

                // A missing manager becomes an empty exception handled by CORestrictionUtility.
                if (m_CODataMgr == null)
                    throw new Exception();

                // The active control must be the detail form's control object wrapping a
                // CODetailForm; from any other view the command returns silently.
                CODetailForm.CODetailFormControlObject detailFormControl = context.ActiveControl as CODetailForm.CODetailFormControlObject;
                if (detailFormControl == null)
                    return;

                CODetailForm aForm = detailFormControl.Control as CODetailForm;
                if (aForm == null)
                    return;

                COPreviewTabControl activeTabControl = aForm.TabControl;

 
                // The change order is taken from the form rather than the selection, so the reply
                // goes to the change order the detail form shows.
                m_changeOrder = aForm.ChangeOrder;

                //Get the selected comment to reply to
                MessageExplorerObject messageEO = null;
                // When several comments are selected, only the first is replied to; with none
                // selected the command stops.
                if (activeTabControl.CommentsControl.MessageBoardControl.SelectionSet.Objects.Count > 0)
                {
                    messageEO = activeTabControl.CommentsControl.MessageBoardControl.SelectionSet.Objects[0] as MessageExplorerObject;
                }
                else
                    return;

                // A negative MessageID makes the command show the not-saved error and stop instead
                // of opening the reply dialog.
                if (messageEO.Message.MessageID < 0)
                {
                    Library.ShowError(Resource.IDS_COMMENT_NOT_SAVED_MESSAGE, Resource.IDS_COMMENT_NOT_SAVED_TITLE);
                    return;
                }

                
                // The dialog is built from the original comment, and its attachment title reuses
                // that comment's title.
                CommentActionDialog dialog = new CommentActionDialog(messageEO.Message);
                
                dialog.Owner = aForm;
                // set the title - use the title of the comment being replied to
                dialog.AttachFileTitle = messageEO.Message.Title;
                
                dialog.Mode = CommentActionControl.OpenMode.REPLY_ANYTIME_MODE;

                // Reply mode is used with an empty state name and the true flag. The activity
                // commands pass a workflow state name and false instead.
                dialog.SetChangeOrderInformation(m_changeOrder, string.Empty, true);     

                // The change order's attached file versions are offered to the dialog.
                dialog.FileVerList = m_changeOrder.AttachedFileVerList(ConnectionManager.Instance.Connection);
                dialog.ShowDialog();

                //Add comment
                if (dialog.DialogResult == DialogResult.OK)
                {
                    // The reply is stamped with the current user and the state display name,
                    // whereas the activity commands use the internal state name.
                    dialog.Message.CreateUserID = UserID;
                    dialog.Message.CreateUser = UserName;
                    dialog.Message.State = m_changeOrder.StateDisplayName;

                    List<Message> messages = new List<Message>();
                    messages.Add(dialog.Message);

                   

                    // ReplyMessage links the reply to the original comment on the board. MsgBoard
                    // is called with the current connection for each board operation.
                    m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).ReplyMessage(messageEO.Message, dialog.Message);
                    m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).IsDirty = true;

                    // An alert email is added to the board only when the user filled one in.
                    if (dialog.MessageEmail != null)
                    {
                        m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).AddMessageEmail(dialog.MessageEmail);
                    }

                    // Repopulating makes the new reply appear in the tab.
                    activeTabControl.CommentsControl.Populate();
                }
            }
            catch (Exception ex)
            {
                CORestrictionUtility.HandleException(ex, 1);
            }
        }
        #endregion Commands
        #region Menu Update
        /// <summary>
        /// Updates the command state.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="commandState">Command state of command, check <see cref="Connectivity.Explorer.Framework.ExplorerContextActionModelPair.CommandState"/> for more details</param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                commandState.Visible = true;
                commandState.Enabled = false;

                CODetailForm.CODetailFormControlObject detailFormControl = context.ActiveControl as CODetailForm.CODetailFormControlObject;
                if (detailFormControl == null)
                    return;

                CODetailForm aForm = detailFormControl.Control as CODetailForm;
                if (aForm == null)
                    return;

                // Enablement needs the Comments tab to be the visible one. m_changeOrder is set
                // here, but OnExecute reads the change order from the form again.
                if (aForm.TabControl.VisibleControl is COCommentsControl)
                {
                    m_changeOrder = aForm.ChangeOrder;
                    if (m_changeOrder == null)
                        return;

                    COCommentsControl aControl = aForm.TabControl.VisibleControl as COCommentsControl;
                    if (aControl.MessageBoardControl.SelectionSet.Objects.Count > 0)
                    {
                        // With a comment selected, the tab mode must be add-comment, new or edit,
                        // and the internal state name must not be Cancelled or Closed.
                        if (aControl.Mode == ComponentMode.ADD_COMMENT_MODE || aControl.Mode == ComponentMode.NEW_MODE || aControl.Mode == ComponentMode.EDIT_MODE)
                        {
                            if (m_changeOrder.StateName != "Cancelled" && m_changeOrder.StateName != "Closed")
                            {
                                commandState.Enabled = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }
        #endregion Menu Update
    }
}
