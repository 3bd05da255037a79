/*
 * Attaches files already linked to a change order to the comment selected on that change order's
 * comments tab. OnExecute finds the change order and its tab control from whichever control is
 * active, a detail form or an explorer panel, loads the change order's attached file versions and
 * offers them in an AttachedFilesDialog with adding and markup turned off. When the dialog closes
 * with OK, the chosen file ids are stored on the message and the comments control is cleared,
 * repopulated and given back its selected message. OnUpdate looks only at the kind of active
 * control, not at whether a comment is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Autodesk.DataManagement.Client.Framework.Forms;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;

using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Autodesk.Connectivity.WebServices;

using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using System.Windows.Forms;
using Connectivity.Explorer.ChangeOrderObjects.Forum;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Lets the user attach change-order files to the selected comment.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    public class CommentAttachmentCommand : ExplorerCommand
    {
        public CommentAttachmentCommand()
        { }

        /// <summary>
        /// Takes the change order and tab control from either the detail form or the preview panel;
        /// any other active control leaves both null and the command returns.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            COPreviewTabControl detailControl = null;
            ChangeOrder changeOrder = null;
            // In a detail form the change order and the tab control both come from the form
            // itself; its TabControl is used as the COPreviewTabControl that holds the comments.
            if (context.ActiveControl is CODetailForm.CODetailFormControlObject)
            {
                CODetailForm.CODetailFormControlObject controlObject = context.ActiveControl as CODetailForm.CODetailFormControlObject;
                if (controlObject == null)
                {
                    return;
                }
                CODetailForm control = controlObject.Control as CODetailForm;
                if (control == null)
                {
                    return;
                }
                changeOrder = control.ChangeOrder;
                detailControl = control.TabControl;
            }
            else if (context.ActiveControl is Connectivity.Explorer.Framework.ExplorerPanel)
            {
                // In an explorer panel the hosted control is both the tab control and the source
                // of the change order.
                Connectivity.Explorer.Framework.ExplorerPanel explorerPanel = context.ActiveControl as Connectivity.Explorer.Framework.ExplorerPanel;
                COPreviewTabControl control = explorerPanel.ExplorerControl as COPreviewTabControl;
                changeOrder = control.ChangeOrder;
                detailControl = control;
            }

            // Needs a selected message; the attachment goes to the first object of the message
            // board selection.
            if (changeOrder == null || detailControl == null || detailControl.CommentsControl.MessageBoardControl.SelectionMessage == null)
            {
                return;
            }
            // This message object is the one whose attachment list is replaced after the dialog
            // closes with OK.
            MessageExplorerObject messageObj = detailControl.CommentsControl.MessageBoardControl.SelectionSet.Objects[0] as MessageExplorerObject;


            AttachedFilesDialog filesDialog = new AttachedFilesDialog(messageObj.Message, messageObj.Message.Title);

            // Only files attached to the change order are offered, as auxiliary files; adding new
            // files and markup are turned off.
            List<long> fileVersionIds = changeOrder.AttachedFileVersionIds;
            if (fileVersionIds != null && fileVersionIds.Count > 0)
            {
                // All attached versions are fetched in one call by id array; a null or empty id
                // list skips the fetch, and the dialog then has no auxiliary files to offer.
                List<Connectivity.Services.Document.FileVersion> drawingFiles = Connectivity.Services.Document.DocServices.Instance.GetFileVersionsByIDs( Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, fileVersionIds.ToArray() );
                if (drawingFiles != null && drawingFiles.Count > 0)
                {
                    Dictionary<long, FileVersion> dic = new Dictionary<long, FileVersion>();
                    foreach (Connectivity.Services.Document.FileVersion fileVersion in drawingFiles)
                    {
                        dic[fileVersion.Id] = fileVersion;
                    }
                   
                    filesDialog.SetAuxFiles(drawingFiles);
                }
            }

            // Titles and switches are set before Populate, and the message board is handed to the
            // dialog afterwards, all before it is shown.
            filesDialog.SetAuxFilesTitle(Resource.IDS_ATTACH_FROM_CO_TITLE);
            filesDialog.SetAuxFilesBtnText(Resource.IDS_CO_AUX_TITLE);
            filesDialog.EnableAddFiles(false);
            filesDialog.EnableMarkup(false);
            filesDialog.Populate();
            filesDialog.MsgBoard = detailControl.CommentsControl.MessageBoardControl.MsgBoard;

            // After OK the comments are reloaded, which clears the selection, so the previously
            // selected message is saved first and selected again afterwards.
            if (filesDialog.ShowDialog() == DialogResult.OK)
            {
                // The dialog's FileIds replace the message's attachment ids as a whole instead of
                // being added to the existing ones.
                messageObj.Message.AttachFileIds = filesDialog.FileIds;
                // Read before Clear, because clearing and repopulating the comments discards the
                // current selection.
                Connectivity.Services.ChangeOrder.Message newTempMessage = detailControl.CommentsControl.MessageBoardControl.SelectionMessage;
               
                detailControl.CommentsControl.Clear();
                detailControl.CommentsControl.Populate();
                detailControl.CommentsControl.MessageBoardControl.SelectionMessage = newTempMessage;
            }
           
            
        }

        /// <summary>
        /// Always visible; enabled when the active control is a detail form or a change-order
        /// preview panel.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            // Visible in every case; enablement depends only on the active control, so Execute can
            // still return silently when no comment is selected.
            commandState.Visible = true;
            commandState.Enabled = false;
           


            if (context.ActiveControl is CODetailForm.CODetailFormControlObject)
            {

                CODetailForm.CODetailFormControlObject controlObject = context.ActiveControl as CODetailForm.CODetailFormControlObject;


                // A detail form must really hold a CODetailForm, and an explorer panel must host a
                // COPreviewTabControl; any other active control leaves the command disabled.
                CODetailForm control = controlObject.Control as CODetailForm;
                if (control == null)
                {
                    return;
                }
                commandState.Enabled = true;
                return;

            }
            else if (context.ActiveControl is Connectivity.Explorer.Framework.ExplorerPanel)
            {
                Connectivity.Explorer.Framework.ExplorerPanel explorerPanel = context.ActiveControl as Connectivity.Explorer.Framework.ExplorerPanel;
                COPreviewTabControl control = explorerPanel.ExplorerControl as COPreviewTabControl;
                if (control == null)
                {
                    return;
                }
               
                commandState.Enabled = true;
                return;


            }
        }
        
    }
}
