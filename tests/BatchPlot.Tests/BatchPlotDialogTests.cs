using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.BatchPlot;
using Xunit;

namespace BatchPlot.Tests
{
    /// <summary> The batch plot's screens open: their designer code finds the form resources it reads. </summary>
    public class BatchPlotDialogTests
    {
        private static void OpenAndClose(Form form)
        {
            using (form)
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.Visible);
                Assert.NotEqual(string.Empty, form.Text);
                form.Close();
            }
        }

        [Fact]
        public void ThePlotScreensOpenWithTheirLaidOutControls()
        {
            OpenAndClose(new PlotOptionsDialog());
            OpenAndClose(new PlotStampSettingsDialog());
            OpenAndClose(new DataSourceDialog(new List<PlotSource>()));
        }
    }
}
