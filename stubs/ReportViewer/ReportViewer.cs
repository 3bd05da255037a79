// Stand-in for Microsoft.Reporting.WinForms.ReportViewer, the report viewer control: a plain
// control that takes the report messages; it renders nothing.
using System;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        public event EventHandler<RenderingCompleteEventArgs> RenderingComplete;

        /// <summary> The texts the viewer shows (its own when null). </summary>
        public IReportViewerMessages Messages { get; set; }

    }
}
