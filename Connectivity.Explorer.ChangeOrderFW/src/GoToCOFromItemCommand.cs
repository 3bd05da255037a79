using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors.Repository;

using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;

using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;
using ShortcutMgr = Connectivity.Explorer.Framework.ShortcutMgr;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(Item.ItemRevisionExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]

    public class GoToCOFromItemCommand : ExplorerCommand
    {
        #region Constructor
        public GoToCOFromItemCommand() : base() {}
        #endregion

        #region Event Handlers
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = false;
            commandState.Enabled = false;

            if (!ItemCOUIEnablementCache.Instance.COEnabled)
                return;

            commandState.Visible = true;

            #region Check the current selection set
            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

            // If the current Selection set is null no command to be executed
            if ((selectionSet == null) ||
                (selectionSet.Objects.Count != 1))
                return;

            // Hidden inside the item edit and create form even when the selection qualifies.
            if (context.ActiveControl?.Control is Connectivity.Explorer.Item.EditCreateForm)
            {
                commandState.Visible = false;
                return;
            }

            // Check the type of object passed.
            IExplorerObject selectedObject = selectionSet.GetSingleSelection();
            if (selectedObject is ChangeOrderExplorerObject)
            {
                commandState.Enabled = true;
            }
            else if (selectedObject is Item.ItemRevisionExplorerObject)
            {
                // An item revision enables the command only when it is controlled by a change
                // order.
                commandState.Enabled = (selectedObject as Item.ItemRevisionExplorerObject).ItemRevision.ControlledByChangeOrder;
            }
            else if (selectedObject is Item.ItemUIObject)
            {
                // An item UI object without a revision leaves the command disabled.
                if((selectedObject as Item.ItemUIObject).ItemRevision != null)
                  commandState.Enabled = (selectedObject as Item.ItemUIObject).ItemRevision.ItemRevision.ControlledByChangeOrder;
            }
            #endregion
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("GoToCOFromItemCommand_OnExecute_Start");

            try
            {
                // Find the change order associated with the item selected from the context.
                ChangeOrder changeOrder = GetChanngeorder(context);

                if (changeOrder != null)
                {
                    // Show the COMaster node and select the CO in the list
                    // Create a new co master
                    ChangeOrderObjects.COMaster master = new ChangeOrderObjects.COMaster();
                    // Create the explorer object for the change order
                    ChangeOrderExplorerObject selectedCOExplorerObject = new ChangeOrderExplorerObject(changeOrder);

                    IExplorerObject COShowing = selectedCOExplorerObject;

                    // Get the List and select the change order
                    ShortcutMgr.Shortcut COViewShortcut = new ShortcutMgr.Shortcut(master, COShowing);
                    COViewShortcut.Select(null, false);

                    // Focus the grid that lists the change orders
                    foreach(Control control in ExplorerApp.Application.ExplorerForm.ViewControl.Control.Controls)
                    {
                        if(control is DevExpress.XtraGrid.GridControl)
                        {
                            control.Focus();
                            break;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e);
            }
        }
        #endregion

        #region Private members
        // Helper method that gets the change order associated with an item.
        // For an item revision controlled by CO, this will be linked to exactly 1 CO.
        // context.CurrentSelectionSet is expected to contain either an Item Revision or a CO Explorer object.
        protected ChangeOrder GetChanngeorder(ExplorerCommandContext context)
        {
            // Default Return object. This will be set to non-null if a valid CO is found.
            ChangeOrder changeOrder = null;
            // This will cache the selected item revision
            Item.ItemRevisionExplorerObject itemRevisionObj = null;

            #region Check the current selection set
            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

            // If the current Selection set is null no command to be executed
            if ((selectionSet == null) ||
                (selectionSet.Objects.Count != 1))
                return changeOrder;

            // Check the type of object passed.
            IExplorerObject selectedObject = selectionSet.GetSingleSelection();
            if (selectedObject is ChangeOrderExplorerObject)
            {
                changeOrder = ((ChangeOrderExplorerObject)selectedObject).ChangeOrder;
            }
            else if (selectedObject is Item.ItemRevisionExplorerObject)
            {
                itemRevisionObj = selectedObject as Item.ItemRevisionExplorerObject;
            }
            else if (selectedObject is Item.ItemUIObject)
            {
                itemRevisionObj = ((Item.ItemUIObject)selectedObject).ItemRevision;
            }
            #endregion

            #region Find CO associated with the selected item. (will go from Item -> CO.)
            // When the item has links, a single one is used even if that order is Cancelled or
            // Closed. With several links the first open one is taken, and if all are closed the
            // result is null and no message appears.
            if (itemRevisionObj != null)
            {
                List<ChangeOrderItemRevision> itemsList = COServices.Instance.
                    GetChangeOrderItemRevisionsByItemId(ConnectionManager.Instance.Connection, itemRevisionObj.ItemRevision.MasterID);
                // No linked orders at all is reported to the user, and the method returns null.
                if (itemsList == null || itemsList.Count == 0)
                {
                    string title = Resource.IDS_GENERAL_OP_TITLE;
                    string message = Resource.IDS_NO_ASSOC_CO;
                    Library.ShowError(message, title);
                    return changeOrder;
                }

                if (itemsList.Count == 1)
                {
                    ChangeOrderItemRevision itemRevision = itemsList[0];
                    changeOrder = itemRevision.ChangeOrder;
                }
                else
                {
                    foreach (ChangeOrderItemRevision itemRevision in itemsList)
                    {
                        if (itemRevision.ChangeOrder.StateName != "Cancelled"
                            && itemRevision.ChangeOrder.StateName != "Closed")
                        {
                            changeOrder = itemRevision.ChangeOrder;
                            break;
                        }
                    }
                }
            }
            #endregion

            return changeOrder;
        }
        #endregion
    } // class GoToCOFromItemCommand
} // namespace Connectivity.Explorer.ChangeOrderFW
