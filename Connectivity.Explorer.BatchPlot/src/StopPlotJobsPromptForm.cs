using System.Windows.Forms;

namespace Connectivity.Explorer.BatchPlot
{
    /// <summary>
    /// Asks whether to stop only the active print job or all queued jobs: the stop prompt with OK
    /// and Cancel. StopAllJobs is the choice once the dialog closes with OK.
    /// </summary>
    public class StopPlotJobsPromptForm : Form
    {
        private readonly StopPlotJobsPrompt m_prompt = new StopPlotJobsPrompt();

        public StopPlotJobsPromptForm()
        {
            Text = BatchPlotApp.Instance.DialogTitleText;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            m_prompt.Dock = DockStyle.Fill;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(m_prompt);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(System.Math.Max(m_prompt.Width, 300), m_prompt.Height + buttons.Height);
        }

        public bool StopAllJobs
        {
            get { return m_prompt.StopAllJobs; }
        }
    }
}
