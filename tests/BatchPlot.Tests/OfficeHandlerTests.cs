/*
 * Tests of the handlers ExtHandlerMgr returns for .pptx and .xlsx files. A page is printed to
 * PrinterUtil.FileDevice, and the files that appear under the folder named by OFFICE_PRINT_OUTPUT
 * are counted and read. Each test gets its own temporary folder; Dispose clears the variable and
 * deletes the folder. The spreadsheet test also writes a value under the current user's
 * PrinterPorts registry key and deletes that key again in a finally block.
 */
using System;
using System.IO;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.ExtensionHandler.Office;
using Connectivity.Explorer.Framework;
using Microsoft.Win32;
using Xunit;

namespace BatchPlot.Tests
{
    /// <summary> The Office handlers (036), found by extension, print through the Office host stand-ins. </summary>
    public class OfficeHandlerTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "bp-office-" + Guid.NewGuid().ToString("N"));

        public OfficeHandlerTests()
        {
            Directory.CreateDirectory(m_dir);
            // Output goes to a "printed" subfolder, which the assertions below read once the
            // handler is disposed.
            Environment.SetEnvironmentVariable("OFFICE_PRINT_OUTPUT", Path.Combine(m_dir, "printed"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("OFFICE_PRINT_OUTPUT", null);
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void APresentationIsOneLandscapePagePrintedByTheHostOncePerCopy()
        {
            string path = Path.Combine(m_dir, "deck.pptx");
            File.WriteAllText(path, "slides");
            // With a null file class, the .pptx extension alone decides the handler.
            object[] handlers = (object[])new ExtHandlerMgr().GetCommandHandler("document.batchplot", path, null);
            PowerPointPrintHandler handler = Assert.IsType<PowerPointPrintHandler>(handlers[0]);
            // The handler is disposed before the output folder is read, so the assertions run only
            // after printing has finished.
            using (handler)
            {
                Page page = Assert.Single(handler.Pages(new FileInfo(path)));
                // A presentation is reported as a single page, set to landscape.
                Assert.Equal(PageSetup.SetupOrientation.Landscape, page.Setup.Orientation);
                page.Device = PrinterUtil.FileDevice;
                page.Copies = 2;

                handler.Print(page);
            }

            string[] printed = Directory.GetFiles(Path.Combine(m_dir, "printed"));
            // Two copies give two files, each holding the source text "slides".
            Assert.Equal(2, printed.Length);
            Assert.All(printed, f => Assert.Equal("slides", File.ReadAllText(f)));
        }

        [Fact]
        public void APresentationWithAWatermarkButNoStampIsPrinted()
        {
            string path = Path.Combine(m_dir, "deck.pptx");
            File.WriteAllText(path, "slides");
            object[] handlers = (object[])new ExtHandlerMgr().GetCommandHandler("document.batchplot", path, null);
            PowerPointPrintHandler handler = Assert.IsType<PowerPointPrintHandler>(handlers[0]);
            using (handler)
            {
                Page page = Assert.Single(handler.Pages(new FileInfo(path)));
                page.Device = PrinterUtil.FileDevice;
                // No stamp, only an enabled "DRAFT" watermark. Copies is left as it was, and one
                // output file is expected.
                page.Stamp = null;
                page.Watermark = new Watermark { Enabled = true, Text = "DRAFT" };

                handler.Print(page);
            }

            Assert.Single(Directory.GetFiles(Path.Combine(m_dir, "printed")));
        }

        [Fact]
        public void ASpreadsheetSheetIsPrintedOnThePrinterThatTheUsersPrinterPortsList()
        {
            // Windows keeps each printer's port under the user's PrinterPorts key; here the test records the file device there.
            const string portsKey = @"Software\Microsoft\Windows NT\CurrentVersion\PrinterPorts";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(portsKey))
                key.SetValue(PrinterUtil.FileDevice, "winspool,FILE:,15,45");
            try
            {
                string path = Path.Combine(m_dir, "parts.xlsx");
                // The workbook is XML text with one worksheet named "Parts", holding one row of
                // two cells.
                File.WriteAllText(path, "<Workbook><Worksheet Name=\"Parts\"><Row Index=\"1\"><Cell Index=\"1\">bolt</Cell><Cell Index=\"2\">4</Cell></Row></Worksheet></Workbook>");
                object[] handlers = (object[])new ExtHandlerMgr().GetCommandHandler("document.batchplot", path, null);
                ExcelPrintHandler handler = Assert.IsType<ExcelPrintHandler>(handlers[0]);
                using (handler)
                {
                    Page page = Assert.Single(handler.Pages(new FileInfo(path)));
                    // The page's sheet name comes from the Worksheet's Name attribute.
                    Assert.Equal("Parts", page.Sheet);
                    page.Device = PrinterUtil.FileDevice;
                    page.Stamp = new Stamp { Enabled = true, Size = Stamp.StampSize.Small };

                    handler.Print(page);
                }

                string printed = Assert.Single(Directory.GetFiles(Path.Combine(m_dir, "printed")));
                // The printed output is the row's cells joined by a tab, "bolt" then "4", compared
                // after trimming.
                Assert.Equal("bolt\t4", File.ReadAllText(printed).Trim());
            }
            finally
            {
                // Passing false means no exception is thrown if the key is already gone.
                Registry.CurrentUser.DeleteSubKeyTree(portsKey, false);
            }
        }
    }
}
