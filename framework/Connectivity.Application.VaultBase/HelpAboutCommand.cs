using Connectivity.Explorer.Framework;

namespace Connectivity.Application.VaultBase
{
    /// <summary> Shows the edition's About dialog. </summary>
    public class HelpAboutCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            ExplorerApp.Application.ShowAboutDialog();
        }
    }
}
