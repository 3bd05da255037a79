using System;
using DevExpress.XtraBars;

namespace Connectivity.Explorer.Framework
{
    public partial class ExplorerContextMenu
    {
        private ExplorerCommand m_defaultCommand;

        /// <summary> The configuration and menu entry the menu was made from (null for a menu built in code). </summary>
        public CommandConfiguration Configuration { get; set; }

        public string MenuId { get; set; }

        /// <summary> Adds an entry that runs the command (on the popup's selection); a default entry is what a double-click runs. </summary>
        public void AddCommand(string text, bool isDefault, ExplorerCommand command)
        {
            BarButtonItem item = new BarButtonItem(Manager, text);
            item.ItemClick += (sender, e) =>
            {
                if (PopupContext != null)
                    command.Run(PopupContext);
                else
                    command.Execute();
            };
            AddItem(item);
            if (isDefault)
                m_defaultCommand = command;
        }

        /// <summary> The command a double-click runs: the entry added as default, else the first command of the menu's configuration; null when there is none. </summary>
        public ExplorerCommand GetDefaultCommand()
        {
            if (m_defaultCommand != null)
                return m_defaultCommand;
            CommandConfiguration.MenuItem menu = Configuration == null || MenuId == null ? null : Configuration.FindMenu(MenuId);
            if (menu == null)
                return null;
            foreach (CommandConfiguration.MenuItem menuItem in menu.MenuItems)
            {
                CommandConfiguration.Command command = menuItem.CommandID == null ? null : Configuration.FindCommand(menuItem.CommandID);
                ExplorerCommand handler = command == null ? null : command.CreateHandler();
                if (handler != null)
                    return handler;
            }
            return null;
        }
    }
}
