using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Reporting.WinForms;

namespace Connectivity.Explorer.Document
{
    /// <summary> A window showing a report: its template filled with the data and parameters. </summary>
    public class ReportViewForm : Form
    {
        private readonly ReportViewer m_reportViewer = new ReportViewer { Dock = DockStyle.Fill };

        public ReportViewForm(DataTable data, XmlDocument template, Dictionary<string, string> reportParams)
        {
            Size = new Size(800, 600);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(m_reportViewer);
            ReportControlUtilities.LoadReport(m_reportViewer, data, template, reportParams);
        }

        /// <summary> The report's name, as the window's title. </summary>
        public void SetReportDisplayName(string name)
        {
            Text = name;
        }
    }
}
