/*
 * Tests of the batch-plot path. A handler is looked up through ExtHandlerMgr by command name, file
 * name and file class, and asked for a file's pages. A page is then printed with its device and
 * copy count set, and the files it writes are read back. Each test gets its own temporary folder
 * and sets the BATCHPLOT_OUTPUT environment variable to an "out" folder inside it. Dispose clears
 * the variable and deletes the folder. The last test clones a print job and checks that its
 * sources and page setups come through.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.BatchPlot;
using Connectivity.Explorer.ExtensionHandler.DWF;
using Connectivity.Explorer.ExtensionHandler.Pdf;
using Connectivity.Explorer.Framework;
using PdfSharp.Pdf;
using Xunit;

namespace BatchPlot.Tests
{
    /// <summary> The batch plot's jobs through the plug-in (031) and the handlers it finds by extension (035, 037). </summary>
    public class BatchPlotJobTests : IDisposable
    {
        /// <summary>
        /// Format "N" gives 32 hex digits with no hyphens. xUnit builds a new instance for each
        /// test, so each test gets a folder of its own.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "bp-jobs-" + Guid.NewGuid().ToString("N"));

        public BatchPlotJobTests()
        {
            Directory.CreateDirectory(m_dir);
            // The environment variable applies to the whole process. It is set here for this
            // test's folder and cleared in Dispose.
            Environment.SetEnvironmentVariable("BATCHPLOT_OUTPUT", Path.Combine(m_dir, "out"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BATCHPLOT_OUTPUT", null);
            // The recursive delete also removes the out folder and every file the handlers wrote
            // there.
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Casts the command-handler result to object[] and returns its first element as an
        /// IPrintHandler. It returns null when the array is empty or when that element is not an
        /// IPrintHandler.
        /// </summary>
        private static IPrintHandler BatchPlotHandler(string fileName, string fileClass)
        {
            object[] handlers = (object[])new ExtHandlerMgr().GetCommandHandler("document.batchplot", fileName, fileClass);
            return handlers.Length > 0 ? handlers[0] as IPrintHandler : null;
        }

        [Fact]
        public void EachFileTypeGetsItsHandlersPrintHandler()
        {
            // The handler type depends on the file: a .dwf file with no file class gets the DWF
            // handler, while a text file needs PRINTTO_FILE_CLASS to get the default print-to
            // handler.
            Assert.IsType<DwfPrintHandler>(BatchPlotHandler("plan.dwf", null));
            Assert.IsType<DefaultPrintToHandler>(BatchPlotHandler("notes.txt", DefaultExtHandler.PRINTTO_FILE_CLASS));
        }

        [Fact]
        public void AFilePrintedByItsShellProgramGoesToTheFileDeviceAsACopyPerPage()
        {
            string path = Path.Combine(m_dir, "notes.txt");
            File.WriteAllText(path, "notes");
            IPrintHandler handler = BatchPlotHandler(path, DefaultExtHandler.PRINTTO_FILE_CLASS);
            List<Page> pages = handler.Pages(new FileInfo(path));
            Page page = Assert.Single(pages);
            // With Copies at 2, the file device is expected to write two separate files, each
            // holding the source text "notes".
            page.Device = PrinterUtil.FileDevice;
            page.Copies = 2;

            handler.Print(page);

            // GetFiles lists only the top-level files of the output folder, so both copies must be
            // written directly there.
            string[] written = Directory.GetFiles(PrinterUtil.OutputFolder);
            Assert.Equal(2, written.Length);
            Assert.All(written, f => Assert.Equal("notes", File.ReadAllText(f)));
        }

        [Fact]
        public void APdfGivesOneNumberedPagePerSheetOnPaperMatchingItsSize()
        {
            string path = Path.Combine(m_dir, "set.pdf");
            using (PdfDocument document = new PdfDocument())
            {
                PdfPage letter = document.AddPage();
                // 612 by 792 points is 8.5 by 11 inches. Page sizes are asserted in hundredths of
                // an inch, so this sheet is expected to be 850 by 1100.
                letter.Width = PdfSharp.Drawing.XUnit.FromPoint(612);
                letter.Height = PdfSharp.Drawing.XUnit.FromPoint(792);
                PdfPage tabloid = document.AddPage();
                // 1224 by 792 points is 17 by 11 inches. Although the width here is the longer
                // side, the test expects Width 1100 and Height 1700, so the short edge is reported
                // as the width.
                tabloid.Width = PdfSharp.Drawing.XUnit.FromPoint(1224);
                tabloid.Height = PdfSharp.Drawing.XUnit.FromPoint(792);
                document.Save(path);
            }

            List<Page> pages = BatchPlotHandler(path, "printto").Pages(new FileInfo(path));

            // Sheet names are numbered from one in page order.
            Assert.Equal(new[] { "Sheet 1", "Sheet 2" }, pages.ConvertAll(p => p.Sheet).ToArray());
            // The third argument is a precision of 0 decimal places, so both values are rounded
            // before they are compared.
            Assert.Equal(850, pages[0].Size.Width, 0);
            Assert.Equal(1100, pages[0].Size.Height, 0);
            Assert.Equal(1100, pages[1].Size.Width, 0);
            Assert.Equal(1700, pages[1].Size.Height, 0);
        }

        [Fact]
        public void APdfSheetPrintedToTheFileDeviceIsWrittenAsAPdfOfItsPageOncePerCopy()
        {
            string path = Path.Combine(m_dir, "set.pdf");
            using (PdfDocument document = new PdfDocument())
            {
                // The first page keeps the default size and is never printed. Only the second,
                // 1224-point-wide page is used.
                document.AddPage();
                PdfPage tabloid = document.AddPage();
                tabloid.Width = PdfSharp.Drawing.XUnit.FromPoint(1224);
                tabloid.Height = PdfSharp.Drawing.XUnit.FromPoint(792);
                document.Save(path);
            }
            IPrintHandler handler = BatchPlotHandler(path, "printto");
            Page page = handler.Pages(new FileInfo(path))[1];
            page.Device = PrinterUtil.FileDevice;
            page.Copies = 2;

            handler.Print(page);

            // Unlike the text file, two copies of a PDF sheet produce a single file. That file
            // holds the page once per copy, hence a PageCount of 2.
            string written = Assert.Single(Directory.GetFiles(PrinterUtil.OutputFolder));
            using (PdfDocument printed = PdfSharp.Pdf.IO.PdfReader.Open(written, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
            {
                Assert.Equal(2, printed.PageCount);
                // Pages[1] is the second copy. Its width of 1224 points shows that the sheet keeps
                // its original size.
                Assert.Equal(1224, printed.Pages[1].Width.Point, 0);
            }
        }

        /// <summary>
        /// The job is copied with Clone. The copy is then checked for the source identity, both
        /// settings flags, the page's concrete type, sheet name, copy count and orientation.
        /// </summary>
        [Fact]
        public void APlotListKeepsItsSourcesAndPageSetupsThroughItsFile()
        {
            VaultPrintJob job = new VaultPrintJob("Plot list");
            PlotSource source = new PlotSource();
            source.Identity = new PlotableObjectIdentity { PlotId = 42, PlotName = "plan.dwg" };
            source.Settings.Latest = false;
            source.Settings.ReleasedBiased = true;
            job.Sources.Add(source);
            string path = Path.Combine(m_dir, "plan.dwg");
            File.WriteAllText(path, "plan");
            PlotFile plotFile = new PlotFile();
            // The plot file and the source are linked both ways: the source through PlotSource,
            // and the file through the source's Targets.
            plotFile.PlotSource = source;
            source.Targets.Add(plotFile);
            // VaultPage wraps a plain Page for the same file, with sheet "Layout1".
            VaultPage page = new VaultPage(plotFile, path, new Page(new FileInfo(path), "Layout1"));
            page.Copies = 3;
            page.Setup.Orientation = PageSetup.SetupOrientation.Landscape;
            job.Pages.Add(page);

            VaultPrintJob reopened = (VaultPrintJob)job.Clone();

            PlotSource source2 = Assert.Single(reopened.Sources);
            Assert.Equal(42, source2.Identity.PlotId);
            Assert.Equal("plan.dwg", source2.Identity.PlotName);
            Assert.False(source2.Settings.Latest);
            Assert.True(source2.Settings.ReleasedBiased);
            Page page2 = Assert.Single(reopened.Pages);
            // The cloned page must still be a VaultPage, not a base Page.
            Assert.IsType<VaultPage>(page2);
            Assert.Equal("Layout1", page2.Sheet);
            Assert.Equal(3, page2.Copies);
            Assert.Equal(PageSetup.SetupOrientation.Landscape, page2.Setup.Orientation);
        }
    }
}
