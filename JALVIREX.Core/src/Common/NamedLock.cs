namespace JALVIREX.Core.Common
{
    using System;
    using System.Threading;

    public class NamedLock : IDisposable
    {
        private string _key;
        private NamedLockManager _namedLocker;
        private int _refCount;

        internal NamedLock(string key, NamedLockManager nl)
        {
            _key = key;
            _namedLocker = nl;
        }

        ~NamedLock()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// The count starts at zero; each user adds one here and releases it through Dispose.
        /// </summary>
        internal void AddRef()
        {
            Interlocked.Increment(ref _refCount);
        }

        public int RefCount
        {
            get
            {
                return _refCount;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releasing the last reference drops the count to zero, so the manager removes
                // this lock by its key; a further release of the removed lock leaves the key alone.
                lock (_namedLocker)
                {
                    if (Interlocked.Decrement(ref _refCount) == 0)
                    {
                        _namedLocker.RemoveLock(_key);
                    }
                }
            }
        }
    }
}
