using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Connectivity.Explorer.Framework
{
    /// <summary> A context menu built from a menu entry of a command configuration. </summary>
    public partial class ExplorerContextMenu : PopupMenu
    {
        public ExplorerContextMenu(BarManager manager)
            : base(manager)
        {
        }

        /// <summary> Told the selected object before the menu opens, so a plug-in can adjust its entries. </summary>
        public delegate void PreShowPopupHandler(ExplorerContextMenu contextMenu, IExplorerObject selectedObject);

        public event PreShowPopupHandler PreShowPopup;

        private void OnPreShowPopup(IExplorerObject selectedObject)
        {
            PreShowPopup?.Invoke(this, selectedObject);
        }

        /// <summary> The popup menu that is shown. </summary>
        public PopupMenu Popup
        {
            get { return this; }
        }
    }

    public partial class CommandManager
    {
        /// <summary> The bar manager of the main window, which holds its toolbars. </summary>
        public BarManager Manager
        {
            get
            {
                if (m_barManager != null)
                    return m_barManager;
                ExplorerApp app = ExplorerApp.Application;
                return app == null || app.ExplorerForm == null ? null : app.ExplorerForm.BarManager;
            }
        }

        /// <summary> Fills the bar with a button per command of the configuration's menu entry; a click runs the command. </summary>
        public void PopulateToolbar(Bar bar, CommandConfiguration configuration, string toolbarId)
        {
            foreach (BarItem item in m_barManager != null ? CreateContextItems(configuration, toolbarId) : CreateItems(Manager, configuration, toolbarId))
                bar.AddItem(item);
        }

        /// <summary> A context menu of the form with an item per command of the configuration's menu entry. </summary>
        public static ExplorerContextMenu CreateContextMenu(ExplorerForm form, CommandConfiguration configuration, string menuId)
        {
            BarManager manager = form == null ? null : form.BarManager;
            ExplorerContextMenu menu = new ExplorerContextMenu(manager) { Configuration = configuration, MenuId = menuId };
            foreach (BarItem item in CreateItems(manager, configuration, menuId, menu))
                menu.AddItem(item);
            return menu;
        }

        private static System.Collections.Generic.List<BarItem> CreateItems(BarManager manager, CommandConfiguration configuration, string menuId, ExplorerContextMenu contextMenu = null)
        {
            CommandConfiguration.MenuItem menu = configuration == null ? null : configuration.FindMenu(menuId);
            return menu == null ? new System.Collections.Generic.List<BarItem>() : CreateItems(manager, configuration, menu, contextMenu);
        }

        private static System.Collections.Generic.List<BarItem> CreateItems(BarManager manager, CommandConfiguration configuration, CommandConfiguration.MenuItem menu, ExplorerContextMenu contextMenu)
        {
            System.Collections.Generic.List<BarItem> items = new System.Collections.Generic.List<BarItem>();
            foreach (CommandConfiguration.MenuItem menuItem in menu.MenuItems)
            {
                CommandConfiguration.Command command = menuItem.CommandID == null ? null : configuration.FindCommand(menuItem.CommandID);
                if (command == null)
                    continue;
                string commandId = command.ID;
                if (command.Handler != null && typeof(GotoCommand).IsAssignableFrom(command.HandlerType))
                {
                    BarEditItem box = CreateGotoItem(manager, command);
                    items.Add(box);
                    if (contextMenu == null)
                        s_toolbarItems.Add(System.Tuple.Create((BarItem)box, configuration, commandId));
                    continue;
                }
                if (menuItem.MenuItems.Count > 0)
                {
                    // A command heading entries of its own opens them, each shown and enabled as its command's state says.
                    BarSubItem header = new BarSubItem { Caption = command.Text, Name = commandId, Hint = command.Hint };
                    if (manager != null)
                        manager.Items.Add(header);
                    System.Collections.Generic.List<BarItem> entries = CreateItems(manager, configuration, menuItem, contextMenu);
                    foreach (BarItem entry in entries)
                        header.LinksPersistInfo.Add(new LinkPersistInfo(entry));
                    if (contextMenu != null)
                        header.Popup += (s, e) => entries.ForEach(entry => UpdateItemState(entry, configuration, entry.Name, contextMenu.PopupContext ?? ExplorerCommandContext.Current()));
                    else
                        s_toolbarItems.Add(System.Tuple.Create((BarItem)header, configuration, commandId));
                    items.Add(header);
                    continue;
                }
                BarButtonItem item = new BarButtonItem(manager, command.Text) { Name = commandId, Hint = command.Hint };
                item.ItemClick += (s, e) => RunCommand(configuration, commandId, contextMenu);
                items.Add(item);
                if (contextMenu == null)
                    s_toolbarItems.Add(System.Tuple.Create((BarItem)item, configuration, commandId));
            }
            return items;
        }

        /// <summary> The main window's toolbar buttons with their commands, shown and enabled as the commands' OnUpdate says. </summary>
        private static readonly System.Collections.Generic.List<System.Tuple<BarItem, CommandConfiguration, string>> s_toolbarItems = new System.Collections.Generic.List<System.Tuple<BarItem, CommandConfiguration, string>>();

        /// <summary> Shows and enables each toolbar button as its command's OnUpdate sets for the current selection. </summary>
        public static void UpdateToolbarStates()
        {
            foreach (System.Tuple<BarItem, CommandConfiguration, string> entry in s_toolbarItems)
                UpdateItemState(entry.Item1, entry.Item2, entry.Item3, ExplorerCommandContext.Current());
        }

        /// <summary> Shows, enables and checks the item as its command's OnUpdate (of the handler given, else the item's own) sets in the context (a command whose update fails is disabled). </summary>
        internal static void UpdateItemState(BarItem item, CommandConfiguration configuration, string commandId, ExplorerCommandContext context, ExplorerCommand handler = null)
        {
            ExplorerCommand.CommandState state = new ExplorerCommand.CommandState();
            try
            {
                state = (handler ?? item.Tag as ExplorerCommand ?? configuration.FindCommand(commandId).CreateHandler()).GetState(context);
            }
            catch (System.Exception)
            {
                state.Visible = true;
            }
            item.Visibility = state.Visible ? BarItemVisibility.Always : BarItemVisibility.Never;
            item.Enabled = state.Enabled;
            BarButtonItem button = item as BarButtonItem;
            if (button != null && state.Checked)
                button.ButtonStyle = BarButtonStyle.Check;
            if (button != null)
                button.Down = state.Checked;
        }

        /// <summary> The box of a go-to command, whose one handler holds the box's list: a name entered or picked in the box runs the command on it. </summary>
        private static BarEditItem CreateGotoItem(BarManager manager, CommandConfiguration.Command command)
        {
            DevExpress.XtraEditors.Repository.RepositoryItemComboBox combo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            GotoCommand handler = (GotoCommand)System.Activator.CreateInstance(command.HandlerType, combo);
            BarEditItem item = new BarEditItem { Name = command.ID, Hint = command.Hint, Edit = combo, Tag = handler };
            if (manager != null)
                manager.Items.Add(item);
            item.EditValueChanged += (s, e) =>
            {
                handler.Text = item.EditValue as string;
                RunCommand(handler, null);
            };
            return item;
        }

        private static void RunCommand(CommandConfiguration configuration, string commandId, ExplorerContextMenu contextMenu = null)
        {
            CommandConfiguration.Command command = configuration.FindCommand(commandId);
            ExplorerCommand handler = command == null ? null : command.CreateHandler();
            if (handler != null)
                RunCommand(handler, contextMenu);
        }

        private static void RunCommand(ExplorerCommand handler, ExplorerContextMenu contextMenu)
        {
            try
            {
                // A menu shown for a control's own selection runs its commands on that selection;
                // a command runs only when its OnUpdate leaves it visible and enabled.
                ExplorerCommandContext context = contextMenu != null && contextMenu.PopupContext != null ? contextMenu.PopupContext : ExplorerCommandContext.Current();
                ExplorerCommand.CommandState state = new ExplorerCommand.CommandState();
                handler.OnUpdate(context, ref state);
                if (state.Visible && state.Enabled)
                    handler.Run(context);
            }
            catch (System.Exception e)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e.Message, Application.ProductName);
            }
        }
    }
}
