using System;
using System.Windows.Forms;

namespace Connectivity.Common.Utils
{
    /// <summary> Sets a cursor through a setter while it lives and puts the previous cursor back when disposed. </summary>
    public sealed class CursorChanger : IDisposable
    {
        private readonly Cursor m_previous;
        private readonly Action<Cursor> m_setter;

        public CursorChanger(Cursor cursor, Cursor previous, Action<Cursor> setter)
        {
            m_previous = previous;
            m_setter = setter;
            m_setter(cursor);
        }

        public void Dispose()
        {
            m_setter(m_previous);
        }
    }
}
