using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Connectivity.Common.Utils
{
    /// <summary>
    /// Marks a control as being changed by the program while the object lives, so the control's
    /// change handlers can tell a program's change from the user's (Contains).
    /// </summary>
    public sealed class ControlChangingProgrammatically : IDisposable
    {
        private static readonly Dictionary<Control, int> s_changing = new Dictionary<Control, int>();
        private readonly Control m_control;

        public ControlChangingProgrammatically(Control control)
        {
            m_control = control;
            int depth;
            s_changing.TryGetValue(control, out depth);
            s_changing[control] = depth + 1;
        }

        /// <summary> Whether the program is changing the control now. </summary>
        public static bool Contains(Control control)
        {
            return control != null && s_changing.ContainsKey(control);
        }

        public void Dispose()
        {
            int depth;
            if (s_changing.TryGetValue(m_control, out depth))
            {
                if (depth <= 1)
                    s_changing.Remove(m_control);
                else
                    s_changing[m_control] = depth - 1;
            }
        }
    }
}
