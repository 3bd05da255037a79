/*
 * Rolls back the lifecycle state of one selected item revision. OnUpdate and OnExecute share
 * CommonValidate, so the command is enabled under the same conditions that let execution pass its
 * first check. OnExecute rejects anything but the latest committed version and asks the item
 * service for the rollback target. It then shows a confirmation form through
 * RollbackLifecycleCommandHelper, and only after OK does it perform the rollback and report the
 * resulting revision to the change list. A DocumentException is shown as a restrictions dialog;
 * any other exception goes to the shared item exception handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using Connectivity.Explorer.DocumentPS;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Rolls back lifecycle on item revision.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    [AssociatedObjectType(Type = typeof(Document.CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class RollbackLifecycleCommand : ItemRevCommandBase
    {
        #region Private fields

        /// <summary>
        /// Set to the running context at the start of each OnExecute.
        /// </summary>
        ExplorerCommandContext m_context;

        #endregion

        #region Ctor

        /// <summary>
        /// RollbackLifecycleCommand constructor.
        /// </summary>
        public RollbackLifecycleCommand()
            : base()
        {
        }

        #endregion

        #region Base Overrides

        /// <summary>
        /// OnExecute and save results to commandState.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                m_context = context;
                ItemRevisionExplorerObject itemRev = null;
                // CommonValidate fills itemRev through the ref parameter; a false result ends the
                // command silently, with no message.
                if (!CommonValidate(context, ref itemRev))
                    return;
                ItemDataMgr itemDataMgr = new ItemDataMgr();
                var itemRevision = itemRev.ItemRevision;               
                //check if latest released version               
                if (!(itemDataMgr.IsLatestCommittedVersion(itemRevision, true)))
                {
                    // Only the latest committed version can be rolled back; an older revision gets
                    // an error box, and the command ends before any service call.
                    string msgText = Connectivity.Explorer.Item.Resource.IDS_EDIT_PREVREV_ERROR;
                    string msgTitle = Connectivity.Explorer.Item.Resource.IDS_ERROR;
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(msgText, msgTitle);
                    return;
                }
                List<long> affectedMasterIds = new List<long>(1);
                affectedMasterIds.Add(itemRevision.MasterID);
                
                try
                {
                    var vdfConnection = ConnectionManager.Instance.Connection;
                    var itemServices = ItemServices.Instance;
                    // Next version of Revision having the lifecycle state that the current Item Revision have
                    ItemRevision rollbackLifecycleItem = itemServices.GetLifecycleRollbackTargetItem(vdfConnection, itemRevision.MasterId);
                    // The target is the revision whose lifecycle state the rollback returns to; a
                    // false result means the user did not confirm, and nothing is changed.
                    bool forUpdated = RollbackLifecycleCommandHelper.ShowRollbackLifecycleForm(itemRevision,rollbackLifecycleItem);
                    if (forUpdated)
                    {
                        // This proxy Next version of Item Revision
                        ItemRevision rollbackItemRevision = itemServices.ItemRollbackLifecycleState(vdfConnection, rollbackLifecycleItem.IterationID);

                        // The rollback is requested by the target's iteration ID, and the returned
                        // revision is wrapped and passed to the change list as an update.
                        context.ChangeList.OnUpdate(new ItemRevisionExplorerObject(rollbackItemRevision), true);
                    }
                }
                catch (Explorer.Document.DocumentException dex)
                {
                    // The exception's restriction list is shown with file set to true, which
                    // selects the file wording plus the warning and listing texts.
                    DispalyRestrictions(dex.RestrictionList, true);
                }
            }
            catch (System.Exception exception)
            {
                // Every other failure, including one from validation or the latest-version check,
                // is passed to the shared handler with code 18.
                ItemRestrictionUtility.HandleException(exception, 18);
            }
        }

        /// <summary>
        /// Returns false when an edit dialog is already open, when editing isn't allowed from this
        /// context, when the selection is missing or doesn't hold exactly one object, or when that
        /// object yields no item revision. A selected ItemUIObject is unwrapped to its
        /// ItemRevision; any other object must itself be an ItemRevisionExplorerObject.
        /// </summary>
        private bool CommonValidate(ExplorerCommandContext context, ref ItemRevisionExplorerObject itemRev)
        {
            if (EditCreateForm.EditModeDialogExists || !(EditAllowedFromCurrentContext(context)))
                return false;

            ExplorerSelectionSet ess = context.CurrentSelectionSet;
            if (ess == null || ess.Objects.Count != 1)
                return false;
            if (ess.Objects[0] is ItemUIObject)
                itemRev = ((ItemUIObject)ess.Objects[0]).ItemRevision;
            else
                itemRev = ess.Objects[0] as ItemRevisionExplorerObject;
            if (itemRev == null)
                return false;

            return true;
        }

        /// <summary>
        /// OnUpdate and save results to commandState.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="commandState">state of the command.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                // The command is always visible, and its enabled state follows CommonValidate, so
                // it is greyed in exactly the cases where OnExecute would do nothing.
                commandState.Visible = true;
                ItemRevisionExplorerObject itemRev = null;
                commandState.Enabled = CommonValidate(context, ref itemRev);
            }
            catch (Exception exception)
            {
                // Here errors are shown straight to the user instead of going through
                // ItemRestrictionUtility.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(exception);
            }
        } 

        /// <summary>
        /// Builds the dialog text from the number of restrictions and the file flag. With one
        /// restriction, the list view is hidden and that restriction's text is formatted into the
        /// message. With two or more, the plural message is used and the list is shown. When file
        /// is false, the warning and listing texts are empty.
        /// </summary>
        private void DispalyRestrictions(ArrayList errorList, bool file)
        {
            RestrictionsDialog restrictions = new RestrictionsDialog(errorList);
            restrictions.ItemsDisplay = (errorList.Count > 1);
            string caption;
            string message;
            if (errorList.Count == 1) // single
            {
                caption = Connectivity.Explorer.Item.Resource.IDS_ITEM_ROLLBACK_RESTRICTION_CAPTION;
                var re = errorList[0] as RestrictionsDialog.IRestrictionReasonPair;
                if (file)
                    message = string.Format(Connectivity.Explorer.Item.Resource.IDS_ITEM_ROLLBACK_RESTRICTION_MESSAGE, re.Restriction);
                else
                    message = string.Format(Connectivity.Explorer.Item.Resource.IDS_ITEM_ROLLBACK_RESTRICTION_MESSAGE_ITEM, re.Restriction);
            }
            else
            {
                caption = Connectivity.Explorer.Item.Resource.IDS_ITEM_ROLLBACK_RESTRICTION_CAPTION;
                message = Connectivity.Explorer.Item.Resource.IDS_ITEM_ROLLBACK_RESTRICTION_MESSAGE_PLURAL;
            }
            string warning;
            string list;
            if (file)
            {
                warning = Connectivity.Explorer.Item.Resource.IDS_ITEM_ROLLBACK_RESTRICTION_WARNING;
                list = Connectivity.Explorer.Item.Resource.IDS_ITEM_ROLLBACK_RESTRICTION_LISTING;
            }
            else
            {
                warning = string.Empty;
                list = string.Empty;
            }

            restrictions.SetMessagesExplicit(caption, message, warning, list);
            restrictions.ShowDetails = true;
            restrictions.ShowDialog();
            // The dialog is modal, so it is disposed only after the user closes it.
            restrictions.Dispose();
        }

        #endregion Base Overrides
    }

    public static class RollbackLifecycleCommandHelper
    {
        /// <summary>
        /// Returns true only when the form closes with OK. The version clause is added only when
        /// the target is a different revision. For example, if the current revision is B and the
        /// target is A, the text names A; if both share a revision ID, the clause is empty. Both
        /// state names come from the revisions' historical lifecycle state IDs. The using block
        /// disposes the form on every path.
        /// </summary>
        public static bool ShowRollbackLifecycleForm(ItemRevision currentItem, ItemRevision rollbackItem)
        {
            var rollbackVersionText = currentItem.RevisionID != rollbackItem.RevisionID
                ? string.Format(Connectivity.Explorer.Item.Resource.IDS_ROLLBACK_LIFECYCLE_MAIN_TEXT2, rollbackItem.Revision)
                : string.Empty;

            var previousLifecycleState = ItemUI.LifecycleStateName(currentItem.HistoricalLifecycleStateId);
            var rollbackLifecycleState = ItemUI.LifecycleStateName(rollbackItem.HistoricalLifecycleStateId);
            var mainText = string.Format(Connectivity.Explorer.Item.Resource.IDS_ROLLBACK_LIFECYCLE_MAIN_TEXT1, currentItem.Name,
                previousLifecycleState, rollbackLifecycleState, rollbackVersionText);

            using (RollbackLifecycleForm frm = new RollbackLifecycleForm(RollbackLifecycleForm.Mode.ITEM_REVISION))
            {
                frm.SetMainText(mainText);
                DialogResult dr = frm.ShowDialog();
                return dr == DialogResult.OK;
            }
        }
    }
}
