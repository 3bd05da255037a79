using System;
using System.Collections.Concurrent;
using System.Threading;

namespace PSInspector
{
    /// <summary>
    /// Runs property reads one after another on its own background thread, so a caller can stop
    /// waiting for a read that hangs and abort the queue.
    /// </summary>
    internal class PropertiesQueue
    {
        private readonly BlockingCollection<Action> _tasks = new BlockingCollection<Action>();
        private readonly Thread _worker;

        public PropertiesQueue()
        {
            _worker = new Thread(Run) { IsBackground = true, Name = "PropertiesQueue" };
            _worker.Start();
        }

        public void EnqueueTask(Action task)
        {
            _tasks.Add(task);
        }

        /// <summary>
        /// Stops the worker, dropping the read in progress and any still queued.
        /// </summary>
        public void Abort()
        {
            _tasks.CompleteAdding();
            try
            {
                _worker.Abort();
            }
            catch (PlatformNotSupportedException)
            {
            }
        }

        private void Run()
        {
            try
            {
                foreach (Action task in _tasks.GetConsumingEnumerable())
                    task();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
        }
    }
}
