using System;
using System.Collections.Generic;
using DevExpress.XtraBars;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The command manager of a dialog with its own menus and tool bars: its bar manager holds
    /// the bar items, and the commands run from them are handed the dialog's dynamic context
    /// (such as the edit dialog they work on).
    /// </summary>
    public partial class CommandManager : IDisposable
    {
        private readonly BarManager m_barManager;
        private readonly Dictionary<string, object> m_dynamicContext = new Dictionary<string, object>();
        private readonly List<BarItem> m_items = new List<BarItem>();
        private ActiveControlObject m_dialogControl;

        public CommandManager(BarManager barManager)
            : this(ExplorerApp.Application == null ? null : ExplorerApp.Application.CommandConfiguration)
        {
            m_barManager = barManager;
        }

        /// <summary> Values handed by name to each command run from this manager's bar items. </summary>
        public Dictionary<string, object> DynamicContext
        {
            get { return m_dynamicContext; }
        }

        /// <summary> Fills the menu bar with an item per command of the configuration's menu entry. </summary>
        public void PopulateMenu(Bar bar, CommandConfiguration configuration, string menuId)
        {
            foreach (BarItem item in CreateContextItems(configuration, menuId))
                bar.AddItem(item);
        }

        /// <summary> Items of the configuration's menu entry whose commands run with this manager's dynamic context. </summary>
        private List<BarItem> CreateContextItems(CommandConfiguration configuration, string menuId)
        {
            CommandConfiguration.MenuItem menu = configuration == null ? null : configuration.FindMenu(menuId);
            System.Windows.Forms.Application.Idle -= UpdateItemStates;
            System.Windows.Forms.Application.Idle += UpdateItemStates;
            return menu == null ? new List<BarItem>() : CreateContextItems(configuration, menu);
        }

        /// <summary>
        /// Shows and enables each item of the dialog's bars as its command's OnUpdate sets in the dialog's context, as the main
        /// window's toolbars are, with the handler its clicks run, for the dialog's control that last had the focus (a save can leave the focus
        /// elsewhere; an item given a handler of its own by SetCommand keeps its state).
        /// </summary>
        private void UpdateItemStates(object sender, EventArgs e)
        {
            System.Windows.Forms.Control dialog = m_barManager == null ? null : m_barManager.Form;
            if (dialog != null && dialog.ContainsFocus)
                m_dialogControl = ExplorerCommandContext.Current().ActiveControl;
            if (m_dialogControl == null)
                return;
            ExplorerCommandContext context = WithDynamicContext(new ExplorerCommandContext(m_dialogControl, m_dialogControl.SelectionSet));
            foreach (BarItem item in m_items)
            {
                if (item.Tag is string)
                    UpdateItemState(item, m_configuration, (string)item.Tag, context, FindExplorerCommand((string)item.Tag));
            }
        }

        /// <summary> The context with this manager's dynamic context handed on. </summary>
        private ExplorerCommandContext WithDynamicContext(ExplorerCommandContext context)
        {
            foreach (KeyValuePair<string, object> pair in m_dynamicContext)
                context.DynamicContext[pair.Key] = pair.Value;
            return context;
        }

        /// <summary> An item per command of the menu entry, and a sub-menu per header in it. </summary>
        private List<BarItem> CreateContextItems(CommandConfiguration configuration, CommandConfiguration.MenuItem menu)
        {
            List<BarItem> items = new List<BarItem>();
            foreach (CommandConfiguration.MenuItem menuItem in menu.MenuItems)
            {
                if (menuItem.CommandID == null && menuItem.Header != null)
                {
                    BarSubItem header = new BarSubItem { Caption = menuItem.Header, Name = menuItem.ID };
                    Manager.Items.Add(header);
                    foreach (BarItem child in CreateContextItems(configuration, menuItem))
                        header.LinksPersistInfo.Add(new LinkPersistInfo(child));
                    items.Add(header);
                    continue;
                }
                CommandConfiguration.Command command = menuItem.CommandID == null ? null : configuration.FindCommand(menuItem.CommandID);
                if (command == null)
                    continue;
                string commandId = command.ID;
                if (menuItem.MenuItems.Count > 0)
                {
                    // A command heading entries of its own opens them, as a header does.
                    BarSubItem entries = new BarSubItem { Caption = command.Text, Name = commandId, Hint = command.Hint, Tag = commandId };
                    Manager.Items.Add(entries);
                    foreach (BarItem child in CreateContextItems(configuration, menuItem))
                        entries.LinksPersistInfo.Add(new LinkPersistInfo(child));
                    items.Add(entries);
                    continue;
                }
                if (command.Editor == "ComboBox")
                {
                    // A box, whose list the dialog fills.
                    BarEditItem box = new BarEditItem { Name = commandId, Hint = command.Hint, Tag = commandId, Edit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox() };
                    Manager.Items.Add(box);
                    items.Add(box);
                    continue;
                }
                BarButtonItem item = new BarButtonItem(Manager, command.Text) { Name = commandId, Hint = command.Hint, Tag = commandId };
                item.ItemClick += (s, e) => RunWithContext((string)e.Item.Tag);
                items.Add(item);
                m_items.Add(item);
            }
            return items;
        }

        private void RunWithContext(string commandId)
        {
            ExplorerCommand handler = FindExplorerCommand(commandId);
            if (handler == null)
                return;
            // The dialog's active control (the dialog, or a pane of it that has the focus) is what its commands work on;
            // a click on its bar activates the dialog first, as the system does, giving the focus back to its control that had it.
            System.Windows.Forms.ContainerControl dialog = m_barManager == null ? null : m_barManager.Form as System.Windows.Forms.ContainerControl;
            if (dialog != null && !dialog.ContainsFocus)
                (dialog.ActiveControl ?? dialog).Focus();
            ExplorerCommandContext context = WithDynamicContext(ExplorerCommandContext.Current());
            try
            {
                // As on the main window's toolbars, a command runs only when its OnUpdate leaves it visible and enabled.
                ExplorerCommand.CommandState state = handler.GetState(context);
                if (state.Visible && state.Enabled)
                    handler.Run(context);
            }
            catch (Exception e)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e.Message, System.Windows.Forms.Application.ProductName);
            }
        }

        public void Dispose()
        {
            System.Windows.Forms.Application.Idle -= UpdateItemStates;
            m_dynamicContext.Clear();
        }
    }
}
