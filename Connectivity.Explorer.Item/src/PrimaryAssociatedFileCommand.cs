/*
 * Marks the selected file association on an item form's associated-files tab as the primary link,
 * which is represented by the ePresentation link type. Before changing it, OnExecute asks the
 * server which item revisions already use the same file version as their primary link. It lists
 * the other items in a restrictions dialog, and the user must choose Yes to override. OnUpdate
 * shows the command as checked when the selected association is already primary. It enables the
 * command only for attachment associations in an editable version that is in edit or new mode.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Autodesk.Connectivity.WebServices;
using Connectivity.Services.Item;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Item
{
    public class PrimaryAssociatedFileCommand : ItemRevCommandBase
    {

        //required by smart tag to be able to create command object
        public PrimaryAssociatedFileCommand()
        {
        }

        /// <summary>
        /// execute override function. Sets the selected file association as the primary link
        /// </summary>
        /// <param name="context"></param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                ItemAssocFilesControl tabControl;
                // The command runs only from the associated-files control; from any other control
                // it returns without doing anything.
                if (context.ActiveControl is ItemAssocFilesControl)
                {
                    //Context Menu
                    tabControl = (ItemAssocFilesControl)context.ActiveControl;
                }
                else
                {
                    return;
                }

                EditCreateForm detailForm = null;
                // detailForm stays null if the control is not hosted in an EditCreateForm; then
                // every conflicting item is listed below.
                if (tabControl.ParentForm is EditCreateForm)
                {
                    detailForm = (EditCreateForm)tabControl.ParentForm;
                }

                FileAssociationExplorerObject obj = GetSingleFileAssociationFromSelectionSet(context);

                if (obj == null)
                {
                    return;
                }

                FileAssociation association = obj.FileAssociation;
                // An association that is already primary is left as it is.
                if (association.FileLinkType != ItemFileLinkType.ePresentation)
                {
                    var file = Connectivity.Services.Document.DocServices.Instance.GetFileByVersionId(ConnectionManager.Instance.Connection, association.FileIterationID);
                    // Finds item revisions that use this file version as their primary link.
                    var itemRevs = Connectivity.Services.Item.ItemServices.Instance.GetItemRevisionsByFileIdAndLinkTypeOption(ConnectionManager.Instance.Connection, file.FileVersion.VersionId, ItemFileLnkTypOpt.Primary);

                    if (itemRevs.Count > 0)
                    {
                        ArrayList exceptionRestrictionsList = new ArrayList();
                        foreach (var itemRev in itemRevs)
                        {
                            var dm = detailForm != null ? detailForm.ExplorerDataModel as ItemDataMgr : null;
                            //Does not include item revision if it is the same as the one being edited/created 
                            if (detailForm == null || itemRev.ItemNumber != dm.GetTargetItemRevision(true).ItemNumber)
                            {
                                exceptionRestrictionsList.Add(new RestrictionsDialog.RestrictionReasonPair(string.Format(Resource.IDS_PR_ITEM, itemRev.ItemNumber),
                                                                                                           string.Format(Resource.IDS_MultiPrimaryLink_Restrict_Reason, file.Name)));
                            }
                        }
                        //Display restriction message
                        if (exceptionRestrictionsList.Count > 0)
                        {
                            using (RestrictionsDialog restrictionDialog = new RestrictionsDialog(exceptionRestrictionsList))
                            {
                                restrictionDialog.SetMessagesExplicitWithOverride(
                                    Resource.IDS_SetPrimaryLink_Restrict_Title,
                                    Resource.IDS_SetPrimaryLink_Restrict_Info,
                                    string.Empty,
                                    Resource.IDS_SetPrimaryLink_Restrict_ListText,
                                    Resource.IDS_SetPrimaryLink_Restrict_Override_Text,
                                    Resource.IDS_SetPrimaryLink_Restrict_Override_Question);
                                restrictionDialog.Type = RestrictionsDialog.DialogType.eRestiction;
                                restrictionDialog.HasOverride = true;
                                // Anything other than Yes cancels, and the association stays
                                // unchanged.
                                if (restrictionDialog.ShowDialog() != DialogResult.Yes)
                                {
                                    return;
                                }
                            }
                        }
                    }


                    // Copies every field of the selected association and changes only the link
                    // type to ePresentation. SetFileLinkType then applies it to the tab.
                    FileAssociation newFileAssociation = new FileAssociation(ConnectionManager.Instance.Connection, association.FileIterationID, association.FileName, association.FileVersion, association.Type, association.IsPinned, ItemFileLinkType.ePresentation, association.FileCloaked);
                    //Set this file association as primary
                    tabControl.SetFileLinkType(newFileAssociation);
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through HandleException.
                ItemRestrictionUtility.HandleException(ex, 2L);
            }
        }

        /// <summary>
        /// Update override method
        /// </summary>
        /// <param name="context"></param>
        /// <param name="commandState"></param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Defaults are visible, disabled and unchecked; the checks below only enable the
            // command, mark it checked, or hide it.
            commandState.Visible = true;
            commandState.Enabled = false; 
            commandState.Checked = false;
            if (EditAllowedFromCurrentContext(context) == false)
            {
                commandState.Enabled = false;
                return;
            }

            ItemAssocFilesControl tabControl;
            if (context.ActiveControl is ItemAssocFilesControl)
            {
                //The tab control is the active control when the control does not have focus (example, when on context menu for LVL-2)
                tabControl = (ItemAssocFilesControl)context.ActiveControl;
            }
            else
            {
                return;
            }

            // Without a GeneralControl above the tab, the command stays visible but disabled.
            GeneralControl generalControl = FindGeneralControlInParentControlHierarachy(tabControl);
            if (generalControl == null)
                return;

            FileAssociationExplorerObject obj = GetSingleFileAssociationFromSelectionSet(context);
            if (obj == null)
            {
                // Control might not have items (e.g. no file associations), so return to avoid nullpointer exceptions below
                commandState.Visible = false;
                return;
            }

            FileAssociation association = obj.FileAssociation;
            // The checked state shows whether the selected association is already the primary
            // link.
            if (association.FileLinkType == ItemFileLinkType.ePresentation)
                commandState.Checked = true;

            // Enabled only when the version is editable and the tab is in edit or new mode.
            if (generalControl.IsEditableVersion &&
                tabControl.Mode.IsEditOrNewMode())
            {
                commandState.Enabled = true;
            }

            // Hyperlinks and non-attachment associations hide the command entirely, even if the
            // checks above enabled it.
            if (association.FileLinkType.Equals(ItemFileLinkType.eHyperLink) ||
                !association.Type.Equals(FileAssociation.AssociationType.Attachment))
            {
                commandState.Visible = false;
                commandState.Enabled = false;
            }
        }
    }
}
