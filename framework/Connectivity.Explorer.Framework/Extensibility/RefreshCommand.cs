/*
 * Refreshes the context's active control when it is an explorer control.
 */
namespace Connectivity.Explorer.Framework
{
    /// <summary> Reloads the main view. </summary>
    public class RefreshCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            // A null context, or a control of another kind, leaves nothing to refresh.
            IExplorerControl control = context == null ? null : context.ActiveControl as IExplorerControl;
            if (control != null)
                control.Refresh();
        }
    }
}
