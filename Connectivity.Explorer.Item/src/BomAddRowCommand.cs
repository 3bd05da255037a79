using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Only the enabled state is computed here; executing the command does nothing.
    /// </summary>
    public class BOMAddRowCommand : ItemRevCommandBase
    {
        public BOMAddRowCommand()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            // make visible in right click
            commandState.Visible = true;
            commandState.Enabled = false;

            // standard BOM check
            if (!EnableBomEdit(context, false))
                return;

            // BOM specific, must have a single item node or an included component node selected
            RowFlags flags = GetRowFlags(context);
            // At least one of the item or included-component flags must be set on the selected
            // row.
            if (((flags & RowFlags.eItem) != RowFlags.eItem) && ((flags & RowFlags.eIncluded) != RowFlags.eIncluded))
                return;

            // if we made it this far, we can assume its enabled
            commandState.Enabled = true;
        }
    }
}
