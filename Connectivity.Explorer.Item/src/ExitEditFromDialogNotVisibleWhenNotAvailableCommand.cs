/*
 * Shows the reverse of the exit-edit availability: hidden when no form is found or the dialog is
 * in a create or edit context, and shown enabled only outside both. OnExecute is not overridden
 * here, so running it does what EditFromDialogCommand does.
 */
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    public class ExitEditFromDialogNotVisibleWhenNotAvailableCommand : EditFromDialogCommand
    {
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            var form = GetForm(context);
            if (form == null)
            {
                commandState.Visible = false;
                return;
            }
            if (IsInCreateContext(context))
            {
                commandState.Enabled = false;
            }
            else if (IsInEditContext(context))
            {
                commandState.Enabled = false;
            }
            else
            {
                commandState.Enabled = true;
                commandState.Visible = true;
                return;
            }
            commandState.Visible = commandState.Enabled;
        }
    }
}
