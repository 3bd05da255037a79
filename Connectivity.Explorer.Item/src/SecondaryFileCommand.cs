/*
 * Three commands set the link type of a file associated with an item revision in the
 * associated-files control: secondary file, secondary attached file and standard component. Each
 * OnExecute takes the single selected association. If its link type differs from the command's, it
 * builds a new FileAssociation that copies every other field, swaps only the link type, and hands
 * it to the control through SetFileLinkType. An association that already has that type is left
 * unchanged. Each OnUpdate starts visible, disabled and unchecked; it checks the command when the
 * association already has its link type, enables it only for an editable version in edit or new
 * mode, and hides it for primary-file links and non-file associations. The secondary attached
 * command also follows the cached assign/update link setting.
 */
using System;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

using Connectivity.Services.Item;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// SecondaryFileCommand command.
    /// </summary>
    public class SecondaryFileCommand : ItemRevCommandBase
    {
        #region Constructor

        /// <summary>
        /// SecondaryFileCommand constructor.
        /// </summary>
        public SecondaryFileCommand()
        {
        }

        #endregion
        
        public override void OnExecute(Connectivity.Explorer.Framework.ExplorerCommandContext context)
        {
            try
            {
                ItemAssocFilesControl ifc;
                // The command works only from the associated-files control; from any other control
                // it returns without change.
                if (context.ActiveControl is ItemAssocFilesControl)
                {
                    ifc = (ItemAssocFilesControl)context.ActiveControl;
                }
                else
                    return;

                var fileAssoc = GetSingleFileAssociationFromSelectionSet(context);
                // With no single association selected, there is nothing to relink and the command
                // ends.
                if (fileAssoc == null)
                    return;

                var fileAssocImpl = fileAssoc.FileAssociation;
                // enable if not already enabled
                if (fileAssocImpl.FileLinkType != ItemFileLinkType.SecondaryFile)
                {
                    // The association is rebuilt instead of changed in place: file iteration,
                    // name, version, type, pin and cloak state are copied, and only the link type
                    // becomes SecondaryFile.
                    FileAssociation updatedAssoc = new FileAssociation(ConnectionManager.Instance.Connection, fileAssocImpl.FileIterationID,
                                        fileAssocImpl.FileName, fileAssocImpl.FileVersion, fileAssocImpl.Type,
                                        fileAssocImpl.IsPinned, ItemFileLinkType.SecondaryFile,
                                        fileAssocImpl.FileCloaked);
                    ifc.SetFileLinkType(updatedAssoc);
                }
            }
            catch (System.Exception exception)
            {
                // Failures go to the shared handler with code 2, the same code the other two
                // link-type commands use.
                ItemRestrictionUtility.HandleException(exception, 2);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // bad state until we know otherwise
            commandState.Visible = true;
            // The steps below only move the state toward visible, checked or enabled, until the
            // final primary/non-file rule, which can turn visible and enabled back off.
            commandState.Enabled = false;
            commandState.Checked = false;

            // When editing isn't allowed from this context, the command stays visible but
            // disabled.
            if (!EditAllowedFromCurrentContext(context))
            {
                commandState.Enabled = false;
                return;
            }

            ItemAssocFilesControl ifc;
            // In any control other than the associated-files control, the command stays visible
            // and disabled.
            if (context.ActiveControl is ItemAssocFilesControl)
            {
                ifc = (ItemAssocFilesControl)context.ActiveControl;
            }
            else
                return;

            // Editability is read from the GeneralControl found among the control's parents; if
            // none is found, the command stays disabled.
            GeneralControl genericCntrl = FindGeneralControlInParentControlHierarachy(ifc);
            if (genericCntrl == null)
                return;

            var fileAssoc = GetSingleFileAssociationFromSelectionSet(context);
            // Without a single association, the command is hidden, not just greyed.
            if (fileAssoc == null)
            {
                commandState.Visible = false;
                return;
            }

            var fileAssocImpl = fileAssoc.FileAssociation;
            //The command is checked if the command support this association type
            if (fileAssocImpl.FileLinkType == ItemFileLinkType.SecondaryFile)
            {
                // Checked follows the current link type and doesn't depend on editability, so in
                // read-only mode an association that is already secondary shows checked but
                // disabled.
                commandState.Checked = true;
            }

            if (genericCntrl.IsEditableVersion && ifc.Mode.IsEditOrNewMode())
            {
                // Both conditions are required: the version must be editable and the files control
                // must be in edit or new mode.
                commandState.Enabled = true;
            }

            if (fileAssocImpl.FileLinkType.Equals(ItemFileLinkType.PrimaryFile) ||
                !fileAssocImpl.Type.Equals(FileAssociation.AssociationType.File))
            {
                // This rule runs last and overrides the steps above: primary-file links and
                // associations that aren't plain files are hidden and disabled, even if they were
                // enabled earlier.
                commandState.Visible = commandState.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Sets the SecondaryAttachedFile link type. Unlike the other two commands, its OnUpdate
    /// applies the hide rule before checked and enabled, and it also consults
    /// ItemAssignUpdateLinksCache.
    /// </summary>
    public class SecondarySubcomponentFileCommand : ItemRevCommandBase
    {
        public SecondarySubcomponentFileCommand()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                ItemAssocFilesControl ifc;
                if (context.ActiveControl is ItemAssocFilesControl)
                {
                    ifc = (ItemAssocFilesControl)context.ActiveControl;
                }
                else
                    return;

                var fileAssoc = GetSingleFileAssociationFromSelectionSet(context);
                if (fileAssoc == null)
                    return;

                var fileAssocImpl = fileAssoc.FileAssociation;

                // enable if not already enabled
                if (fileAssocImpl.FileLinkType != ItemFileLinkType.SecondaryAttachedFile)
                {
                    // Every field is copied from the current association except the link type,
                    // which becomes SecondaryAttachedFile.
                    FileAssociation updatedAssoc = new FileAssociation(ConnectionManager.Instance.Connection, fileAssocImpl.FileIterationID,
                                        fileAssocImpl.FileName, fileAssocImpl.FileVersion, fileAssocImpl.Type,
                                        fileAssocImpl.IsPinned, ItemFileLinkType.SecondaryAttachedFile,
                                        fileAssocImpl.FileCloaked);
                    ifc.SetFileLinkType(updatedAssoc);
                }
            }
            catch (System.Exception exception)
            {
                ItemRestrictionUtility.HandleException(exception, 2);
            }
        }
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // bad state until we know otherwise
            commandState.Visible = true;
            // The chained assignment clears both enabled and checked together.
            commandState.Enabled = commandState.Checked = false;

            if (!EditAllowedFromCurrentContext(context))
            {
                commandState.Enabled = false;
                return;
            }

            ItemAssocFilesControl ifc;
            if (context.ActiveControl is ItemAssocFilesControl)
            {
                ifc = (ItemAssocFilesControl)context.ActiveControl;
            }
            else
                return;

            var fileAssoc = GetSingleFileAssociationFromSelectionSet(context);
            if (fileAssoc == null)
            {
                commandState.Visible = false;
                return;
            }

            var fileAssocImpl = fileAssoc.FileAssociation;

            if (fileAssocImpl.FileLinkType.Equals(ItemFileLinkType.PrimaryFile) ||
                !fileAssocImpl.Type.Equals(FileAssociation.AssociationType.File))
            {
                // Here the hide rule returns at once, so a primary or non-file association is
                // never marked checked.
                commandState.Visible = false;
                return;
            }

            //The command is checked if the command support this association type
            if (fileAssocImpl.FileLinkType == ItemFileLinkType.SecondaryAttachedFile)
            {
                commandState.Checked = true;
            }

            // When the cached assign/update link setting is StandardComponent, an association that
            // is already SecondaryAttachedFile stays visible and checked but disabled, and any
            // other association is hidden. The early return skips the editability check, so the
            // command can't be enabled in this case.
            if (ItemAssignUpdateLinksCache.Instance.ItemAssignUpdateLinks == Autodesk.Connectivity.WebServices.ItemSubComponentLinkType.StandardComponent) 
            {
                // Primary component can not be set through Assign/Update framework
                if (fileAssocImpl.FileLinkType == ItemFileLinkType.SecondaryAttachedFile)
                    commandState.Enabled = false;
                else
                    commandState.Visible = false;

                return;
            }

            // Editability is checked only when the cached setting isn't StandardComponent; a
            // missing GeneralControl leaves the command disabled.
            GeneralControl genericCntrl = FindGeneralControlInParentControlHierarachy(ifc);
            if (genericCntrl == null)
                return;

            if (genericCntrl.IsEditableVersion && ifc.Mode.IsEditOrNewMode())
            {
                // Enabled only for an editable version whose files control is in edit or new mode.
                commandState.Enabled = true;
            }
        }
    }

    /// <summary>
    /// Sets the StandardComponent link type; its OnUpdate follows the same order as
    /// SecondaryFileCommand, with the hide rule applied last.
    /// </summary>
    public class StandardComponentFileCommand : ItemRevCommandBase
    {
        #region Constructor

        /// <summary>
        /// StandardComponentFileCommand constructor.
        /// </summary>
        public StandardComponentFileCommand()
        {
        }

        #endregion

        public override void OnExecute(Connectivity.Explorer.Framework.ExplorerCommandContext context)
        {
            try
            {
                ItemAssocFilesControl ifc;
                if (context.ActiveControl is ItemAssocFilesControl)
                {
                    ifc = (ItemAssocFilesControl)context.ActiveControl;
                }
                else
                    return;

                var fileAssoc = GetSingleFileAssociationFromSelectionSet(context);
                if (fileAssoc == null)
                    return;

                var fileAssocImpl = fileAssoc.FileAssociation;

                // enable if not already enabled
                if (fileAssocImpl.FileLinkType != ItemFileLinkType.StandardComponent)
                {
                    // Every field is copied from the current association except the link type,
                    // which becomes StandardComponent.
                    FileAssociation updatedAssoc = new FileAssociation(ConnectionManager.Instance.Connection, fileAssocImpl.FileIterationID,
                                        fileAssocImpl.FileName, fileAssocImpl.FileVersion, fileAssocImpl.Type,
                                        fileAssocImpl.IsPinned, ItemFileLinkType.StandardComponent,
                                        fileAssocImpl.FileCloaked);
                    ifc.SetFileLinkType(updatedAssoc);
                }
            }
            catch (System.Exception exception)
            {
                // Uses the same handler code 2 as the other link-type commands.
                ItemRestrictionUtility.HandleException(exception, 2);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // bad state until we know otherwise
            commandState.Visible = true;
            commandState.Enabled = false;
            commandState.Checked = false;

            if (!EditAllowedFromCurrentContext(context))
            {
                commandState.Enabled = false;
                return;
            }

            ItemAssocFilesControl ifc;
            if (context.ActiveControl is ItemAssocFilesControl)
            {
                ifc = (ItemAssocFilesControl)context.ActiveControl;
            }
            else
                return;

            GeneralControl genericCntrl = FindGeneralControlInParentControlHierarachy(ifc);
            // Without a GeneralControl among the parents, editability can't be read, so the
            // command stays disabled.
            if (genericCntrl == null)
                return;

            var fileAssoc = GetSingleFileAssociationFromSelectionSet(context);
            if (fileAssoc == null)
            {
                // Without a single association, the command is hidden.
                commandState.Visible = false;
                return;
            }

            var fileAssocImpl = fileAssoc.FileAssociation;
            //The command is checked if the command support this association type
            if (fileAssocImpl.FileLinkType == ItemFileLinkType.StandardComponent)
            {
                // Checked shows that the association is already a standard component, whether or
                // not the command is enabled.
                commandState.Checked = true;
            }

            if (genericCntrl.IsEditableVersion && ifc.Mode.IsEditOrNewMode())
            {
                commandState.Enabled = true;
            }

            if (fileAssocImpl.FileLinkType.Equals(ItemFileLinkType.PrimaryFile) ||
                !fileAssocImpl.Type.Equals(FileAssociation.AssociationType.File))
            {
                // Primary-file and non-file associations are hidden and disabled here, overriding
                // any earlier enable.
                commandState.Visible = commandState.Enabled = false;
            }
        }
    }
}
