/*
 * Enables the ERP export command only while an item revision BOM control is the active control; in
 * every other case it stays visible but disabled, and when that control is active the base export
 * command's update sets the final state.
 */
using System;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    public class BomExportToERPCommand : ExportToERPCommand

    {
        #region IExplorerControlCommand Members

        public override void OnUpdate(ExplorerCommandContext context,
                                      ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            // Starts disabled so that any other active control leaves the command greyed out; only
            // the base update below can change that here.
            commandState.Enabled = false;
            commandState.Checked = false;
			
			var activeControl = context.ActiveControl as ItemRevBomControl;
			if (activeControl == null)
				return;
            base.OnUpdate(context, ref commandState);
        }
        #endregion
    }
}
