using DevExpress.XtraBars;

namespace Connectivity.Explorer.Framework
{
    public partial class CommandManager
    {
        /// <summary>
        /// The main window's bar item of a command, by the command's id: the one the bar manager
        /// holds under that name, else a new one made from the command's text and hint; null when
        /// the configuration has no such command.
        /// </summary>
        public BarItem FindBarItem(string commandId)
        {
            BarManager manager = Manager;
            if (manager != null)
            {
                foreach (BarItem item in manager.Items)
                {
                    if (item.Name == commandId)
                        return item;
                }
            }
            CommandConfiguration.Command command = m_configuration == null ? null : m_configuration.FindCommand(commandId);
            if (command == null)
                return null;
            return new BarButtonItem(manager, command.Text) { Name = commandId, Hint = command.Hint, Tag = commandId };
        }
    }
}
