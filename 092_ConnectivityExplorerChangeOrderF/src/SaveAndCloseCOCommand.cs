using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// SaveAndCloseCOCommand Command from Explorer
    /// </summary>
    /// 
    public class SaveAndCloseCOCommand : ExplorerCommand
    {
        /// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context"></param>
        public override void OnExecute(ExplorerCommandContext context)
        {

        }

        /// <summary>
        /// Updates the state of the command.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="commandState">State of the command.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            // Always visible and enabled, but OnExecute does nothing.
            commandState.Visible = true;
            commandState.Enabled = true;
        }
    }
}
