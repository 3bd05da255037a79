using Connectivity.Explorer.Framework;

namespace Connectivity.Application.VaultBase
{
    /// <summary> Signs out of the vault; enabled while someone is signed in. </summary>
    public class SignOutCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            ((ApplicationClass)ExplorerApp.Application).SignOut();
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = ExplorerApp.Application.GetVdfConnection() != null;
        }
    }
}
