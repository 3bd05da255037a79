using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The controls (dialogs, panes) that make themselves the active control while they are shown
    /// or run a command, so that commands act on their selection; the last one added is active.
    /// </summary>
    public class ActiveControlManager
    {
        private readonly List<ActiveControlObject> m_controls = new List<ActiveControlObject>();

        /// <summary> The control added last and not removed; null for none. </summary>
        public ActiveControlObject ActiveControl
        {
            get { return m_controls.Count == 0 ? null : m_controls[m_controls.Count - 1]; }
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
