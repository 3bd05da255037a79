using Connectivity.Explorer.Framework;
using System;
using System.Linq;

namespace Connectivity.Explorer.Item
{
    /// Menu to provide navigation from one form to another
    /// The form "navigation" includes replacing the active form with anohter, or
    /// creating a new one
    [AssociatedObjectType(Type=(typeof(ItemRevisionExplorerObject)))]
    public class GotoMenuCommand : ItemRevCommandBase
    {
        public GotoMenuCommand()
            : base()
        { }

        public override void OnExecute(ExplorerCommandContext context)
        {

        }

        /// <summary>
        /// Valid only for a single selection that contains no BOM component.
        /// </summary>
        private bool CommonValidate(ExplorerCommandContext context)
        {
            var selectionSet = context.CurrentSelectionSet;

            // Can only handle one item at a time.
            if (selectionSet == null || selectionSet.Objects.Count != 1 || SelectionContainsBOMComponents(context))
            {
                return false;
            }

            return true;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Always visible so the menu keeps its place; only enablement depends on the
            // selection.
            commandState.Visible = true;
            commandState.Enabled = CommonValidate(context);
        }

    }
}
