/*
 * Base for wizard commands whose work loop shares a pause and cancel protocol with the UI. Pause
 * resets m_pauseEvent, so the loop blocks at its next WaitOne, and Resume sets it again.
 * CancelAsync raises the flag and resumes, so a paused loop wakes up and sees the cancel.
 * Subclasses raise progress through ReportProgress and finish with CommandComplete.
 */
using System;
using System.ComponentModel;
using System.Threading;
using BulkUpload.Model;

namespace BulkUpload
{
    /// <summary>
    /// A wizard command, registered once in CommandMgr. Long-running commands report progress and
    /// completion through the events, and can be paused (the work waits on the pause event),
    /// resumed and cancelled.
    /// </summary>
    public abstract class Command
    {
        /// <summary>
        /// The event starts signalled, so work runs until Pause is called.
        /// </summary>
        protected readonly ManualResetEvent m_pauseEvent = new ManualResetEvent(true);
        protected bool m_cancelled;
        private bool m_isBusy;

        public event ProgressChangedEventHandler ProgressChanged;

        public event RunWorkerCompletedEventHandler CommandCompleted;

        public abstract void OnExecute(CommandContext context);

        public bool IsBusy
        {
            get { return m_isBusy; }
            protected set { m_isBusy = value; }
        }

        public bool IsCancelled
        {
            get { return m_cancelled; }
        }

        public virtual bool ThresholdWarned { get; set; }

        public virtual void CancelAsync()
        {
            // The flag is set before Resume, so a loop woken from a pause finds it already set.
            m_cancelled = true;
            Resume();
        }

        public void Pause()
        {
            m_pauseEvent.Reset();
        }

        public void Resume()
        {
            m_pauseEvent.Set();
        }

        protected void ReportProgress(SourceFile file, int percentage, object userState)
        {
            // The delegate is copied first, so a handler removed between the check and the call
            // cannot cause a null invocation.
            ProgressChangedEventHandler handler = ProgressChanged;
            if (handler != null)
                handler(this, new CommandProgressChangedEventArgs(file, percentage, userState));
        }

        protected void CommandComplete(Exception error, bool cancelled, object result)
        {
            // IsBusy is cleared before the handlers run, so a handler may start the command again.
            m_isBusy = false;
            RunWorkerCompletedEventHandler handler = CommandCompleted;
            if (handler != null)
                handler(this, new RunWorkerCompletedEventArgs(result, error, cancelled));
        }
    }
}
