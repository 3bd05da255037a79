// Stand-in for DevExpress.XtraNavBar.NavBarControl: a panel showing one header button per group
// and the active group's control container below the headers.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar
{
    public partial class NavBarControl : Panel
    {
        private NavBarGroup m_activeGroup;

        public NavBarControl()
        {
            Groups = new NavBarGroupCollection(this);
        }

        public NavBarGroupCollection Groups { get; private set; }

        public event EventHandler ActiveGroupChanged;

        public NavBarGroup ActiveGroup
        {
            get { return m_activeGroup; }
            set
            {
                if (m_activeGroup == value)
                    return;
                m_activeGroup = value;
                LayoutGroups();
                ActiveGroupChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void LayoutGroups()
        {
            if (m_activeGroup == null && Groups.Count > 0)
                m_activeGroup = Groups[0];
            SuspendLayout();
            Controls.Clear();
            // Headers dock in reverse so the first group ends up on top.
            for (int i = Groups.Count - 1; i >= 0; i--)
            {
                NavBarGroup group = Groups[i];
                Button header = new Button { Text = group.Caption, Dock = DockStyle.Top, Tag = group };
                header.Click += (s, e) => ActiveGroup = (NavBarGroup)((Button)s).Tag;
                Controls.Add(header);
            }
            if (m_activeGroup != null)
            {
                m_activeGroup.ControlContainer.Dock = DockStyle.Fill;
                Controls.Add(m_activeGroup.ControlContainer);
                m_activeGroup.ControlContainer.BringToFront();
            }
            ResumeLayout(true);
        }
    }
}
