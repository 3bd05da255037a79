/*
 * Removes one file link from an item, working through the associated-files control that is active
 * in the item editor. OnUpdate shows the command but enables it only when that control is active,
 * sits inside a GeneralControl, has exactly one file association selected, and the general control
 * reports an editable version. The command is hidden outside edit mode. OnExecute repeats the
 * control and selection checks, asks a Yes/No question naming the linked file, and on Yes has the
 * control delete the association. Failures are shown in an error dialog.
 */
using System;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Controls;
using System.Windows.Forms;

namespace Connectivity.Explorer.Item
{
    public class DeleteFileAssociationCommand : ItemRevCommandBase
    {
        public DeleteFileAssociationCommand()
            : base()
        {
        }

        #region Commands

        #region File Management

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                ItemAssocFilesControl itemControl;

                if (context.ActiveControl is ItemAssocFilesControl)
                {
                    itemControl = (ItemAssocFilesControl)context.ActiveControl;
                }
                else
                {
                    // Invoked from any other control, the command quietly does nothing.
                    return;
                }

                FileAssociationExplorerObject fileAssoc = GetSingleFileAssociationFromSelectionSet(context);
                if (fileAssoc == null)
                {
                    // No single file association selected means there is nothing to unlink.
                    return;
                }

                // Confirm the delete with the user.
                string strTitle = Resource.IDS_CONFIRMDELETEITEM_DELETECONFIRMTITLE;
                // The shared delete-title resource is a format string; the file-link wording fills
                // its placeholder.
                strTitle = string.Format(strTitle, Resource.IDS_CONFIRMDELETEITEM_DELETECONFIRMTITLEITEMFILELINK);
                string strMessage = Resource.IDS_CONFIRMDELETEITEM_DELETECONFIRMCONTENTITEMFILELINK;
                // The prompt names the file through the selected version's file, so the user sees
                // which link will be removed.
                strMessage = string.Format(strMessage, fileAssoc.FileVersion.File.Name);

                DialogResult result = Library.ShowMessage(strMessage, strTitle, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo);

                // If they are OK, delete the attachment from the item.
                if (result == DialogResult.Yes)
                {
                    // The deletion is handed to the control that holds the association list,
                    // passing the underlying FileAssociation rather than the explorer wrapper.
                    itemControl.DeleteFileAssociation(fileAssoc.FileAssociation);                    
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            // Starting disabled means every early return below leaves the command unavailable.
            commandState.Enabled = false;

            ItemAssocFilesControl itemControl;

            if (context.ActiveControl is ItemAssocFilesControl)
            {
                itemControl = (ItemAssocFilesControl)context.ActiveControl;
            }
            else
            {
                return;
            }

            // Editability comes from the enclosing GeneralControl; without one the command stays
            // disabled.
            GeneralControl generalControl = FindGeneralControlInParentControlHierarachy(itemControl);
            if (generalControl == null)
            {
                return;
            }

            // if we are not in edit mode hide this command.
            if (!itemControl.Mode.Equals(ComponentMode.EDIT_MODE))
            {
                // Hiding does not return early, so Enabled can still become true while the command
                // is invisible.
                commandState.Visible = false;
            }

            FileAssociationExplorerObject fileAssoc = GetSingleFileAssociationFromSelectionSet(context);
            if (fileAssoc == null)
            {
                return;
            }

            FileAssociation fileAssociation = fileAssoc.FileAssociation;

            // Enabling depends only on the general control's editable-version flag once a single
            // association is selected.
            if (generalControl.IsEditableVersion)
            {
                commandState.Enabled = true;
            }
        }

        #endregion File Management

        #endregion Commands
    }
}
