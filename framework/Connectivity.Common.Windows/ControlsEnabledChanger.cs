using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Connectivity.Common.Utils
{
    /// <summary>
    /// Disables (or enables) a set of controls while work runs, and puts each back to the state
    /// it had before.
    /// </summary>
    public class ControlsEnabledChanger
    {
        private readonly List<Control> m_controls;
        private Dictionary<Control, bool> m_savedStates;

        public ControlsEnabledChanger(IEnumerable<Control> controls)
        {
            m_controls = controls.Where(c => c != null).ToList();
        }

        public void SetControlsEnabledProperty(bool enabled)
        {
            if (m_savedStates == null)
                m_savedStates = m_controls.ToDictionary(c => c, c => c.Enabled);
            foreach (Control control in m_controls)
                control.Enabled = enabled;
        }

        public void ResetControlsEnabledProperty()
        {
            if (m_savedStates == null)
                return;
            foreach (KeyValuePair<Control, bool> saved in m_savedStates)
                saved.Key.Enabled = saved.Value;
            m_savedStates = null;
        }
    }
}
