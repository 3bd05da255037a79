/*
 * Adds an explorer shortcut for one selected change order object. OnUpdate always makes the
 * command visible and enables it only for exactly one selected COMaster or
 * ChangeOrderExplorerObject. OnExecute builds the Shortcut from the selected COMaster on its own,
 * or pairs a new COMaster with the selected object, unwrapping a FileLinkedChangeOrder to its
 * change order first.
 */
using System;

using Autodesk.DataManagement.Client.Framework.Forms;

using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.ShortcutMgr;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(Connectivity.Explorer.ChangeOrderObjects.ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class CreateCOShortcutCommand : ExplorerCommand
    {
        public CreateCOShortcutCommand()
        {
        }

        /// <summary>
        /// Builds the shortcut for the single selection and registers it; errors are shown to the
        /// user.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                IExplorerObject selectedObj = context.CurrentSelectionSet.GetSingleSelection();

                if (selectedObj == null)
                {
                    return;
                }

                Shortcut shortcut;
                if (selectedObj is COMaster)
                {
                    // A COMaster is passed as the tree node, with no object under it.
                    shortcut = new Shortcut(selectedObj as Connectivity.Explorer.Framework.IExplorerTreenode, null);
                }
                else if (selectedObj is FileLinkedChangeOrder)
                {
                    // A file-linked entry is unwrapped to its change order; without one no
                    // shortcut is added.
                    ChangeOrder changeOrder = ((FileLinkedChangeOrder)selectedObj).ChangeOrder;
                    if (changeOrder == null)
                    {
                        return;
                    }
                    shortcut = new Shortcut(
                        new COMaster(),
                        new ChangeOrderExplorerObject(changeOrder));
                }
                else
                {
                    shortcut = new Shortcut(
                        new COMaster(),
                        selectedObj);
                }

                ExplorerApp.ShortcutMgr.AddShortcutNode(shortcut);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }

        /// <summary>
        /// Visibility is always set, while Enabled is only ever switched on here, never off.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;

            // Empty or multiple selections leave the command as it arrived.
            if (context.CurrentSelectionSet == null
                || context.CurrentSelectionSet.Objects.Count != 1)
            {
                return;
            }

            IExplorerObject obj = context.CurrentSelectionSet.GetSingleSelection();

            if (obj is COMaster || obj is ChangeOrderExplorerObject)
            {
                commandState.Enabled = true;
            }
        }
    }
}
