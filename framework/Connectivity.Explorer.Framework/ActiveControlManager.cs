using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The controls (dialogs, panes) that register themselves while they exist or have the focus,
    /// so that commands act on their selection; the active one holds the focus.
    /// </summary>
    public class ActiveControlManager
    {
        private readonly List<ActiveControlObject> m_controls = new List<ActiveControlObject>();

        /// <summary> The innermost registered control that holds the focus; null for none (the main window's view is then active). </summary>
        public ActiveControlObject ActiveControl
        {
            get
            {
                ActiveControlObject found = null;
                foreach (ActiveControlObject control in m_controls)
                {
                    System.Windows.Forms.Control shown = control.Control;
                    if (shown != null && shown.ContainsFocus && (found == null || found.Control.Contains(shown)))
                        found = control;
                }
                return found;
            }
        }

        public void AddControl(ActiveControlObject control)
        {
            m_controls.Remove(control);
            m_controls.Add(control);
        }

        public void RemoveControl(ActiveControlObject control)
        {
            m_controls.Remove(control);
        }
    }

    public abstract partial class ExplorerApp
    {
        private readonly ActiveControlManager m_activeControlManager = new ActiveControlManager();

        public ActiveControlManager ActiveControlManager
        {
            get { return m_activeControlManager; }
        }
    }
}
