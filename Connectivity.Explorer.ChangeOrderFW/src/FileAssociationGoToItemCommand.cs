/*
 * Go-to-item command for a file's associated items list. It supplies the item revision of a single
 * selected item revision object to the inherited go-to behaviour. It shows itself only when items
 * are enabled, the active control is FileAssociatedItemsControl and such a revision is selected.
 */
using System;

using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Item;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type=typeof(ItemRevisionExplorerObject))]
    public class FileAssociationGoToItemCommand : COGotoItemCommand
    {
        /// <summary>
        /// Returns null for no selection, several selected objects or one object that is not an
        /// item revision explorer object.
        /// </summary>
        protected override ItemRevision GetSingleSelectedItemRevision(ExplorerCommandContext context)
        {
            ItemRevision itemRevisionToUse = null;

            #region Get the selected Item Revision
            if ((context.CurrentSelectionSet != null) &&
                context.CurrentSelectionSet.Objects.Count == 1)
            {
                ItemRevisionExplorerObject itemRevisionExplorerObject =
                    context.CurrentSelectionSet.Objects[0] as ItemRevisionExplorerObject;

                if (itemRevisionExplorerObject != null)
                    itemRevisionToUse = itemRevisionExplorerObject.ItemRevision;
            }
            #endregion

            return itemRevisionToUse;
        }

        #region Event handlers
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Hidden and disabled by default, so every early return leaves the command off.
            commandState.Visible = false;
            commandState.Enabled = false;

            if (!ItemCOUIEnablementCache.Instance.ItemEnabled)
                return;

            #region Check for the File control
            // The command is offered only inside the file's associated items control; in other
            // controls it stays hidden.
            if (context.ActiveControl is FileAssociatedItemsControl)
            {
                #region Get the selected item revision
                ItemRevision itemRevisionToUse = GetSingleSelectedItemRevision(context);
    			if (itemRevisionToUse == null)
    				return;
                #endregion

                commandState.Visible = true;
                commandState.Enabled = true;
            }
            #endregion
        }
        #endregion
    } // class FileAssociationGoToItemCommand
} // namespace Connectivity.Explorer.ChangeOrderFW
