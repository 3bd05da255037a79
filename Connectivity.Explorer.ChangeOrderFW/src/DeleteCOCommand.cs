/*
 * Deletes the change orders in the current selection after a yes/no confirmation. If the service
 * reports restrictions, it offers a forced delete through a restrictions dialog instead. OnExecute
 * collects the selected change orders and their ids, then asks for confirmation. It clears the
 * cached dynamic properties of the file versions tied to those change orders, calls the delete
 * service, reports each removal to the change list and reloads the work list. OnUpdate sets
 * visibility and enablement from the first selected object and the active view. The manager field
 * is set in OnExecute and read by the cache-clearing helper, so the helper depends on that
 * assignment happening first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.ChangeOrderObjects;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Currency;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.DocumentPS;
using Autodesk.DataManagement.Client.Framework.Library;


namespace Connectivity.Explorer.ChangeOrderFW
{
    public class DeleteCOCommand : ExplorerCommand
    {
        /// <summary>
        /// Assigned only in OnExecute when at least one change order is selected;
        /// ClearAssociateFilesDynamicPropertiesCache reads it without a null check, so it must be
        /// set before that helper runs.
        /// </summary>
        private ChangeOrderMgr m_CODataMgr = null;

        public DeleteCOCommand()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("DeleteCOCommand_OnExecute_Start");
            // Declared outside the try so the catch handler can pass the same ids and change
            // orders to the unconditional delete; if the exception happens before they are filled,
            // they may be empty or partial.
            var changeOrderIdsToDelete = new List<long>();
            var changeOrdersToDelete = new List<ChangeOrder>();
            try
            {
                ExplorerSelectionSet selection = context.CurrentSelectionSet;
                if (selection != null && selection.Objects != null)
                {
                    foreach (object obj in selection.Objects)
                    {
                        // Objects of any other type are skipped; with no change order selected,
                        // nothing happens besides the performance log messages.
                        if (obj is ChangeOrderExplorerObject)
                            changeOrdersToDelete.Add(((ChangeOrderExplorerObject)obj).ChangeOrder);
                    }
                }

                if (changeOrdersToDelete != null && changeOrdersToDelete.Count > 0)
                {
                    m_CODataMgr = GetCODataMgr();
                    // A missing manager becomes an exception so it takes the catch path below,
                    // where it is shown as an error if no restrictions are parsed from it.
                    if (m_CODataMgr == null)
                        throw new Exception();

                    foreach (ChangeOrder changeOrder in changeOrdersToDelete)
                        changeOrderIdsToDelete.Add(changeOrder.Id);

                    string confirmationTitle = Resource.IDS_CONFIRMDELETECO_DELETECONFIRMTITLE;
                    string confirmationMessage = Resource.IDS_CONFIRMDELETECO_DELETECONFIRMMESSAGE;
                    string titleCount, messageCount;

                    if (changeOrdersToDelete.Count == 1)
                    {
                        titleCount = Resource.IDS_CONFIRMDELETECO_DELETECONFIRMTITLECO;
                        messageCount = string.Format(Resource.IDS_CONFIRMDELETECO_DELETECONFIRMMESSAGECO, changeOrdersToDelete[0].Name);
                    }
                    else
                    {
                        titleCount = Resource.IDS_CONFIRMDELETECO_DELETECONFIRMTITLECOS;
                        messageCount = string.Format(Resource.IDS_CONFIRMDELETECO_DELETECONFIRMMESSAGECOS, changeOrdersToDelete.Count);
                    }
                    confirmationTitle = string.Format(confirmationTitle, titleCount);
                    confirmationMessage = string.Format(confirmationMessage, messageCount);


                    // Attached only around this one dialog and removed right after, so the Shown
                    // log entry belongs to this confirmation and the handler is not added again on
                    // each run.
                    Library.MessageBox_Shown += CO_ConfirmDelete_MessageBox_Shown;

                    DialogResult answer = Library.ShowMessage(confirmationMessage, confirmationTitle,
                        Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo);

                    Library.MessageBox_Shown -= CO_ConfirmDelete_MessageBox_Shown;

                    // Any answer other than Yes returns without deleting, and the finished
                    // performance message is not logged on this path.
                    if (answer != DialogResult.Yes)
                        return;
                    PerformanceLoggingUtil.LogPerformanceMessage("CO_ConfirmDelete_MessageBox_Dismissed");

                    //Clearing associate file dynamic properties cache
                    this.ClearAssociateFilesDynamicPropertiesCache(changeOrdersToDelete);

                    // The cache is cleared before this call, while the helper can still re-read
                    // each change order by id to find its file versions.
                    Connectivity.Services.ChangeOrder.COServices.Instance.DeleteChangeOrders(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, changeOrderIdsToDelete);

                    // Each deleted change order is reported to the change list as a new wrapper
                    // object, and then the work list is reloaded.
                    foreach (Connectivity.Services.ChangeOrder.ChangeOrder co in changeOrdersToDelete)
                        context.ChangeList.OnRemoval(new ChangeOrderExplorerObject(co), null);
                    WorkListManager.Instance.Reload();
                }
            }
            catch (Exception ex)
            {                
                // With no restrictions parsed, the exception is only shown; otherwise each
                // restriction is turned into a display name and description pair for the
                // restrictions dialog.
                IList<ExceptionRestriction> restictions = ExceptionParser.GetRestrictions(ex);
                if (restictions.Count == 0)
                    Library.ShowError(ex, null);
                else
                {
                    ArrayList restrictionsAndReasons = new ArrayList();

                    foreach (ExceptionRestriction restriction in restictions)
                    {
                        string restrictionDisplayName = null;
                        string restrictionDescription = null;

                        CORestrictionUtility.GenerateRestrictionAndReason(restriction, out restrictionDisplayName, out restrictionDescription);

                        restrictionsAndReasons.Add(new Connectivity.Explorer.Framework.RestrictionsDialog.RestrictionReasonPair(restrictionDisplayName, restrictionDescription));
                    }

                    Connectivity.Explorer.Framework.RestrictionsDialog restrictionsDialog = new Connectivity.Explorer.Framework.RestrictionsDialog(restrictionsAndReasons);
                    restrictionsDialog.SetMessagesExplicitWithOverride(Resource.IDS_DELETE_RES_TITLE, Resource.IDS_DELETE_RES_INFO , string.Empty, string.Empty, Resource.IDS_DELETE_RES_OVERRIDE_TEXT, Resource.IDS_DELETE_RES_OVERRIDE_WARNING );

                    // The override option is offered only to users allowed the CO_FORCE_DELETE
                    // action; a Yes result from the dialog is what triggers the unconditional
                    // delete.
                    if (RequestWrapper.IsUserAllowed(AccessControlledActionEnum.CO_FORCE_DELETE))
                        restrictionsDialog.HasOverride = true;

                    if (restrictionsDialog.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                    {   
                        try
                        {
                            // Uses the same ids as the normal delete; a failure here is only shown
                            // as an error and not retried.
                            Connectivity.Services.ChangeOrder.COServices.Instance.DeleteChangeOrdersUnconditional(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, changeOrderIdsToDelete);

                            foreach (Connectivity.Services.ChangeOrder.ChangeOrder co in changeOrdersToDelete)
                                context.ChangeList.OnRemoval(new ChangeOrderExplorerObject(co), null);
                            WorkListManager.Instance.Reload();
                        }
                        catch(Exception inner)
                        {
                            Library.ShowError(inner, null);
                        }
                    }
                }
            }
            // Reached after normal completion or after the catch has handled an error, but not
            // after the early return when the user declines.
            PerformanceLoggingUtil.LogPerformanceMessage("DeleteCOCommand_OnExecute_Finished");
        }

        /// <summary>
        /// Only records a timing marker when the confirmation box appears.
        /// </summary>
        private void CO_ConfirmDelete_MessageBox_Shown(object sender, EventArgs e)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("CO_ConfirmDelete_MessageBox_Shown");
        }

        /// <summary>
        /// The command starts visible but disabled, and only the first selected object is
        /// inspected. It is enabled in the change order master view or the advanced search form.
        /// Elsewhere a file-linked change order hides it, and any other case leaves it disabled.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                commandState.Visible = true;

                commandState.Enabled = false;

                ExplorerSelectionSet selection = context.CurrentSelectionSet;
                if (selection == null || selection.Objects.Count < 1)
                    return;

                // In a mixed selection only the first item counts here; OnExecute later ignores
                // items that are not change orders.
                ChangeOrderExplorerObject co = selection.Objects[0] as ChangeOrderExplorerObject;
                if (co == null)
                    return;
                
                IExplorerDataProvider dataProvider = ExplorerApp.Application.ExplorerForm.ViewControl as IExplorerDataProvider;

                // Because these checks are ordered, a file-linked change order is still enabled in
                // the master view or advanced search; the hide rule applies only in other views.
                if ((dataProvider is COMasterControl))
                {
                    commandState.Enabled = true;
                }
                else if (context.ActiveControl is AdvancedSearchForm)
                {
                    commandState.Enabled = true;
                }
                //deletion is not allowed for an associated file's change order.
                else if (co is FileLinkedChangeOrder)
                {
                    commandState.Visible = false;
                    commandState.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }

        /// <summary>
        /// Gathers the distinct file version ids of all given change orders. A change order whose
        /// own list is null or empty is re-read by id first. The matching file versions are then
        /// loaded and their property cache is cleared. Duplicates are kept once, e.g. {5,7} and
        /// {7,9} give {5,7,9}. If no ids are found, no service call is made.
        /// </summary>
        private void ClearAssociateFilesDynamicPropertiesCache(List<ChangeOrder> coList)
        {
            var entities = new List<Connectivity.Request.Foundation.Currency.IEntity>();
            List<long> distinctFileVersionIds = new List<long>();
            
            foreach (var item in coList)
            {
                var tempCo = item;
                
                if(tempCo.FileVersionIds == null || tempCo.FileVersionIds.Count == 0)
                    tempCo = m_CODataMgr.GetChangeOrderById(item.Id, true);  
                
                if (tempCo != null && tempCo.FileVersionIds != null && tempCo.FileVersionIds.Count > 0)
                {
                    foreach (long fileVersionId in tempCo.FileVersionIds)
                    {
                        if (!distinctFileVersionIds.Contains(fileVersionId))
                            distinctFileVersionIds.Add(fileVersionId);
                    }
                }
            }

            if(distinctFileVersionIds.Count == 0)
                return;

            List<Connectivity.Services.Document.FileVersion> fileVersions = Connectivity.Services.Document.DocServices.Instance.GetFileVersionsByIDs(
                            Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, distinctFileVersionIds.ToArray());

            // The file versions are added as IEntity items because the cache clear takes a list of
            // entities.
            fileVersions.ForEach(f => entities.Add(f));

            Connectivity.Explorer.Foundation.FoundationRequestWrapper.ClearPropertyCacheByEntity(entities, Connectivity.Request.Foundation.Shared.PropertyUtils.EClearType.Default);
        }

        /// <summary>
        /// Returns the shared ChangeOrderMgr instance.
        /// </summary>
        private ChangeOrderMgr GetCODataMgr()
        {
            return ChangeOrderMgr.Instance;
        }
    }
}
