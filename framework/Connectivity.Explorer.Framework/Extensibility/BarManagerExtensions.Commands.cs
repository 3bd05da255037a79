using DevExpress.XtraBars;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The commands behind a bar manager's items. </summary>
    public static class BarManagerCommandExtensions
    {
        /// <summary> A new handler of the application's command with that id, or null when the configuration has none. </summary>
        public static ExplorerCommand FindExplorerCommand(this BarManager manager, string commandId)
        {
            return new CommandManager(manager).FindExplorerCommand(commandId);
        }
    }
}
