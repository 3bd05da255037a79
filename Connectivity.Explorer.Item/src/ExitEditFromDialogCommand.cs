/*
 * Leaves the edit or create session of an item dialog whose form is passed in the command's
 * dynamic context under the "EditForm" key. OnExecute asks about unsaved changes and may save
 * them. It then discards uncommitted BOM data, and either closes the dialog for a new item or
 * rebuilds the form's data manager and shows the server's latest revision read-only. Drawing is
 * suspended for the whole run and resumed in a finally block, so returns from the prompts or the
 * save still repaint. OnUpdate shows and enables the command only in a create or edit context.
 */
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Services.Item;
using static Connectivity.Services.Item.BOMLinkAndRevisions;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.Item
{
    public class ExitEditFromDialogCommand : ItemRevCommandBase
    {
        /// <summary>
        /// From Dialog version of ExitEditItemCommand
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("ExitEditFromDialogCommand_OnExecute_Start");

            // Without a form under this key the command does nothing and logs no finish message.
            if (((Dictionary<string, object>)context.DynamicContext).ContainsKey("EditForm"))
            {
                var form = ((Dictionary<string, object>)context.DynamicContext)["EditForm"] as EditCreateForm;
                form.SuppressDrawing();
                try
                {
                    // Nothing happens if the form is not in edit mode or its BOM edits have
                    // errors; the form stays as it is.
                    if (form.IsInEditMode())
                    {
                        if (form.HasBomEditErrors() == false)
                        {
                            var oMgr = form.ExplorerDataModel as ItemDataMgr;
                            // The target revision is read before the manager is replaced below,
                            // because the fresh manager needs it to sync to the server tip.
                            ItemRevision targetIRev = oMgr.GetTargetItemRevision(true);

                            // Store off the original iteration id. 
                            long originalItemID = oMgr.TargetItemIterationId;

                            if (form.IsDirty)
                            {
                                DialogResult rslt;

                                // A new item offers OK or Cancel. OK yields DialogResult.OK, not
                                // Yes, so the save branch is skipped and the unsaved item is
                                // dropped. An existing item offers Yes (save first), No (discard)
                                // or Cancel (stay in edit).
                                if (form.Mode == ComponentMode.NEW_MODE)
                                {
                                    rslt = Library.ShowWarning(Resource.IDS_NEW_ITEM_DATA_LOSS_MESSAGE, ExplorerApp.Application.Title, ButtonConfiguration.OKCancel);
                                    if (rslt == DialogResult.No || rslt == DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    rslt = Library.ShowWarning(Resource.IDS_DATA_LOSS_MESSAGE, ExplorerApp.Application.Title, ButtonConfiguration.YesNoCancel);
                                    if (rslt == DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                                				
								if (rslt == DialogResult.Yes)
								{
                                    try
                                    {
                                        // A failed compliance check stops the exit and leaves the
                                        // form in edit mode with its changes.
                                        if (!form.CheckPropertyComplianceForSave())
                                        {
                                            return;
                                        }

                                        form.CommitToServerAndBroadcastUpdate(null);
                                    }
                                    catch (ItemRevisionToCommitFailuresException ex)
                                    {
                                        // Any save failure is reported and the exit stops, so the
                                        // user's edits stay in the form.
                                        ItemRestrictionUtility.HandleItemRevisionToCommitFailuresException(ex);
                                        return;
                                    }
                                    catch (Exception ex)
                                    {
                                        ItemRestrictionUtility.HandleException(ex, (long)ItemRestrictionUtility.ItemCommandEnum.Save);
                                        return;
                                    }
								}
                            }

                            // Make sure any changes in BOMs are lost
                            try
                            {
                                // Clean-up runs after Yes and No alike; failures are swallowed so
                                // the switch to read-only still happens.
                                form.ExitCompareModeIfComparingEditableVersion();
                                oMgr.DeleteUncommittedItems();
                            }
                            catch
                            {
                                // just ignore, this is just a clean up 
                            }

                            // A new item is lost with its edit (it has no stored version to show):
                            // the dialog leaves the create and closes once this command is done.
                            if (form.Mode == ComponentMode.NEW_MODE)
                            {
                                form.SetMode(ComponentMode.OPEN_READONLY_MODE);
                                // Closing is queued with BeginInvoke, so the form closes after
                                // this command returns and the finally block has resumed drawing
                                // on it.
                                form.BeginInvoke(new Action(form.Close));
                                return;
                            }

                            // A fresh manager drops all cached edit state, and the dialog's dirty
                            // flags go with it (a dropped edit must not count in the next edit);
                            // the stored target revision is then refreshed to the server tip.
                            oMgr = new ItemDataMgr();
                            form.ExplorerDataModel = oMgr;
                            form.ItemPreviewTabControl.SetAsClean();
                            // Syncs from targetIRev, which was captured before any save; the
                            // returned revision, not targetIRev, is what the form then shows.
                            var newItemRev = oMgr.SyncToServerTip(targetIRev);

                            // Switch to readonly
                            form.SetMode(ComponentMode.OPEN_READONLY_MODE);
                            form.SetItemRevision(new ItemRevisionExplorerObject(newItemRev));
                        }
                    }
                }
                finally
                {
                    form.ResumeDrawing();

                    PerformanceLoggingUtil.LogPerformanceMessage("ExitEditFromDialogCommand_OnExecute_Finished");
                }
            }
        }

        /// <summary>
        /// Apply command-state modification rules.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="commandState">Visible by default.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            var form = GetForm(context);
            // Without a form the command is hidden, and Enabled keeps whatever value the caller
            // passed in.
            if (form == null)
            {
                commandState.Visible = false;
                return;
            }
            if (IsInCreateContext(context))
            {
                commandState.Enabled = true;
            }
            else if (IsInEditContext(context))
            {
                commandState.Enabled = true;
            }
            else
            {
                commandState.Enabled = false;
            }
            // Visibility follows enablement, so outside create and edit the command is hidden
            // rather than greyed out.
            commandState.Visible = commandState.Enabled;
        }
    }
}
