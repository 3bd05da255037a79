using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Reporting.WinForms;

namespace Connectivity.Explorer.Document
{
    /// <summary> The texts a report viewer shows for the document reports (the viewer's own). </summary>
    public class CustomReportTemplateMessages : IReportViewerMessages
    {
    }

    /// <summary>
    /// Shows report data in a report viewer. The viewer renders no report here, so the data is shown
    /// as a table under the report's parameters (name: value lines).
    /// </summary>
    public static class ReportControlUtilities
    {
        public static void ClearReport(ReportViewer viewer)
        {
            viewer.Controls.Clear();
        }

        public static void LoadReport(ReportViewer viewer, DataTable data, XmlDocument template, Dictionary<string, string> reportParams)
        {
            ClearReport(viewer);
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = data };
            Label header = new Label
            {
                Dock = DockStyle.Top,
                AutoSize = true,
                Text = reportParams == null ? string.Empty : string.Join("\n", reportParams.Select(p => p.Key + ": " + p.Value))
            };
            viewer.Controls.Add(grid);
            viewer.Controls.Add(header);
        }
    }
}
