using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraNavBar;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The navigation pane of the main window: groups (one shown at a time), each holding panels
    /// of explorer controls such as the folder tree.
    /// </summary>
    public class ExplorerNavBarControl : UserControl
    {
        private readonly NavBarControl m_navBar = new NavBarControl();

        public ExplorerNavBarControl()
        {
            m_navBar.Dock = DockStyle.Fill;
            Controls.Add(m_navBar);
            m_navBar.ActiveGroupChanged += (s, e) => ShowActiveGroupsView();
        }

        /// <summary>
        /// Shows in the main view the object focused in the newly active group's tree, as a focus
        /// change in that tree does (a group visited before keeps its focused node).
        /// </summary>
        private void ShowActiveGroupsView()
        {
            ExplorerForm form = ExplorerApp.Application == null ? null : ExplorerApp.Application.ExplorerForm;
            if (form == null || ActiveGroup == null)
                return;
            foreach (ExplorerCustomNavPane.CustomNavItem item in ActiveGroup.Panels)
            {
                ExplorerTreeView tree = item.ExplorerControl as ExplorerTreeView;
                if (tree != null && tree.FocusedNode != null)
                {
                    form.Navigate(tree.FocusedNode.Tag as IExplorerObject, tree);
                    return;
                }
            }
        }

        /// <summary> Adds a group; image gives the group's image when it is drawn. </summary>
        public Group AddGroup(string name, string text, Func<Image> image)
        {
            Group group = new Group(name, text, image);
            m_navBar.Groups.Add(group.NavBarGroup);
            return group;
        }

        /// <summary> Removes every group and its controls (the pane is built again for a newly signed-in vault). </summary>
        public void ClearGroups()
        {
            while (m_navBar.Groups.Count > 0)
            {
                NavBarGroup navBarGroup = m_navBar.Groups[0];
                m_navBar.Groups.RemoveAt(0);
                navBarGroup.ControlContainer.Dispose();
            }
            m_navBar.ActiveGroup = null;
        }

        public Group ActiveGroup
        {
            get { return m_navBar.ActiveGroup == null ? null : (Group)m_navBar.ActiveGroup.Tag; }
            set { m_navBar.ActiveGroup = value == null ? null : value.NavBarGroup; }
        }

        /// <summary> Enumerates the DevExpress NavBarGroups; each one's Tag is its Group. </summary>
        public IEnumerator Groups
        {
            get { return m_navBar.Groups.GetEnumerator(); }
        }

        /// <summary> Refreshes every control of every group (RefreshControls under the name some callers use). </summary>
        public void RefreshControl()
        {
            RefreshControls();
        }

        /// <summary> Refreshes every control of every group. </summary>
        public void RefreshControls()
        {
            foreach (NavBarGroup navBarGroup in m_navBar.Groups)
            {
                foreach (ExplorerCustomNavPane.CustomNavItem item in ((Group)navBarGroup.Tag).Panels)
                    item.ExplorerControl.Refresh();
            }
        }

        public class Group
        {
            private readonly Func<Image> m_image;

            internal Group(string name, string text, Func<Image> image)
            {
                m_image = image;
                NavBarGroup = new NavBarGroup(text) { Name = name, Tag = this };
                Panels = new ArrayList();
            }

            public NavBarGroup NavBarGroup { get; private set; }

            public string Name
            {
                get { return NavBarGroup.Name; }
            }

            /// <summary> The group's panels (ExplorerCustomNavPane.CustomNavItem). </summary>
            public ArrayList Panels { get; private set; }

            public Image Image
            {
                get { return m_image == null ? null : m_image(); }
            }

            /// <summary>
            /// Adds a panel showing the control; a size of int.MaxValue lets the panel take the
            /// height the others leave, any other size is the panel's height.
            /// </summary>
            public void AddPanel(string name, IExplorerControl explorerControl, string caption, int size, int minSize)
            {
                Control control = (Control)explorerControl;
                control.Dock = DockStyle.Fill;
                Control panel = control;
                if (!string.IsNullOrEmpty(caption))
                {
                    panel = new GroupBox { Name = name, Text = caption };
                    panel.Controls.Add(control);
                }
                panel.MinimumSize = new Size(0, minSize);
                if (size == int.MaxValue)
                {
                    panel.Dock = DockStyle.Fill;
                }
                else
                {
                    panel.Dock = DockStyle.Bottom;
                    panel.Height = size;
                }
                NavBarGroup.ControlContainer.Controls.Add(panel);
                if (panel.Dock == DockStyle.Fill)
                    panel.SendToBack();
                Panels.Add(new ExplorerCustomNavPane.CustomNavItem(name, explorerControl));
            }
        }
    }
}
