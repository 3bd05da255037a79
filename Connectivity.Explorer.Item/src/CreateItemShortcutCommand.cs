/*
 * Pins the single selected item to the explorer's shortcut list. OnUpdate shows the command and
 * enables it from IsSingleSelectedItemRev_NotUncommitted on the current selection. OnExecute
 * builds a Shortcut in one of two ways, depending on whether the selection is an item master or an
 * item revision, then hands it to the shortcut manager. Any exception is shown in an error dialog
 * instead of propagating.
 */
using System;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.ShortcutMgr;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.Item
{
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class CreateItemShortcutCommand : ItemRevCommandBase
    {
        public CreateItemShortcutCommand()
            : base()
        {
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = IsSingleSelectedItemRev_NotUncommitted(context.CurrentSelectionSet);
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                Connectivity.Explorer.Framework.ShortcutMgr.Shortcut shortcutNode = null;
                IExplorerObject eo = context.CurrentSelectionSet.GetSingleSelection();                

                // If we do a right click on the explorer and we click on top of a Master, the result 
                // must be another Master.

                // Here, when a master is selected we can be sure of having only one master selected at a time.
                if (eo is Connectivity.Explorer.Item.ItemMaster)
                {
                    // A selected master is already a tree node, so it becomes the shortcut's node
                    // directly, with no revision object attached.
                    shortcutNode = new Connectivity.Explorer.Framework.ShortcutMgr.Shortcut(eo as IExplorerTreenode, null);
                }
                else
                {
                    ItemDataMgr itemData = new ItemDataMgr();
                    // Resolves the item revision behind the single selection; when it yields null
                    // no shortcut is created and nothing is added.
                    Connectivity.Explorer.Item.ItemRevisionExplorerObject obj = GetItemRevFromSingleSel(context, itemData, true, false, string.Empty);

                    if (obj != null)
                    {
                        // For a revision, a fresh ItemMaster serves as the shortcut's node and the
                        // resolved revision object is carried alongside it.
                        shortcutNode = new Connectivity.Explorer.Framework.ShortcutMgr.Shortcut(new ItemMaster(), obj);
                    }
                }

                // The null check covers both a failed revision lookup and any selection that
                // produced no node.
                if (shortcutNode != null)
                {
                    ExplorerApp.ShortcutMgr.AddShortcutNode(shortcutNode);
                }
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }

        }
    }
}
