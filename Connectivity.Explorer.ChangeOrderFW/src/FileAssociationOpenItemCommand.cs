/*
 * Open-item command whose target is the item revision of a single selected item revision object.
 * The command is visible and enabled exactly when such a revision is found, without checking the
 * active control or whether items are enabled.
 */
using System;

using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;
using Connectivity.Explorer.Item;

namespace Connectivity.Explorer.ChangeOrderFW
{
	[AssociatedObjectType(Type=typeof(ItemRevisionExplorerObject))]
	public class FileAssociationOpenItemCommand : COOpenItemCommand
	{
        /// <summary>
        /// Returns null for no selection, several selected objects or one that is not an item
        /// revision explorer object.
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

		public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
		{
            commandState.Visible = false;
            commandState.Enabled = false;

            #region Get the selected item revision
            ItemRevision itemRevisionToUse = GetSingleSelectedItemRevision(context);
            #endregion

            // Both flags follow the same test; for example, two selected rows give null and hide
            // the command.
            commandState.Visible = (itemRevisionToUse != null);
            commandState.Enabled = (itemRevisionToUse != null);
		}
	} // class FileAssociationOpenItemCommand
} // namespace Connectivity.Explorer.ChangeOrderFW
