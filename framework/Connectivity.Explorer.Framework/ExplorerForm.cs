using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The main window: menu from the "MainMenu" of the command configuration, a toolbar of fixed
    /// items, the navigation pane on the left, the main view of the open object and the detail
    /// tabs of the selection below it.
    /// </summary>
    public partial class ExplorerForm : XtraForm
    {
        /// <summary> The fixed items of the main window, each run by a command the application sets. </summary>
        public enum FrameworkItem
        {
            SignIn,
            SignOut,
            Open,
            UserProfile,
            LoginUserProperty,
        }

        private readonly ExplorerApp m_app;
        private readonly Dictionary<FrameworkItem, ExplorerCommand> m_itemCommands = new Dictionary<FrameworkItem, ExplorerCommand>();
        private readonly Dictionary<ToolStripMenuItem, string> m_menuCommands = new Dictionary<ToolStripMenuItem, string>();
        private readonly ListView m_properties;
        private ExplorerTreeView m_navigationTree;

        public ExplorerForm(ExplorerApp app)
        {
            m_app = app;
            Name = "ExplorerForm";
            Text = app.Title;
            Icon = app.Icon;
            Width = 1000;
            Height = 700;
            StartPosition = FormStartPosition.CenterScreen;
            // Made before the views are bound: under Mono a binding context made later (when a
            // detail tab first asks for one) rebinds the main view and clears its selection.
            BindingContext = new BindingContext();

            SplitContainer main = new SplitContainer { Dock = DockStyle.Fill };
            SplitContainer right = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            Load += (s, e) =>
            {
                main.SplitterDistance = 250;
                right.SplitterDistance = right.Height * 2 / 3;
            };
            ExplorerNavPanel = main.Panel1;
            ExplorerViewPanel = right.Panel1;
            NavigationControl = new ExplorerNavBarControl { Name = "NavigationControl", Dock = DockStyle.Fill };
            ExplorerNavPanel.Controls.Add(NavigationControl);
            main.Panel2.Controls.Add(right);

            PreviewTabs = new XtraTabControl { Name = "PreviewControl", Dock = DockStyle.Fill };
            XtraTabPage general = new XtraTabPage("General") { Name = "GeneralTab" };
            m_properties = new ListView { Name = "Properties", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            m_properties.Columns.Add("Property", 150);
            m_properties.Columns.Add("Value", 300);
            general.Controls.Add(m_properties);
            PreviewTabs.TabPages.Add(general);
            PreviewTabs.SelectedPageChanged += (s, e) => ActivateEntityTab();
            right.Panel2.Controls.Add(PreviewTabs);

            MainMenu = new MenuStrip { Name = "MainMenu" };
            Toolbar = new ToolStrip { Name = "Toolbar" };
            foreach (FrameworkItem item in Enum.GetValues(typeof(FrameworkItem)))
            {
                ToolStripButton button = new ToolStripButton(ItemText(item)) { Name = item.ToString(), Visible = false, Tag = item };
                button.Click += (s, e) => RunCommand(m_itemCommands[(FrameworkItem)((ToolStripItem)s).Tag]);
                Toolbar.Items.Add(button);
            }
            ExplorerStatusBar = new StatusStrip { Name = "ExplorerStatusBar" };
            ExplorerStatusBar.Items.Add(new ToolStripStatusLabel { Name = "Status" });

            Controls.Add(main);
            Controls.Add(Toolbar);
            Controls.Add(MainMenu);
            Controls.Add(ExplorerStatusBar);
            MainMenuStrip = MainMenu;
            WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        public MenuStrip MainMenu { get; private set; }

        public ToolStrip Toolbar { get; private set; }

        public Panel ExplorerNavPanel { get; private set; }

        public ExplorerNavBarControl NavigationControl { get; private set; }

        public Panel ExplorerViewPanel { get; private set; }

        /// <summary> The control showing the open object's contents. </summary>
        public IExplorerControl ViewControl { get; private set; }

        /// <summary> The object whose contents the main view shows. </summary>
        public IExplorerObject CurrentObject { get; private set; }

        /// <summary> The detail tabs of the selection. </summary>
        public XtraTabControl PreviewTabs { get; private set; }

        /// <summary> The selected object's preview view (its type's); null while the General page shows. </summary>
        public IExplorerControl PreviewControl
        {
            get { return m_previewView; }
        }

        public StatusStrip ExplorerStatusBar { get; private set; }

        /// <summary> Fills the main menu from the "MainMenu" entry of the application's command configuration. </summary>
        public void BuildMenus()
        {
            MainMenu.Items.Clear();
            m_menuCommands.Clear();
            CommandConfiguration.MenuItem menu = m_app.CommandConfiguration.FindMenu("MainMenu");
            if (menu != null)
                AddMenuItems(MainMenu.Items, menu.MenuItems);
        }

        public void SetFrameworkItemCommand(FrameworkItem item, ExplorerCommand command)
        {
            if (command == null)
                m_itemCommands.Remove(item);
            else
                m_itemCommands[item] = command;
            UpdateCommandStates();
        }

        /// <summary> Shows the object's contents in the main view; tree is the navigation tree it was chosen in. </summary>
        public void Navigate(IExplorerObject explorerObject, ExplorerTreeView tree)
        {
            m_navigationTree = tree;
            IExplorerObjectType type = m_app.ExplorerTypeManager.GetObjectType(explorerObject);
            IViewProvider provider = type == null ? null : type.ContentViewProvider(explorerObject);
            IExplorerControl control = provider == null ? null : provider.Control;
            // The shown view is deactivated also when it is activated again (for the same or another object), so each activation has its deactivation.
            if (ViewControl != null)
            {
                ViewControl.Deactivate();
                if (ViewControl.SelectionProvider != null)
                    ViewControl.SelectionProvider.SelectionChanged -= OnViewSelectionChanged;
                if (ViewControl != control)
                    ExplorerViewPanel.Controls.Clear();
            }
            ViewControl = control;
            CurrentObject = explorerObject;
            if (control != null)
            {
                // The view's selection shows in the detail pane.
                if (control.SelectionProvider != null)
                {
                    control.SelectionProvider.SelectionChanged -= OnViewSelectionChanged;
                    control.SelectionProvider.SelectionChanged += OnViewSelectionChanged;
                }
                Control view = (Control)control;
                view.Dock = DockStyle.Fill;
                if (!ExplorerViewPanel.Controls.Contains(view))
                    ExplorerViewPanel.Controls.Add(view);
                control.Activate(explorerObject);
            }
            // The detail pane shows the selection the view opened with (a list focuses its first row).
            ShowDetails(control == null ? null : control.SelectionSet);
            ExplorerStatusBar.Items["Status"].Text = explorerObject == null ? string.Empty : explorerObject.Name;
        }

        private void OnViewSelectionChanged(object sender, EventArgs e)
        {
            ShowDetails(ViewControl.SelectionSet);
            CommandManager.UpdateToolbarStates();
        }

        /// <summary> Opens an object listed in the main view: its node in the navigation tree when it has one. </summary>
        public void OpenObject(IExplorerObject explorerObject)
        {
            if (m_navigationTree == null || !m_navigationTree.SelectChild(explorerObject))
                Navigate(explorerObject, m_navigationTree);
        }

        /// <summary> Shows the single selected object's preview view (ShowPreview) or the public properties of its server object in the General tab. </summary>
        public void ShowDetails(ExplorerSelectionSet selection)
        {
            if (Disposing)
                return; // a view's grid drops its selection while the window is disposed
            m_properties.Items.Clear();
            IExplorerObject selected = selection == null ? null : selection.GetSingleSelection();
            ShowPreview(selected);
            object contained = selected is IServerObjectHolder ? ((IServerObjectHolder)selected).ServerObject : selected == null ? null : selected.ContainedObject;
            if (contained == null)
                return;
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(contained))
            {
                object value = property.GetValue(contained);
                m_properties.Items.Add(new ListViewItem(new[] { property.Name, value == null ? string.Empty : value.ToString() }));
            }
        }

        /// <summary> Reloads the navigation pane (and with it the main view) and the command states. </summary>
        public void RefreshForm()
        {
            Navigate(null, null);
            NavigationControl.RefreshControls();
            UpdateCommandStates();
        }

        /// <summary> Reloads what the main view shows of the current object, and the command states, as a command's changes need. </summary>
        public void RefreshView()
        {
            if (ViewControl != null)
                ViewControl.Refresh();
            UpdateCommandStates();
        }

        /// <summary> Enables and shows the toolbar items as their commands say. </summary>
        public void UpdateCommandStates()
        {
            foreach (FrameworkItem item in Enum.GetValues(typeof(FrameworkItem)))
            {
                ToolStripItem button = Toolbar.Items[item.ToString()];
                ExplorerCommand command;
                if (!m_itemCommands.TryGetValue(item, out command))
                {
                    button.Visible = false;
                    continue;
                }
                ExplorerCommand.CommandState state = command.GetState();
                button.Visible = state.Visible;
                button.Enabled = state.Enabled;
            }
            CommandManager.UpdateToolbarStates();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && !m_app.OnApplicationExiting())
                e.Cancel = true;
        }

        private void AddMenuItems(ToolStripItemCollection items, List<CommandConfiguration.MenuItem> menuItems)
        {
            foreach (CommandConfiguration.MenuItem menuItem in menuItems)
            {
                if (menuItem.CommandID == null)
                {
                    ToolStripMenuItem header = new ToolStripMenuItem(menuItem.Header) { Name = menuItem.ID };
                    header.DropDownOpening += (s, e) => UpdateMenuStates(((ToolStripMenuItem)s).DropDownItems);
                    AddMenuItems(header.DropDownItems, menuItem.MenuItems);
                    items.Add(header);
                    continue;
                }
                CommandConfiguration.Command command = m_app.CommandConfiguration.FindCommand(menuItem.CommandID);
                if (command == null)
                    continue;
                ToolStripMenuItem entry = new ToolStripMenuItem(command.Text) { Name = command.ID, ToolTipText = command.Hint };
                entry.Click += (s, e) => RunCommand(m_app.CommandConfiguration.FindCommand(m_menuCommands[(ToolStripMenuItem)s]).CreateHandler());
                m_menuCommands[entry] = command.ID;
                items.Add(entry);
                if (menuItem.MenuItems.Count > 0)
                {
                    // A command heading entries of its own opens them, as a header does.
                    entry.DropDownOpening += (s, e) => UpdateMenuStates(((ToolStripMenuItem)s).DropDownItems);
                    AddMenuItems(entry.DropDownItems, menuItem.MenuItems);
                }
            }
        }

        private void UpdateMenuStates(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem entry = item as ToolStripMenuItem;
                string commandId;
                if (entry == null || !m_menuCommands.TryGetValue(entry, out commandId))
                    continue;
                ExplorerCommand.CommandState state = m_app.CommandConfiguration.FindCommand(commandId).CreateHandler().GetState();
                entry.Visible = state.Visible;
                entry.Enabled = state.Enabled;
                entry.Checked = state.Checked;
            }
        }

        private void RunCommand(ExplorerCommand command)
        {
            try
            {
                command.Execute();
            }
            catch (Exception e)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e.Message, Text);
            }
            if (!IsDisposed)
                UpdateCommandStates();
        }

        private static string ItemText(FrameworkItem item)
        {
            switch (item)
            {
                case FrameworkItem.SignIn: return "Sign In";
                case FrameworkItem.SignOut: return "Sign Out";
                case FrameworkItem.UserProfile: return "My Profile";
                case FrameworkItem.LoginUserProperty: return "User";
                default: return item.ToString();
            }
        }
    }
}
