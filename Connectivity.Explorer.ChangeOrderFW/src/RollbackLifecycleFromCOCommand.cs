/*
 * Rolls back the lifecycle state of one item revision listed on the records tab of a change order
 * detail form. OnExecute needs exactly one selected revision that is the latest committed version.
 * It asks the change order service for the revision to roll back to, confirms through
 * RollbackLifecycleCommandHelper, then has the service perform the rollback and refreshes views
 * with the returned revision. OnUpdate shows the command disabled in a new records tab. In an
 * edit-mode form it enables the command when the change order has left the Create state and
 * editing is allowed in the current context. It hides the command when any selected revision is
 * not controlled by a change order.
 */
using System;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Item;
using Connectivity.Explorer.Framework;

using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Implements the <see cref="Connectivity.Explorer.Framework.ExplorerCommand"/> for rolling back the lifecycle state of an item revision linked to a change order.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    public class RollbackLifecycleFromCOCommand : ExplorerCommand
    {
        private ExplorerCommandContext m_context = null;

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
                m_context = context;

                // check what detail control is displayed
                if (!(context.ActiveControl.Control is CODetailForm))
                {
                    // Any active control other than a change order detail form ends the command.
                    return;
                }

                ItemDataMgr itemDataMgr = new ItemDataMgr();
                CODetailForm detailForm = context.ActiveControl.Control as CODetailForm;
                CORecordsTabControl recordsControl = detailForm.TabControl.RecordsTabControl;

                // Exactly one revision must be selected; none or several end the command without a
                // message.
                if (recordsControl.SelectedItemRevs == null || recordsControl.SelectedItemRevs.Count != 1)
                {
                    return;
                }

                ItemRevision selectedRevision = recordsControl.SelectedItemRevs[0];

                if (selectedRevision == null)
                {
                    return;
                }

                // The records tab's change order supplies the id that scopes both service calls
                // below.
                ChangeOrder changeOrder = recordsControl.CurrentCO;

                // Only the latest committed version can be rolled back. For an older revision, the
                // Item module's previous-revision error is shown and nothing changes.
                if (!(itemDataMgr.IsLatestCommittedVersion(
                        selectedRevision as ItemRevision, true)))
                {
                    string errorMessage = Explorer.Item.Resource.IDS_EDIT_PREVREV_ERROR; 
                    string caption = Explorer.Item.Resource.IDS_ERROR;
                    Library.ShowError(errorMessage, caption);
                    return;
                }

                long itemMasterId = selectedRevision.MasterID;
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection connection = ConnectionManager.Instance.Connection;
                ChangeOrderServiceGateway coServiceGateway = COServices.Instance;
                // The service picks the rollback target from the change order id and the item
                // master id. The result is reloaded through the item data manager by its id, used
                // as an iteration id.
                Connectivity.Services.Item.ItemRevision rollbackLifecycleTargetItem = coServiceGateway.GetLifecycleRollbackTargetItem(connection, changeOrder.Id, itemMasterId);
                ItemRevision rollbackRevision = itemDataMgr.GetItemRevisionByIterationID(rollbackLifecycleTargetItem.Id);

                // Shows the selected and target revisions to the user; false means the user
                // declined and nothing is changed.
                bool aResult = RollbackLifecycleCommandHelper.ShowRollbackLifecycleForm(selectedRevision, rollbackRevision);

                if (aResult)
                {
                    // The rollback is requested by change order id and the target's iteration id.
                    // The returned revision goes to the change list so views showing it refresh.
                    ItemRevision updatedItemRev = coServiceGateway.ItemRollbackLifecycleState(connection, changeOrder.Id, rollbackRevision.IterationID);

                    context.ChangeList.OnUpdate(new ItemRevisionExplorerObject(updatedItemRev), true);
                }
            }
            catch (Exception ex)
            {
                // Errors go through the item module's restriction handler rather than the change
                // order one.
                ItemRestrictionUtility.HandleException(ex, 18);
            }
        }
        #endregion Commands
        #region Menu Update
        /// <summary>
        /// Updates the state of the command.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="commandState">Command state of command, check <see cref="Connectivity.Explorer.Framework.ExplorerContextActionModelPair.CommandState"/> for more details</param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                // Starts hidden and disabled; only the new-mode and edit-mode branches below make
                // it visible.
                commandState.Visible = false;
                commandState.Enabled = false;

                // A null records tab leaves the command hidden, even when a detail form and a
                // single selected revision are present.
                CORecordsTabControl recTabControl = COAssociatedRecordUtils.GetRecordsTabControl(context);

                CODetailForm coForm = COAssociatedRecordUtils.GetDetailForm(context);
                if (coForm == null)
                {
                    return;
                }

                ItemRevision selectedRevision = COAssociatedRecordUtils.GetSingleSelectedItemRevision(context);
                if (selectedRevision == null)
                {
                    return;
                }

                if (recTabControl != null)
                {
                    // if new, show
                    if (recTabControl.Mode == ComponentMode.NEW_MODE)
                    {
                        // In a new records tab the command is shown but left disabled.
                        commandState.Visible = true;
                        return;
                    }

                    // if CO mode, check if not committed, enabled

                    if (coForm.Mode == ComponentMode.EDIT_MODE)
                    {
                        commandState.Visible = true;

                        // Enablement needs the change order to have left the Create state and
                        // editing to be allowed in the current context; otherwise the command
                        // stays visible but disabled.
                        if (coForm.ChangeOrder.StateName != "Create" && ItemRevCommandBase.EditAllowedFromCurrentContext(context))
                            commandState.Enabled = true;

                        // check if item selected is controlled by co in the list of selected items
                        if (!commandState.Enabled)
                        {
                            return;
                        }

                        // Enabled again requires a non-empty selection. Any selected revision not
                        // controlled by a change order then hides the command, even if Enabled is
                        // true.
                        commandState.Enabled = recTabControl.SelectedItemRevs.Count > 0;
                        foreach (ItemRevision item in recTabControl.SelectedItemRevs)
                        {
                            if (!item.ControlledByChangeOrder)
                            {
                                commandState.Visible = false;
                                break;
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
