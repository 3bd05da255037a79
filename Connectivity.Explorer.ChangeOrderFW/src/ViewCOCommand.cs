/*
 * Opens the single selected change order in a read-only detail form from the item master
 * environment. OnUpdate shows and enables the command only for a one-object change-order selection
 * while the item master view and item preview tab are active. OnExecute gets the ChangeOrderMgr
 * singleton and reloads the change order by Id. It then shows the form modally and, if the form's
 * file view changed, publishes a forced refresh to change-list subscribers. Exceptions from either
 * method are reported through Library.ShowError.
 */
using System;
using System.Windows.Forms;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The attribute ties the command to the item master navigation environment, and OnUpdate also
    /// checks the live view and preview controls.
    /// </summary>
    [NavEnvironment(Type = typeof(Connectivity.Explorer.Item.ItemMaster))]
    public class ViewCOCommand : ExplorerCommand
    {
        private ChangeOrderMgr m_CODataMgr;

        public ViewCOCommand()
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
                m_CODataMgr = GetCODataMgr();
                if (m_CODataMgr == null)
                {
                    // A null manager is turned into an exception, so the catch block reports it
                    // instead of the method continuing.
                    throw new Exception();
                }

                // Only the first selected object is read. OnUpdate enables the command just for a
                // selection of exactly one change order.
                ChangeOrderExplorerObject codExpObj = context.CurrentSelectionSet.Objects[0] as ChangeOrderExplorerObject;
                ChangeOrder cod = codExpObj.ChangeOrder;

                // The change order is loaded again by Id rather than using the copy held by the
                // explorer object.
                cod = m_CODataMgr.GetChangeOrderById(cod.Id, true);

                CODetailForm detailForm = new CODetailForm();
                detailForm.ExplorerDataModel = m_CODataMgr;
                detailForm.ChangeOrder = cod;
                // The mode is set before Populate, and ShowDialog then blocks until the user
                // closes the form.
                detailForm.Mode = ComponentMode.OPEN_READONLY_MODE;
                detailForm.Populate();
                detailForm.ShowDialog();

                // Only a file-view change is published. A new explorer object is built from the
                // form's change order with ForceRefresh set, so subscribers refresh it.
                if (detailForm.TabControl.IsFileViewUpdated)
                {
                    // Send an update to event subscribers
                    codExpObj = new ChangeOrderExplorerObject(detailForm.ChangeOrder);
                    codExpObj.ForceRefresh = true;
                    context.ChangeList.OnUpdate(codExpObj, true);
                }
            }
            catch (Exception exc)
            {
                Library.ShowError(exc, null);
            }
        }

        /// <summary>
        /// Update the CO menu option 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="commandState"></param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                // Visible is set first, so the early returns below still leave the command shown.
                commandState.Visible = true;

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

                // selection type is the same as the current nav environment
                ChangeOrder cod = codExpObj.ChangeOrder;
                IExplorerControl viewControl = ExplorerApp.Application.ExplorerForm.ViewControl;
                IExplorerControl previewControl = ExplorerApp.Application.ExplorerForm.PreviewControl as IExplorerControl;
                // Both controls must match. Otherwise the command is hidden as well as disabled.
                if (viewControl is ItemMasterControl && previewControl is ItemPreviewTabControl)
                {
                    commandState.Visible = true;
                    commandState.Enabled = true;
                }
                else
                {
                    commandState.Visible = false;
                    commandState.Enabled = false;
                }
            }
            catch (Exception exc)
            {
                Library.ShowError(exc, null);
            }
        }

        /// <summary>
        /// Returns the ChangeOrderMgr singleton, and callers still check the result for null.
        /// </summary>
        private ChangeOrderMgr GetCODataMgr()
        {
            return ChangeOrderMgr.Instance;
        }
    }
}
