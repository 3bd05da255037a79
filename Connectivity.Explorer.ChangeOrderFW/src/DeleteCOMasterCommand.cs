/*
 * Defines a delete command for change order masters that is always shown but never enabled, and
 * whose execute method does nothing.
 */
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class DeleteCOMasterCommand : ExplorerCommand
    {
        public DeleteCOMasterCommand()
        {}
     
        public override void OnExecute(ExplorerCommandContext context)
        {   
        }
     
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;

            commandState.Enabled = false;
        }
    }
}
