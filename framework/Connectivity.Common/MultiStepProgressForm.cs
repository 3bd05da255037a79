using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Connectivity.Common
{
    /// <summary>
    /// Runs DoWork on a background worker while it lists the steps, marks the current one and
    /// shows its progress and two lines of text; closes itself when the work completes. Cancel
    /// sets CancellationPending.
    /// </summary>
    public class MultiStepProgressForm : Form, IMultiStepProgressReporter
    {
        private readonly BackgroundWorker m_worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly List<StepInformation> m_steps;
        private readonly ListBox m_stepList = new ListBox { Dock = DockStyle.Top, Height = 80, SelectionMode = SelectionMode.None };
        private readonly ProgressBar m_bar = new ProgressBar { Dock = DockStyle.Top };
        private readonly Label m_text = new Label { Dock = DockStyle.Fill };
        private readonly Button m_cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
        private int m_currentStep;
        private RunWorkerCompletedEventArgs m_completed;

        public event DoWorkEventHandler DoWork;
        public event RunWorkerCompletedEventHandler RunWorkerCompleted;

        public MultiStepProgressForm(List<StepInformation> steps, string title, string text1, string text2)
        {
            m_steps = steps ?? new List<StepInformation>();
            Text = DialogTitle = title;
            Text1 = text1;
            Text2 = text2;
            Width = 420;
            Height = 240;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(m_text);
            Controls.Add(m_bar);
            Controls.Add(m_stepList);
            Controls.Add(m_cancel);
            m_cancel.Click += (s, e) => m_worker.CancelAsync();
            m_worker.DoWork += (s, e) => { if (DoWork != null) DoWork(this, e); };
            m_worker.ProgressChanged += (s, e) => ShowProgress(e.ProgressPercentage);
            m_worker.RunWorkerCompleted += (s, e) =>
            {
                m_completed = e;
                Close();
            };
            Shown += (s, e) => m_worker.RunWorkerAsync(Argument);
            ShowProgress(0);
        }

        /// <summary>
        /// Shows the form until the work completes, then raises RunWorkerCompleted once the dialog
        /// has ended, so its handlers may dispose the form and open other windows (under Mono a
        /// disposed form whose dialog is still running owns every new drop-down).
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            DialogResult result = base.ShowDialog(owner);
            if (m_completed != null && RunWorkerCompleted != null)
                RunWorkerCompleted(this, m_completed);
            return result;
        }

        public new DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public string DialogTitle { get; private set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public object Argument { get; set; }

        /// <summary> The index of the step under way. </summary>
        public int CurrentStep
        {
            get { return m_currentStep; }
        }

        public bool CancellationPending
        {
            get { return m_worker.CancellationPending; }
        }

        public void ReportProgress(int percent, string title, string text1, string text2)
        {
            DialogTitle = title;
            Text1 = text1;
            Text2 = text2;
            Report(percent);
        }

        public void ReportProgress(string title, string text1, string text2)
        {
            ReportProgress(-1, title, text1, text2);
        }

        /// <summary> Moves on to the next step, showing the texts. </summary>
        public void ReportStepIncrement(string title, string text1, string text2)
        {
            if (m_currentStep < m_steps.Count)
                m_currentStep++;
            ReportProgress(0, title, text1, text2);
        }

        public void IncrementStep()
        {
            if (m_currentStep < m_steps.Count)
                m_currentStep++;
            Report(0);
        }

        private void Report(int percent)
        {
            if (m_worker.IsBusy)
                m_worker.ReportProgress(percent);
        }

        private void ShowProgress(int percent)
        {
            Text = DialogTitle;
            m_stepList.Items.Clear();
            for (int i = 0; i < m_steps.Count; i++)
                m_stepList.Items.Add((i < m_currentStep ? "+ " : i == m_currentStep ? "> " : "  ") + m_steps[i].Label);
            bool indeterminate = m_currentStep < m_steps.Count && m_steps[m_currentStep].Type == StepInformation.StepType.Indeterminate;
            m_bar.Style = indeterminate ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
            if (percent >= 0)
                m_bar.Value = Math.Max(0, Math.Min(100, percent));
            m_text.Text = string.Join(Environment.NewLine, new[] { Text1, Text2 });
        }
    }
}
