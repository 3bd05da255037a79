namespace Connectivity.Explorer.Framework
{
    /// <summary> Reloads the main view. </summary>
    public class RefreshCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            if (context != null && context.ActiveControl != null)
                context.ActiveControl.Refresh();
        }
    }
}
