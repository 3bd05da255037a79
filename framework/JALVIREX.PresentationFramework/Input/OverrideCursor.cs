using System;
using System.Windows.Input;

namespace JALVIREX.PresentationFramework.Input
{
    /// <summary>Shows the given cursor over the application until disposed.</summary>
    public sealed class OverrideCursor : IDisposable
    {
        private readonly Cursor m_previous;

        public OverrideCursor(Cursor cursor)
        {
            m_previous = Mouse.OverrideCursor;
            Mouse.OverrideCursor = cursor;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = m_previous;
        }
    }
}
