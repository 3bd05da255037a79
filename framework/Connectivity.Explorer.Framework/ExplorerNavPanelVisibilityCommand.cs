using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraNavBar;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Shows or hides the navigation-pane panels of one kind of control (named by the control
    /// type's full name), in every group of the main window; checked while they are shown.
    /// </summary>
    public class ExplorerNavPanelVisibilityCommand : ExplorerCommand
    {
        private static readonly HashSet<string> s_hidden = new HashSet<string>();
        private readonly string m_controlTypeName;

        public ExplorerNavPanelVisibilityCommand(string controlTypeName)
        {
            m_controlTypeName = controlTypeName;
        }

        /// <summary> The panels (the control, or the box around it) of the kind of control. </summary>
        private List<Control> Panels()
        {
            List<Control> panels = new List<Control>();
            ExplorerForm form = ExplorerApp.Application == null ? null : ExplorerApp.Application.ExplorerForm;
            if (form == null || form.NavigationControl == null)
                return panels;
            System.Collections.IEnumerator groups = form.NavigationControl.Groups;
            while (groups.MoveNext())
            {
                ExplorerNavBarControl.Group group = ((NavBarGroup)groups.Current).Tag as ExplorerNavBarControl.Group;
                if (group == null)
                    continue;
                foreach (ExplorerCustomNavPane.CustomNavItem item in group.Panels)
                {
                    Control control = item.ExplorerControl as Control;
                    if (control != null && control.GetType().ToString() == m_controlTypeName)
                        panels.Add(control.Parent is GroupBox ? control.Parent : control);
                }
            }
            return panels;
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            bool show = s_hidden.Contains(m_controlTypeName);
            if (show)
                s_hidden.Remove(m_controlTypeName);
            else
                s_hidden.Add(m_controlTypeName);
            foreach (Control panel in Panels())
                panel.Visible = show;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            base.OnUpdate(context, ref commandState);
            List<Control> panels = Panels();
            commandState.Enabled = panels.Count > 0;
            commandState.Checked = panels.Count > 0 && !s_hidden.Contains(m_controlTypeName);
        }
    }
}
