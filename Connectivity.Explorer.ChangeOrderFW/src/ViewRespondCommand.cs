/*
 * Opens the single selected change order in a detail form in respond mode and publishes the result
 * to change-list subscribers. OnUpdate enables the command for exactly one selected change order.
 * OnExecute reloads that change order by Id, reloads the change-order property definitions and
 * refreshes its review status before showing the form modally. On OK, the form's change order gets
 * the comments control's message board and is published. On Cancel, the change order is reloaded
 * and published with a forced refresh only if the form's file view changed. Errors are shown
 * through Library.ShowError.
 */
using System;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The command applies to change-order objects, and to custom entity objects only in the
    /// preview view.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class ViewRespondCommand : ExplorerCommand
    {
        public ViewRespondCommand()
        {
        }

        /// <summary>
        /// Open change order explorer
        /// </summary>
        /// <param name="context"></param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                ExplorerSelectionSet selection = context.CurrentSelectionSet;
                // With no selection or several objects, nothing happens. A non-change-order object
                // returns at the next check.
                if (selection != null && selection.Objects.Count == 1)
                {
                    ChangeOrderExplorerObject codExpObj = selection.Objects[0] as ChangeOrderExplorerObject;
                    if (codExpObj == null)
                    {
                        return;
                    }
                    ChangeOrder cod = codExpObj.ChangeOrder;

                    ChangeOrderMgr CODataMgr = GetCODataMgr();
                    if (CODataMgr == null)
                    {
                        // A null manager becomes an exception so the catch block reports it.
                        throw new Exception();
                    }

                    // Reloaded by Id so the form starts from freshly fetched data rather than the
                    // selection's copy.
                    cod = CODataMgr.GetChangeOrderById(cod.Id, true);

                    // Reload definition to reflect configuration changes
                    PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
                    // This runs before the form is built, so the form is created after the
                    // definitions are reloaded.
                    provider.ReloadDefinitions();

                    ChangeOrderObjectType eType = (ChangeOrderObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];
                    // The review status is refreshed on the change-order type object for the
                    // reloaded change order before the form opens.
                    eType.UpdateReviewStatus(cod);

                    // To display detailed information of the Change Order
                    CODetailForm detailForm = new CODetailForm();
                    detailForm.ExplorerDataModel = CODataMgr;
                    // Respond mode is used here. Unlike the read-only view command, Populate is
                    // not called before ShowDialog.
                    detailForm.Mode = ComponentMode.RESPOND_MODE;
                    detailForm.ChangeOrder = cod;
                    detailForm.ShowDialog();

                    //To implement the CO to be updated when the forms are closed
                    if (detailForm.DialogResult == DialogResult.OK)
                    {
                        // The form's change order replaces the local one. Copying the comments
                        // control's message board onto it makes the published update carry
                        // comments added in the dialog.
                        cod = detailForm.ChangeOrder;
                        // Get the new comments added
                        COCommentsControl msgControl = detailForm.TabControl.CommentsControl;
                        cod.SetMsgBoard(msgControl.MsgBoard);

                        // Send an update to event subscribers
                        context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(cod), true);
                    }
                    else if (detailForm.DialogResult == DialogResult.Cancel)
                    {
                        // The form's copy is dropped and the change order is fetched again. An
                        // update is published only if the file view changed, with ForceRefresh so
                        // subscribers refresh it.
                        cod = CODataMgr.GetChangeOrderById(cod.Id, true);
                        if (detailForm.TabControl.IsFileViewUpdated)
                        {
                            // Send an update to event subscribers
                            codExpObj = new ChangeOrderExplorerObject(cod);
                            codExpObj.ForceRefresh = true;
                            context.ChangeList.OnUpdate(codExpObj, true);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure, including the thrown null-manager exception, is shown to the user
                // and the command ends.
                Library.ShowError(exc, null);
            }
        }

        /// <summary>
        /// Update the ECO menu option 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="commandState"></param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                // Default: disabled
                commandState.Visible = true;
                // The command stays disabled unless exactly one object is selected and that object
                // is a change order.
                commandState.Enabled = false;

                ExplorerSelectionSet selection = context.CurrentSelectionSet;
                if (selection == null || selection.Objects.Count != 1)
                {
                    return;
                }

                ChangeOrderExplorerObject codExpObj = selection.Objects[0] as ChangeOrderExplorerObject;
                if (codExpObj == null)
                {
                    return;
                }

                commandState.Enabled = true;
            }
            catch (Exception exc)
            {
                Library.ShowError(exc, null);
            }
        }

        /// <summary>
        /// Returns the ChangeOrderMgr singleton, and OnExecute still checks it for null.
        /// </summary>
        private ChangeOrderMgr GetCODataMgr()
        {
            return ChangeOrderMgr.Instance;
        }
    }
}
