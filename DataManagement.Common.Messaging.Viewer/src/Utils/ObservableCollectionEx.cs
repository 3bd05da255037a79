/*
 * Counts the notification locks in one shared counter and notes whether anything changed while
 * they were held. OnCollectionChanged checks both, and the Dispose of the outermost lock clears
 * the flag and raises a single Reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace DataManagement.Common.Messaging.Viewer.Utils
{
    /// <summary>
    /// An observable collection that can hold back its change notifications: while a lock from
    /// CreateOnCollectionChangedLock is held, changes raise nothing, and one Reset is raised when
    /// the last lock is disposed.
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Number of locks not yet disposed. Locks may nest.
        /// </summary>
        private int m_lockCount;
        /// <summary>
        /// Set when a change was held back, so that a lock released with no changes in between
        /// raises nothing.
        /// </summary>
        private bool m_changedWhileLocked;

        public ObservableCollectionEx() { }

        public ObservableCollectionEx(IEnumerable<T> items) : base(items) { }

        public IDisposable CreateOnCollectionChangedLock()
        {
            return new CollectionChangedLock(this);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Only CollectionChanged is held back. ObservableCollection still raises
            // PropertyChanged for Count and the indexer on every change.
            if (m_lockCount > 0)
            {
                m_changedWhileLocked = true;
                return;
            }
            base.OnCollectionChanged(e);
        }

        private sealed class CollectionChangedLock : IDisposable
        {
            private ObservableCollectionEx<T> m_owner;

            public CollectionChangedLock(ObservableCollectionEx<T> owner)
            {
                m_owner = owner;
                m_owner.m_lockCount++;
            }

            public void Dispose()
            {
                // m_owner is cleared below, so a second Dispose cannot lower the count twice.
                if (m_owner == null)
                    return;
                // For example, with two nested locks and one Add under the inner lock, disposing
                // the inner lock drops the count to 1 and raises nothing; disposing the outer lock
                // drops it to 0 and raises one Reset.
                if (--m_owner.m_lockCount == 0 && m_owner.m_changedWhileLocked)
                {
                    m_owner.m_changedWhileLocked = false;
                    // Reset is raised because the single changes were not recorded. The count is 0
                    // here, so the call reaches the base class.
                    m_owner.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }
                m_owner = null;
            }
        }
    }
}
