namespace Connectivity.Explorer.Framework
{
    /// <summary>A command that is shown, and can run, only while the explorer is signed in to a vault.</summary>
    public abstract class VaultVisibilityCommand : ExplorerCommand
    {
        /// <summary> Whether the application is signed in to a vault. </summary>
        public static bool IsConnected()
        {
            return ExplorerApp.Application != null && ExplorerApp.Application.GetVdfConnection() != null;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            bool signedIn = ExplorerApp.Application != null && ExplorerApp.Application.GetVdfConnection() != null;
            commandState.Visible = signedIn;
            commandState.Enabled = signedIn;
        }
    }
}
