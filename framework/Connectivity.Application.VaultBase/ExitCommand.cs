using Connectivity.Explorer.Framework;

namespace Connectivity.Application.VaultBase
{
    /// <summary> Closes the main window, which ends the application. </summary>
    public class ExitCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            ExplorerApp.Application.ExplorerForm.Close();
        }
    }
}
