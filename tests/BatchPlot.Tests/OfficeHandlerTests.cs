using System;
using System.IO;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.ExtensionHandler.Office;
using Connectivity.Explorer.Framework;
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
            object[] handlers = (object[])new ExtHandlerMgr().GetCommandHandler("document.batchplot", path, null);
            PowerPointPrintHandler handler = Assert.IsType<PowerPointPrintHandler>(handlers[0]);
            using (handler)
            {
                Page page = Assert.Single(handler.Pages(new FileInfo(path)));
                Assert.Equal(PageSetup.SetupOrientation.Landscape, page.Setup.Orientation);
                page.Device = PrinterUtil.FileDevice;
                page.Copies = 2;

                handler.Print(page);
            }

            string[] printed = Directory.GetFiles(Path.Combine(m_dir, "printed"));
            Assert.Equal(2, printed.Length);
            Assert.All(printed, f => Assert.Equal("slides", File.ReadAllText(f)));
        }
    }
}
