using System;
using System.Windows.Forms;

namespace Connectivity.Explorer
{
    /// <summary> Shows a cursor over a control until disposed, then puts back the one it had. </summary>
    public class ControlCursorChanger : IDisposable
    {
        private readonly Control m_control;
        private readonly Cursor m_previous;

        public ControlCursorChanger(Cursor cursor, Control control)
        {
            m_control = control;
            if (m_control != null)
            {
                m_previous = m_control.Cursor;
                m_control.Cursor = cursor;
            }
        }

        public void Dispose()
        {
            if (m_control != null && !m_control.IsDisposed)
                m_control.Cursor = m_previous;
        }
    }
}
