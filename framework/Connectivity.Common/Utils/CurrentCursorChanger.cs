using System;
using System.Windows.Forms;

namespace Connectivity.Common.Utils
{
    /// <summary> Shows a cursor (a wait cursor) until disposed, then puts the earlier one back. </summary>
    public class CurrentCursorChanger : IDisposable
    {
        private readonly Cursor m_previous;

        public CurrentCursorChanger(Cursor cursor)
        {
            m_previous = Cursor.Current;
            Cursor.Current = cursor;
        }

        public void Dispose()
        {
            Cursor.Current = m_previous;
        }
    }
}
