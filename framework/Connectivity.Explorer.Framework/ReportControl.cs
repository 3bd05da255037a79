using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Called with the file the user chose to save a report to. </summary>
    public delegate void SaveReportEvent(string fileName);

    /// <summary>
    /// A "Save report" button: asks for a file of one of the formats set with SetFilters and hands
    /// its name to OnSave, which writes the report.
    /// </summary>
    public class ReportControl : UserControl
    {
        public enum FileType
        {
            Excel
        }

        private readonly Button m_saveButton = new Button { Text = "Save Report...", AutoSize = true, Dock = DockStyle.Fill };
        private FileType[] m_fileTypes = { FileType.Excel };

        public ReportControl()
        {
            Controls.Add(m_saveButton);
            m_saveButton.Click += delegate { SaveReport(); };
        }

        public SaveReportEvent OnSave { get; set; }

        public void SetFilters(FileType[] fileTypes)
        {
            m_fileTypes = fileTypes;
        }

        /// <summary> The save dialog's filter: one entry per format set. </summary>
        public string Filter
        {
            get
            {
                List<string> filters = new List<string>();
                foreach (FileType fileType in m_fileTypes)
                    filters.Add("Excel (*.xls)|*.xls");
                return string.Join("|", filters.ToArray());
            }
        }

        private void SaveReport()
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = Filter, OverwritePrompt = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && OnSave != null)
                    OnSave(dialog.FileName);
            }
        }
    }
}
