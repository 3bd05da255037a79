/*
 * Builds a .dwf package as a zip that holds only manifest.xml with two sections. It asks the
 * handler manager for its batch-plot handler and prints every page to the file device with the
 * plot stamp turned on. The constructor creates a unique temp folder and points BATCHPLOT_OUTPUT
 * inside it; Dispose clears the variable and deletes the folder. The test expects one output file
 * per section, named package-section-copy, with the section name in its content.
 */
using System;
using System.IO;
using System.IO.Compression;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.Framework;
using Xunit;

namespace ExtensionHandlers.Tests
{
    /// <summary> The .dwf handler (035) as the batch plot finds it by extension; a package is a zip whose manifest lists its sections. </summary>
    public class DwfPlotTests : IDisposable
    {
        /// <summary>
        /// A Guid-based name keeps each test instance's package and output apart.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "dwf-plot-" + Guid.NewGuid().ToString("N"));

        public DwfPlotTests()
        {
            Directory.CreateDirectory(m_dir);
            Environment.SetEnvironmentVariable("BATCHPLOT_OUTPUT", Path.Combine(m_dir, "out"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BATCHPLOT_OUTPUT", null);
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void EachSectionPlottedWithThePlotStampIsPrintedFromItsStampedCopy()
        {
            string path = Path.Combine(m_dir, "plans.dwf");
            // The using blocks close the writer and then the archive, so the manifest is written
            // to disk before the handler opens the package.
            using (ZipArchive package = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            using (StreamWriter manifest = new StreamWriter(package.CreateEntry("manifest.xml").Open()))
                manifest.Write("<Manifest><Section name=\"s1\" type=\"com.autodesk.dwf.ePlot\"/><Section name=\"s2\" type=\"com.autodesk.dwf.ePlot\"/></Manifest>");
            // The first handler returned for this file and command is used.
            IPrintHandler handler = (IPrintHandler)((object[])new ExtHandlerMgr().GetCommandHandler("document.batchplot", path, null))[0];

            foreach (Page page in handler.Pages(new FileInfo(path)))
            {
                // The device and stamp are set on each page before Print, so every section goes to
                // a file and is stamped.
                page.Device = PrinterUtil.FileDevice;
                page.Stamp.Enabled = true;
                handler.Print(page);
            }
            ((IDisposable)handler).Dispose();

            // Two files for two sections; plans-s2-1.txt is the first copy of section s2.
            Assert.Equal(2, Directory.GetFiles(PrinterUtil.OutputFolder).Length);
            Assert.Contains("Section: s2", File.ReadAllText(Path.Combine(PrinterUtil.OutputFolder, "plans-s2-1.txt")));
        }
    }
}
