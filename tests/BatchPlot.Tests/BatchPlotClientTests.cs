using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.BatchPlot;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.ExtensionHandler.Pdf;
using ExplorerClient.Tests;
using PdfSharp.Pdf;
using Xunit;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;
using static ExplorerClient.Tests.UiSession;

namespace BatchPlot.Tests
{
    /// <summary> Batch plot run from the signed-in Workgroup edition on a two-page PDF checked in to the store. </summary>
    public class BatchPlotClientTests : IDisposable
    {
        private readonly string m_output = Path.Combine(Path.GetTempPath(), "bp-client-" + Guid.NewGuid().ToString("N"));
        private readonly UiSession m_session;

        public BatchPlotClientTests()
        {
            Environment.SetEnvironmentVariable("BATCHPLOT_OUTPUT", m_output);
            // One batch plot application per process, as in the program: each session starts its own.
            typeof(BatchPlotApp).GetField("m_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            m_session = UiSession.Run(icon => new Workgroup(icon), documents =>
            {
                using (MemoryStream pdf = new MemoryStream())
                {
                    using (PdfDocument document = new PdfDocument())
                    {
                        document.AddPage();
                        document.AddPage();
                        document.Save(pdf, false);
                    }
                    documents.AddFile(documents.GetFolderRoot().Id, "set.pdf", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, pdf.ToArray());
                }
            });
            m_session.SignInWith("Administrator", "");
            m_session.WaitUntil(() => m_session.App.GetVdfConnection() != null && m_session.App.ExplorerForm.ViewControl != null);
        }

        public void Dispose()
        {
            m_session.Dispose();
            Environment.SetEnvironmentVariable("BATCHPLOT_OUTPUT", null);
            if (Directory.Exists(m_output))
                Directory.Delete(m_output, true);
        }

        private static DevExpress.XtraGrid.Views.Grid.GridView Pages(PlotManagerDialog dialog)
        {
            return (DevExpress.XtraGrid.Views.Grid.GridView)Descendants(dialog).OfType<DevExpress.XtraGrid.GridControl>().First().MainView;
        }

        /// <summary> Selects the PDF, runs Batch Plot from the Actions menu and waits for the plot manager to list its pages. </summary>
        private PlotManagerDialog PlotTheSelectedPdf()
        {
            m_session.OnUi(() =>
            {
                FolderViewControl grid = (FolderViewControl)m_session.App.ExplorerForm.ViewControl;
                grid.View.FocusedRowHandle = Enumerable.Range(0, grid.View.RowCount).Single(i => ((FolderViewControl.Row)grid.View.GetRow(i)).Name == "set.pdf");
            });
            m_session.ClickMenu("ActionsHeader", "BatchPlot.Plot");
            PlotManagerDialog dialog = (PlotManagerDialog)m_session.WaitForForm("PlotManagerDialog");
            m_session.WaitUntil(() => Pages(dialog).RowCount == 2);
            Assert.Equal(new[] { "Sheet 1", "Sheet 2" }, m_session.OnUi(() => new[] { 0, 1 }.Select(i => ((Page)Pages(dialog).GetRow(i)).Sheet).ToArray()));
            return dialog;
        }

        [Fact]
        public void APdfPlottedFromTheClientToTheFileDeviceWritesItsPages()
        {
            PlotManagerDialog dialog = PlotTheSelectedPdf();
            m_session.OnUi(() =>
            {
                DevExpress.XtraEditors.ImageComboBoxEdit device = Descendants(dialog).OfType<DevExpress.XtraEditors.ImageComboBoxEdit>().Single(c => c.Name == "m_deviceComboBoxEdit");
                foreach (int row in new[] { 0, 1 })
                {
                    Pages(dialog).FocusedRowHandle = row;
                    device.EditValue = PrinterUtil.FileDevice;
                }
            });

            m_session.OnUi(() => dialog.BarManager.Items.Cast<DevExpress.XtraBars.BarItem>().Single(i => i.Name == "m_submitCmdItem").PerformClick());

            m_session.WaitUntil(() => Directory.Exists(m_output) && Directory.GetFiles(m_output).Length == 2);
            string sheet2 = Directory.GetFiles(m_output).Single(f => Path.GetFileName(f).StartsWith("set-Sheet 2"));
            using (PdfDocument printed = PdfSharp.Pdf.IO.PdfReader.Open(sheet2, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                Assert.Equal(1, printed.PageCount);
        }

        [Fact]
        public void TheSelectedPageIsPreviewedInThePlotManager()
        {
            PlotManagerDialog dialog = PlotTheSelectedPdf();

            m_session.OnUi(() => Pages(dialog).FocusedRowHandle = 1);

            PdfPlotPreviewProvider preview = null;
            m_session.WaitUntil(() => (preview = Descendants(dialog).OfType<PdfPlotPreviewProvider>().SingleOrDefault()) != null
                && preview.Page.Sheet == "Sheet 2" && Descendants(preview).OfType<PictureBox>().Single().Image != null);
            Assert.Equal(preview.Title, m_session.OnUi(() => preview.Parent.Text));
        }
    }
}
