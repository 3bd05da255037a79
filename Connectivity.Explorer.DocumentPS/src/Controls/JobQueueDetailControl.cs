using System.Windows.Forms;

namespace Connectivity.Explorer.DocumentPS.Controls
{
    /// <summary>
    /// The job queue dialog's detail pane: the selected job's type, description, status, who
    /// submitted it and when, and the status message of a failed job; empty without a job.
    /// </summary>
    public class JobQueueDetailControl : UserControl
    {
        private readonly ListView m_details;
        private ExplorerJob m_job;

        public JobQueueDetailControl()
        {
            m_details = new ListView { Dock = DockStyle.Fill, View = View.Details, HeaderStyle = ColumnHeaderStyle.None, FullRowSelect = true };
            m_details.Columns.Add(string.Empty, 160);
            m_details.Columns.Add(string.Empty, 640);
            Controls.Add(m_details);
        }

        /// <summary> The job shown; null clears the pane. </summary>
        public ExplorerJob Job
        {
            get { return m_job; }
            set
            {
                m_job = value;
                m_details.Items.Clear();
                if (value == null)
                    return;
                Connectivity.Services.Job.Job job = value.Job;
                AddRow("Job Type", job.Type);
                AddRow("Description", job.Description);
                AddRow("Status", value.Status);
                AddRow("Submitted By", job.CreatedBy);
                AddRow("Submitted On", job.CreateDate.ToString());
                AddRow("Computer", job.ClientName);
                AddRow("Priority", job.Priority.ToString());
                AddRow("Message", job.StatusMessage);
            }
        }

        /// <summary> The detail rows shown: label and value. </summary>
        public ListView.ListViewItemCollection Rows
        {
            get { return m_details.Items; }
        }

        private void AddRow(string label, string value)
        {
            m_details.Items.Add(new ListViewItem(new[] { label, value ?? string.Empty }));
        }
    }
}
