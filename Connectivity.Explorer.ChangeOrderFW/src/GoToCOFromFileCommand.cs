/*
 * Navigates from a file to a change order. A selected FileLinkedChangeOrder gives its order
 * directly. For a selected file or file version, the change order service returns the orders
 * linked to the file's master id; those not cancelled or closed are kept, and the only one is used
 * or the user picks among several. The chosen order is shown through a shortcut to the change
 * order master view, and the view's first grid gets focus. OnUpdate enables the command only when
 * a FileLinkedChangeOrder is selected.
 */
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
    [AssociatedObjectType(Type = typeof(FileLinkedChangeOrder))]
    public class GoToCOFromFileCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            // Marks the start of the command in the performance log.
            PerformanceLoggingUtil.LogPerformanceMessage("GoToCOFromFileCommand_OnExecute_Start");

            try
            {
                ExplorerSelectionSet explorerSelectionSet = context.CurrentSelectionSet;
                // No selection, or more than one object, ends the command without a message.
                if (explorerSelectionSet == null || explorerSelectionSet.Objects.Count != 1)
                {
                    return;
                }

                ChangeOrder changeOrder = null;
                #region Get the Change Order
                IExplorerObject explorerObject = explorerSelectionSet.GetSingleSelection();

                if (explorerObject is FileLinkedChangeOrder)
                {
                    changeOrder = ((FileLinkedChangeOrder)explorerObject).ChangeOrder;
                }

                //From File run command - use Change Order used API to find the change order to be added.
                if (explorerObject is FileExplorerObject || explorerObject is FileVersionExplorerObject)
                {
                    Connectivity.Services.Document.File file = null;
                    if (explorerObject is FileExplorerObject)
                    {
                        file = ((FileExplorerObject)explorerObject).File;
                    }
                    else
                    {
                        // For a file version, the lookup below uses the master id of the file the
                        // version belongs to.
                        file = ((FileVersionExplorerObject)explorerObject).FileVersion.File;
                    }
                    if (file == null)
                    {
                        return;
                    }
                    // The service returns every change-order link for the file's master id,
                    // whatever the order's state.
                    List<ChangeOrderFile> changeOrderFileList = Services.ChangeOrder.COServices.Instance.
                        GetChangeOrderFilesByFileMasterId(ConnectionManager.Instance.Connection, file.MasterId);

                    List<ChangeOrder> changeOrderList = new List<ChangeOrder>();

                    foreach (ChangeOrderFile coFile in changeOrderFileList)
                    {
                        // Cancelled and closed orders are dropped; for example, three links in the
                        // states Open, Closed and Cancelled leave one, which is used without a
                        // dialog.
                        if (coFile.ChangeOrder.StateName != "Cancelled" && coFile.ChangeOrder.StateName != "Closed")
                        {
                            changeOrderList.Add(coFile.ChangeOrder);
                        }
                    }

                    // When no open order remains, the command ends without a message.
                    if (changeOrderList.Count == 0)
                    {
                        return;
                    }
                    else if (changeOrderList.Count == 1)
                    {
                        changeOrder = changeOrderList[0];
                    }
                    else
                    {
                        // When a file version led here, a file object is built from its file,
                        // since the selector expects a FileExplorerObject.
                        SelectChangeOrder COselector = new SelectChangeOrder(changeOrderList, explorerObject as FileExplorerObject ?? new FileExplorerObject(file));
                        // Closing the selector with anything but OK leaves changeOrder null, so
                        // nothing is shown.
                        if (COselector.ShowDialog() == DialogResult.OK)
                        {
                            changeOrder = COselector.SelectedCO;
                        }
                    }
                }
                #endregion

                // Reached with a null order when the selection is neither a linked order nor a
                // file, and then nothing happens.
                if (changeOrder != null)
                {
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
                            // Only the first grid among the view's direct child controls is
                            // focused; nested controls are not searched.
                            break;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                // Any failure, including one from the service lookup, is shown in an error dialog
                // rather than thrown.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Hidden and disabled by default, so a disabled change order feature hides the command
            // completely.
            commandState.Visible = false;
            commandState.Enabled = false;

            if (!ItemCOUIEnablementCache.Instance.COEnabled)
                return;

            // Once change orders are enabled the command stays visible and only Enabled depends on
            // the selection below.
            commandState.Visible = true;

            #region Check the current selection set
            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

            // If the current Selection set is null no command to be executed
            if ((selectionSet == null) ||
                (selectionSet.Objects.Count != 1))
                return;

            // Check the type of object passed.
            IExplorerObject selectedObject = selectionSet.GetSingleSelection();
            // Only a FileLinkedChangeOrder enables the command; a plain file or file version
            // leaves it disabled here.
            if (selectedObject is FileLinkedChangeOrder)
            {
                commandState.Enabled = true;
            }
            #endregion
        }
    } // class GoToCOFromFileCommand
} // namespace Connectivity.Explorer.ChangeOrderFW
