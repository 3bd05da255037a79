using System;

namespace Autodesk.DataManagement.Addin.Framework.Currency.HistoryEngine
{
    /// <summary> Runs Cleanup once, on Dispose, for the using-blocks of Utilities (locks, reloaders). </summary>
    public abstract class DisposableBase : IDisposable
    {
        private bool _disposed;

        protected abstract void Cleanup();

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            Cleanup();
        }
    }
}
