/*
 * Builds a dialog from a label, a progress bar and a cancel button around a background worker. The
 * worker starts when the form is first shown. The work passes texts and a percentage through
 * ReportProgress, and the worker's ProgressChanged handler paints them with ShowProgress.
 * Completion raises RunWorkerCompleted and then closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Connectivity.Common
{
    /// <summary>
    /// Runs DoWork on a background worker while it shows a title, up to three lines of text and a
    /// progress bar; closes itself when the work completes. Cancel sets CancellationPending.
    /// </summary>
    public partial class CommonProgressDlg : ProgressDlgCore
    {
        /// <summary>
        /// Both flags are needed, because ReportProgress and CancelAsync throw on a worker that
        /// does not support them.
        /// </summary>
        private readonly BackgroundWorker m_worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly ProgressBar m_bar = new ProgressBar { Dock = DockStyle.Top };
        private readonly Label m_text = new Label { Dock = DockStyle.Fill };
        private readonly Button m_cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };

        public event RunWorkerCompletedEventHandler RunWorkerCompleted;

        public CommonProgressDlg(string title, string text1)
        {
            Text = DialogTitle = title;
            Text1 = text1;
            Width = 420;
            Height = 160;
            StartPosition = FormStartPosition.CenterParent;
            // The fill label is added first, so it docks last and takes the space left by the top
            // bar and the bottom button.
            Controls.Add(m_text);
            Controls.Add(m_bar);
            Controls.Add(m_cancel);
            // Cancel only asks for a stop; the work ends early only if it checks
            // CancellationPending.
            m_cancel.Click += (s, e) => m_worker.CancelAsync();
            m_worker.DoWork += (s, e) => OnDoWork(e);
            m_worker.ProgressChanged += (s, e) => ShowProgress(e.ProgressPercentage);
            // Subscribers get the worker's completion arguments, holding its result, error or
            // cancellation, before Close runs.
            m_worker.RunWorkerCompleted += (s, e) =>
            {
                if (RunWorkerCompleted != null)
                    RunWorkerCompleted(this, e);
                Close();
            };
            // The work starts only when the form is shown, with Argument as its input.
            Shown += (s, e) => m_worker.RunWorkerAsync(Argument);
            // Paints the title and first line at zero before any report; later lines stay blank
            // until they are set.
            ShowProgress(0);
        }

        public string DialogTitle { get; private set; }
        public string Text1 { get; private set; }
        public string Text2 { get; private set; }
        public string Text3 { get; set; }

        public bool AllowCancel
        {
            get { return m_cancel.Enabled; }
            set { m_cancel.Enabled = value; }
        }

        public bool CancellationPending
        {
            get { return m_worker.CancellationPending; }
        }

        public void ReportProgress(int percent, string title, string text1, string text2, string text3)
        {
            // The texts are stored first so that ShowProgress, run by the ProgressChanged handler,
            // shows them with this percent.
            DialogTitle = title;
            Text1 = text1;
            Text2 = text2;
            Text3 = text3;
            m_worker.ReportProgress(percent);
        }

        private void ShowProgress(int percent)
        {
            Text = DialogTitle;
            // Clamps to the bar's range: 150 shows 100, and -5 shows 0.
            m_bar.Value = Math.Max(0, Math.Min(100, percent));
            // Null lines join as empty: Text1 "Copying" with no other lines gives "Copying"
            // followed by two empty lines.
            m_text.Text = string.Join(Environment.NewLine, new[] { Text1, Text2, Text3 });
        }
    }
}
