using System;
using System.Collections.Generic;
using System.Threading;

namespace Connectivity.Common.BatchPlot
{
    /// <summary>
    /// Prints the queued jobs one after another on a worker thread: each page goes to the print
    /// handler that the handler manager finds for its file. The queue can be paused, resumed and
    /// cancelled (all jobs, or only the active one); its events report each step.
    /// </summary>
    public class PrintQueue
    {
        private readonly IPrintHandlerMgr m_handlerMgr;
        private readonly List<PrintJob> m_jobs = new List<PrintJob>();
        private readonly object m_lock = new object();
        private readonly ManualResetEvent m_running = new ManualResetEvent(true);
        private Thread m_worker;
        private PrintJob m_activeJob;
        private int m_activeJobPagesLeft;

        public event EventHandler Started;
        public event EventHandler Stopped;
        public event EventHandler Stopping;
        public event EventHandler Paused;
        public event EventHandler Pausing;
        public event EventHandler Resumed;
        public event EventHandler ActiveJobStopping;
        public event EventHandler ActiveJobStopped;
        public event PrintJobEventHandler PrintJobStatusChanged;
        public event PageEventHandler PageStatusChanged;

        public PrintQueue(IPrintHandlerMgr handlerMgr)
        {
            m_handlerMgr = handlerMgr;
        }

        public bool Working { get; private set; }
        public bool QueuePaused { get; private set; }
        public bool QueuePausing { get; private set; }
        public bool QueueStopping { get; private set; }
        public bool QueueStoppingActiveJob { get; private set; }
        public int ActiveJobPagesLeft { get { return m_activeJobPagesLeft; } }

        /// <summary> The jobs waiting behind the active one. </summary>
        public List<PrintJob> QueueingJobs
        {
            get { lock (m_lock) return m_jobs.FindAll(j => j != m_activeJob); }
        }

        /// <summary> Queues a job; it prints once the queue runs. </summary>
        public void Add(PrintJob job)
        {
            job.Status = PrintJob.JobStatus.NotStarted;
            job.SubmitTime = DateTime.Now;
            lock (m_lock) m_jobs.Add(job);
            Raise(PrintJobStatusChanged, new PrintJobEventArgs(job));
        }

        /// <summary> Starts printing the queued jobs, unless the queue already works. </summary>
        public void Execute()
        {
            lock (m_lock)
            {
                if (Working)
                    return;
                Working = true;
                QueueStopping = false;
                QueueStoppingActiveJob = false;
            }
            Raise(Started, EventArgs.Empty);
            m_worker = new Thread(Run) { IsBackground = true, Name = "PrintQueue" };
            m_worker.Start();
        }

        public void Pause()
        {
            if (!Working || QueuePaused)
                return;
            QueuePausing = true;
            Raise(Pausing, EventArgs.Empty);
            m_running.Reset();
        }

        public void Resume()
        {
            if (!QueuePaused && !QueuePausing)
                return;
            QueuePaused = false;
            QueuePausing = false;
            m_running.Set();
            Raise(Resumed, EventArgs.Empty);
        }

        /// <summary> Stops all jobs: the page being printed ends, the rest are dropped. </summary>
        public void Cancel()
        {
            Cancel(false);
        }

        /// <summary> Stops the active job only, or all jobs. </summary>
        public void Cancel(bool activeJobOnly)
        {
            // An idle queue has no worker to end it: it ends from the caller's message loop, so that
            // a Stopping handler waiting for Stopped (a modal box) sees it; without a loop, after the handlers.
            SynchronizationContext caller = Working ? null : SynchronizationContext.Current;
            if (caller != null)
                caller.Post(state => Finish(), null);
            if (activeJobOnly)
            {
                QueueStoppingActiveJob = true;
                Raise(ActiveJobStopping, EventArgs.Empty);
            }
            else
            {
                QueueStopping = true;
                Raise(Stopping, EventArgs.Empty);
            }
            if (!Working && caller == null)
                Finish();
            m_running.Set();
        }

        /// <summary> Waits for the worker to end; for callers that print synchronously. </summary>
        public bool Wait(int milliseconds)
        {
            Thread worker = m_worker;
            return worker == null || worker.Join(milliseconds);
        }

        private void Run()
        {
            while (true)
            {
                PrintJob job;
                lock (m_lock)
                {
                    if (QueueStopping || m_jobs.Count == 0)
                        break;
                    job = m_activeJob = m_jobs[0];
                }
                PrintOne(job);
                lock (m_lock)
                {
                    m_jobs.Remove(job);
                    m_activeJob = null;
                }
                if (QueueStoppingActiveJob)
                {
                    QueueStoppingActiveJob = false;
                    Raise(ActiveJobStopped, EventArgs.Empty);
                }
            }
            Finish();
        }

        private void PrintOne(PrintJob job)
        {
            job.Status = PrintJob.JobStatus.Processing;
            Raise(PrintJobStatusChanged, new PrintJobEventArgs(job));
            List<Page> pages = new List<Page>(job.Pages);
            m_activeJobPagesLeft = pages.Count;
            foreach (Page page in pages)
            {
                WaitWhilePaused();
                if (QueueStopping || QueueStoppingActiveJob)
                {
                    page.Status = Page.PageStatus.NotProcessed;
                    Raise(PageStatusChanged, new PageEventArgs(job, page));
                    continue;
                }
                if (page.Excluded)
                {
                    m_activeJobPagesLeft--;
                    continue;
                }
                page.Status = Page.PageStatus.Processing;
                page.Detail = null;
                Raise(PageStatusChanged, new PageEventArgs(job, page));
                try
                {
                    IPrintHandler handler = m_handlerMgr.GetPrintHandler(page.PlotData) ?? m_handlerMgr.GetDefaultPrintHandler();
                    handler.Print(page);
                    page.Status = Page.PageStatus.Processed;
                }
                catch (Exception e)
                {
                    page.Status = Page.PageStatus.Failed;
                    page.Detail = e.Message;
                }
                m_activeJobPagesLeft--;
                Raise(PageStatusChanged, new PageEventArgs(job, page));
            }
            m_activeJobPagesLeft = 0;
            job.Status = PrintJob.JobStatus.Complete;
            Raise(PrintJobStatusChanged, new PrintJobEventArgs(job));
        }

        private void WaitWhilePaused()
        {
            if (QueuePausing)
            {
                QueuePausing = false;
                QueuePaused = true;
                Raise(Paused, EventArgs.Empty);
            }
            m_running.WaitOne();
        }

        private void Finish()
        {
            bool stopped = QueueStopping;
            if (stopped)
                lock (m_lock) m_jobs.Clear();
            Working = false;
            QueuePaused = false;
            QueuePausing = false;
            QueueStopping = false;
            QueueStoppingActiveJob = false;
            m_running.Set();
            Raise(Stopped, EventArgs.Empty);
        }

        private void Raise(EventHandler handler, EventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }

        private void Raise(PrintJobEventHandler handler, PrintJobEventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }

        private void Raise(PageEventHandler handler, PageEventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }
    }
}
