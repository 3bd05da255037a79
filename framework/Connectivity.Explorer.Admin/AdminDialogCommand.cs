using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Admin
{
    /// <summary> Opens the administration dialog over the main window. </summary>
    public class AdminDialogCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            using (AdminDialog dialog = new AdminDialog())
                dialog.ShowDialog(ExplorerApp.Application.ExplorerForm);
        }
    }
}
