using System;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Command on the item files tab that switches one selected associated file to the implicit
    /// primary link while the item is being edited.
    /// </summary>
    public class PrimarySubcomponentFileCommand : ItemRevCommandBase
    {
        #region constructor
        public PrimarySubcomponentFileCommand()
            : base()
        {

        }
        #endregion

        #region OnExecute Override
        /// <summary>
        /// OnExecute request - main method called by ControlCommand base class, performed Add Primary Subcomponent File operation
        /// ref File Association that is right clicked on, create new File association and call setFileLinkType to remove the explicit link and set it to implicit
        /// </summary>
        /// <param name="context">ExplorerCommandContext</param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            // Any failure is reported at ERROR level and nothing is rethrown, so a failed toggle
            // never escapes into the framework command dispatcher.
            try
            {
                ItemAssocFilesControl filesControl = null;

                if (context.ActiveControl is ItemAssocFilesControl)
                {
                    filesControl = (ItemAssocFilesControl)context.ActiveControl;
                }
                else
                {
                    // Only the item files control can carry file associations for this command;
                    // any other focused control does nothing.
                    return;
                }

                FileAssociationExplorerObject fileAssociationRef = GetSingleFileAssociationFromSelectionSet(context);
                if (fileAssociationRef == null)
                {
                    // Null means the selection is not exactly one file association, so there is
                    // nothing to change.
                    return;
                }

                FileAssociation fileAssociation = fileAssociationRef.FileAssociation;

                /******************************************************************************/
                // A little hack here. We will need to create a new File Association based on this file association with the link type -
                // changed to IMPLICIT_PRIMARY_LINK
                // This file association can be passed to the SetFileLinkType method of the file associations control to update the
                // UI.
                /******************************************************************************/
                if (fileAssociation.FileLinkType != ItemFileLinkType.IMPLICIT_PRIMARY_LINK)
                {
                    // The existing association is never modified; a copy differing only in link
                    // type is handed to the files control, which updates its own list and UI.
                    FileAssociation newFileAssociation = new FileAssociation(
                        ConnectionManager.Instance.Connection,
                        fileAssociation.FileIterationID,
                        fileAssociation.FileName,
                        fileAssociation.FileVersion,
                        fileAssociation.Type,
                        fileAssociation.IsPinned,
                        ItemFileLinkType.IMPLICIT_PRIMARY_LINK,
                        fileAssociation.FileCloaked
                    );

                    filesControl.SetFileLinkType(newFileAssociation);
                }

            }
            catch (Exception ex)
            {
                ItemRestrictionUtility.HandleException(ex, (long)ItemRestrictionUtility.RestrictionLevel.ERROR);
            }
        }

        #endregion

        #region OnUpdate Override
        /// <summary>
        /// Determines when UI is visible/enabled for this command.  Called by framework
        /// Item files tab has to be focused, in edit mode
        /// </summary>
        /// <param name="context">ExplorerCommandContext</param>
        /// <param name="commandState">CommandState</param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Starts visible but disabled; each check below either hides the command or leaves it
            // disabled, and only the final edit-mode check enables it.
            commandState.Visible = true;
            commandState.Enabled = false;
            commandState.Checked = false;

            // Prevent this command from executing if current context does not allow edit.
            if (!EditAllowedFromCurrentContext(context))
            {
                commandState.Enabled = false;
                return;
            }

            ItemAssocFilesControl filesControl = null;

            if (context.ActiveControl is ItemAssocFilesControl)
            {
                filesControl = (ItemAssocFilesControl)context.ActiveControl;
            }
            else
            {
                return;
            }

            FileAssociationExplorerObject fileAssociationRef = GetSingleFileAssociationFromSelectionSet(context);
            if (fileAssociationRef == null)
            {
                //nothing selected hide command
                commandState.Visible = false;
                return;
            }

            // Link type and association type decide visibility; the Checked flag shows the current
            // state, so an implicit link is shown ticked.
            FileAssociation fileAssociation = fileAssociationRef.FileAssociation;

            //1. exclude explicit primary links
            if (fileAssociation.FileLinkType.Equals(ItemFileLinkType.EXPLICIT_PRIMARY_LINK))
            {
                //explicit primary hide command
                commandState.Visible = false;
                return;
            }

            //2. allow associated files only
            if (!fileAssociation.Type.Equals(FileAssociation.AssociationType.ASSOCIATED))
            {
                commandState.Visible = false;
                return;
            }

            //check the box if the state currently is IMPLICIT_PRIMARY_LINK
            if (fileAssociation.FileLinkType == ItemFileLinkType.IMPLICIT_PRIMARY_LINK)
            {
                commandState.Checked = true;
            }

            // When the server setting allows explicit primary links on subcomponents, this command
            // never enables: an already implicit link stays shown but disabled, any other link is
            // hidden.
            if (ItemAssignUpdateLinksCache.Instance.ItemAssignUpdateLinks == Autodesk.Connectivity.WebServices.ItemSubComponentLinkType.ALLOW_SUBCOMPONENT_EXPLICIT_PRIMARY_LINKS)
            {
                //menu enabled, but primary link already explicit, disable explicit to explicit
                if (fileAssociation.FileLinkType == ItemFileLinkType.IMPLICIT_PRIMARY_LINK)
                {
                    commandState.Enabled = false;
                    return;
                }
                else
                {
                    commandState.Visible = false;
                    return;
                }
            }

            // Enabling needs the enclosing general control; without it the command stays disabled
            // rather than hidden.
            GeneralControl generalControl = FindGeneralControlInParentControlHierarachy(filesControl);
            if (generalControl == null)
            {
                return;
            }

            // Both the item version must be editable and the files control must be in edit or new
            // mode.
            if (generalControl.IsEditableVersion && filesControl.Mode.IsEditOrNewMode())
            {
                commandState.Enabled = true;
            }
        }
        #endregion

    }
}
