/*
 * Plots one sheet of a two-sheet Inventor drawing through the batch-plot handler that the
 * signed-in explorer client finds for an .idw file, then checks the files the file printer writes.
 * The constructor points INVENTOR_PRINT_OUTPUT at a fresh temporary folder, and Dispose clears the
 * variable and deletes the folder, so each test instance gets its own output. AddDrawing writes
 * the drawing locally and checks it in. The test then reads its pages, prints the second one with
 * two copies and a watermark, and reads the output back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Connectivity.WebServices.Store;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.BatchPlot;
using Connectivity.Explorer.ExtensionHandlerInventor;
using Connectivity.Explorer.Framework;
using Connectivity.Proxies.Security;
using Connectivity.Proxies.Utils;
using Connectivity.Services.Document;
using ExplorerClient.Tests;
using Xunit;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;
using File = System.IO.File;

namespace ExtensionHandlers.Tests
{
    /// <summary> The Inventor handlers (039) as the signed-in explorer client finds them by extension. </summary>
    public class InventorPlotTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps the folder unique, so Directory.GetFiles below counts only
        /// this run's output.
        /// </summary>
        private readonly string m_output = Path.Combine(Path.GetTempPath(), "inventor-print-" + Guid.NewGuid().ToString("N"));

        public InventorPlotTests()
        {
            Environment.SetEnvironmentVariable("INVENTOR_PRINT_OUTPUT", m_output);
        }

        public void Dispose()
        {
            // Setting the variable to null removes it from the process environment, so later code
            // does not print into the deleted folder.
            Environment.SetEnvironmentVariable("INVENTOR_PRINT_OUTPUT", null);
            if (Directory.Exists(m_output))
                Directory.Delete(m_output, true);
        }

        /// <summary> A drawing of the Inventor stand-in with two sheets, checked in to $/Drawings and kept in the local work folder. </summary>
        private static FileVersion AddDrawing(string work, string name)
        {
            SecurityContext context = new SecurityContext("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "");
            SecurityServiceMethods.SignIn(context);
            CommonProxyInfo.Instance.SecurityContext = context;
            Directory.CreateDirectory(work);
            string path = Path.Combine(work, name);
            // Sheet sizes are in centimetres: 43.18 x 27.94 is 17 x 11 inches and 27.94 x 21.59 is
            // 11 x 8.5 inches.
            File.WriteAllText(path, "<Document SoftwareVersion=\"26\" DatabaseRevisionId=\"{1}\">"
                + "<Sheet Name=\"Sheet:1\" Width=\"43.18\" Height=\"27.94\" /><Sheet Name=\"Sheet:2\" Width=\"27.94\" Height=\"21.59\" /></Document>");
            Folder folder = FolderServices.Instance.AddFolder(FolderServices.Instance.GetRootFolder(), "Drawings", false);
            return FolderServices.Instance.AddFile(folder, path, "added", null, null, null, null, null, FileClassification.DesignDocument, false).FileVersion;
        }

        [Fact]
        public void ADrawingSheetPlotsThroughItsHandlerToTheFilePrinterWithItsWatermark()
        {
            using (UiSession session = UiSession.Run(icon => new Workgroup(icon)))
            {
                session.SignInWith("Administrator", "");
                session.WaitUntil(() => session.App.GetVdfConnection() != null);
                string work = Path.Combine(session.DataFolder, "work");
                FileVersion drawing = AddDrawing(work, "Plan.idw");
                string path = Path.Combine(work, "Plan.idw");

                // The lookup passes the local path and the DesignDocument classification, and the
                // first handler returned must be the Inventor drawing print handler.
                object[] handlers = (object[])ExplorerApp.Instance.ExtHandlerManager.GetCommandHandler("document.batchplot", path, "DesignDocument");
                IPrintHandler handler = Assert.IsType<InventorDrawingPrintHandler>(handlers[0]);
                List<Page> pages = handler.Pages(new FileInfo(path));
                Assert.Equal(new[] { "Sheet:1", "Sheet:2" }, pages.ConvertAll(p => p.Sheet).ToArray());
                // The 27.94 x 21.59 cm sheet goes on the file printer's letter paper, turned landscape.
                Assert.Equal(850, pages[1].Size.Width, 0);
                Assert.Equal(1100, pages[1].Size.Height, 0);
                Assert.Equal(PageSetup.SetupOrientation.Landscape, pages[1].Setup.Orientation);

                // The plot file wraps the vaulted version with an empty list of other versions,
                // and the page ties it to the local path and the second sheet's page.
                VaultPage page = new VaultPage(new PlotFile(drawing, new List<FileVersion>(), new PlotSource()), path, pages[1]);
                page.Device = PrinterUtil.FileDevice;
                page.Copies = 2;
                page.Watermark.Enabled = true;
                page.Watermark.Text = "DRAFT";
                handler.Print(page);

                string[] printed = Directory.GetFiles(m_output);
                // An ordinal sort fixes the copy order; the names end in the copy number, with the
                // colon of Sheet:2 turned into an underscore.
                Array.Sort(printed, StringComparer.Ordinal);
                Assert.Equal(new[] { "Plan-Sheet_2-1.txt", "Plan-Sheet_2-2.txt" }, Array.ConvertAll(printed, Path.GetFileName));
                // Only the first copy's text is checked for the printer name, the sheet name and
                // the watermark text.
                string printOut = File.ReadAllText(printed[0]);
                Assert.Contains("Printer: " + PrinterUtil.FileDevice, printOut);
                Assert.Contains("Sheet: Sheet:2", printOut);
                Assert.Contains("DRAFT", printOut);
                ((IDisposable)handler).Dispose();
            }
        }
    }
}
