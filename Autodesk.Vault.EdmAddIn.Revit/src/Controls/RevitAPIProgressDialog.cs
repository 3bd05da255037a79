/*
 * Shows a progress dialog that runs a caller's list of work steps one after another, starting when
 * the form is first shown. RunStep always runs on the dialog's thread: it either runs a step in
 * place and goes straight on, or starts a worker thread whose step then posts the next index back
 * with BeginInvoke. Run records each step's error, Cancel flag and non-null Result in shared
 * fields, and RunStep checks them before starting the next step. Steps report progress through
 * SyncProcessBarState, which marshals to the dialog's thread when needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace Autodesk.Vault.EdmAddIn.Revit.Controls
{
    /// <summary>
    /// Runs work steps in order under a progress bar: a step that calls the host's API runs on the
    /// dialog's (the host's) thread, any other on a worker thread. A step that sets Cancel, or a
    /// press of Cancel (seen by the next SyncProcessBarState), ends the run; the completed handler
    /// gets the last result a step set, the error or the cancellation, and the dialog closes.
    /// </summary>
    internal class RevitAPIProgressDialog : Form
    {
        public class WorkStep
        {
            public WorkStep(bool usesRevitAPI, DoWorkEventHandler work)
            {
                UsesRevitAPI = usesRevitAPI;
                Work = work;
            }

            public bool UsesRevitAPI { get; private set; }
            public DoWorkEventHandler Work { get; private set; }
        }

        private readonly List<WorkStep> m_workSteps;
        private readonly RunWorkerCompletedEventHandler m_completed;
        private readonly object m_argument;
        private readonly ProgressBar m_progressBar = new ProgressBar { Name = "Progress", Dock = DockStyle.Top };
        private readonly Label[] m_status = { new Label { Dock = DockStyle.Top }, new Label { Dock = DockStyle.Top }, new Label { Dock = DockStyle.Top, AutoEllipsis = true } };
        /// <summary>
        /// Written by the Cancel button on the dialog's thread and read by SyncProcessBarState on
        /// worker threads, hence volatile. It only changes that method's return value; the run
        /// stops only when a step sets Cancel.
        /// </summary>
        private volatile bool m_cancelRequested;
        private bool m_cancelled;
        private object m_result;
        private Exception m_error;

        public RevitAPIProgressDialog(string title, string status1, string status2, string status3, bool marquee, bool cancellable,
                                      List<WorkStep> workSteps, RunWorkerCompletedEventHandler completed, object argument)
        {
            m_workSteps = workSteps;
            m_completed = completed;
            m_argument = argument;
            Name = "RevitAPIProgressDialog";
            Width = 420;
            Height = 170;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            m_progressBar.Style = marquee ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
            var cancel = new Button { Name = "Cancel", Text = "Cancel", Dock = DockStyle.Bottom, Enabled = cancellable };
            cancel.Click += (s, e) => m_cancelRequested = true;
            Controls.Add(m_progressBar);
            // Adding the labels in reverse makes them stack in index order from the top, with the
            // progress bar below them.
            for (int i = m_status.Length - 1; i >= 0; i--)
                Controls.Add(m_status[i]);
            Controls.Add(cancel);
            ShowState(0, title, status1, status2, status3);
            // Starting from Shown, not the constructor, lets the form appear before the first step
            // runs.
            Shown += (s, e) => RunStep(0);
        }

        /// <summary> Shows the progress and texts; false once the user asked to cancel. </summary>
        public bool SyncProcessBarState(int percent, string title, string status1, string status2, string status3)
        {
            if (InvokeRequired)
                Invoke(new Action<int, string, string, string, string>(ShowState), percent, title, status1, status2, status3);
            else
                ShowState(percent, title, status1, status2, status3);
            // The step must turn a false return into args.Cancel to end the run.
            return !m_cancelRequested;
        }

        private void ShowState(int percent, string title, string status1, string status2, string status3)
        {
            Text = title;
            m_status[0].Text = status1;
            m_status[1].Text = status2;
            m_status[2].Text = status3;
            // The value is clamped to the bar's range, so 150 shows as 100 and -5 as 0.
            m_progressBar.Value = Math.Max(0, Math.Min(100, percent));
        }

        private void RunStep(int index)
        {
            if (index == m_workSteps.Count || m_cancelled || m_error != null)
            {
                // Runs on the dialog's thread after the last step, or after the first step that
                // failed or cancelled.
                m_completed?.Invoke(this, new RunWorkerCompletedEventArgs(m_result, m_error, m_cancelled));
                // Setting DialogResult closes the dialog when it is shown modally.
                DialogResult = m_cancelled || m_error != null ? DialogResult.Cancel : DialogResult.OK;
                return;
            }
            WorkStep step = m_workSteps[index];
            if (step.UsesRevitAPI)
            {
                Run(step);
                // Steps that use the host's API run in place and recurse, so a run of them never
                // yields to the message loop.
                RunStep(index + 1);
            }
            else
            {
                new Thread(() =>
                {
                    Run(step);
                    // BeginInvoke moves control back to the dialog's thread, so RunStep and the
                    // completed handler never run on the worker.
                    BeginInvoke(new Action<int>(RunStep), index + 1);
                }) { IsBackground = true }.Start();
            }
        }

        private void Run(WorkStep step)
        {
            var args = new DoWorkEventArgs(m_argument);
            try
            {
                step.Work(this, args);
            }
            catch (Exception e)
            {
                m_error = e;
            }
            // Each step overwrites the cancel flag, but a missing Result keeps the earlier one.
            // For example, results of A, then null, pass A to the handler.
            m_cancelled = args.Cancel;
            if (args.Result != null)
                m_result = args.Result;
        }
    }
}
