using System;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using Connectivity.Common.BatchPlot;

using Xunit;
using PaperSize = Connectivity.Common.BatchPlot.PaperSize;

namespace BatchPlot.Tests
{
    public class PrinterUtilTests
    {
        [Fact]
        public void TheFileDeviceIsAlwaysInstalledSoBatchPlotCanStart()
        {
            Assert.True(PrinterUtil.IsPrinterInstalled());
            Assert.True(PrinterUtil.IsPrinterInstalled(PrinterUtil.FileDevice));
            Assert.False(PrinterUtil.IsPrinterInstalled("No Such Plotter"));
            Assert.False(PrinterUtil.IsPrinterInstalled(null));
            Assert.Contains(PrinterUtil.DefaultPrinter, PrinterUtil.InstalledPrinters);
        }

        [Fact]
        public void CompatiblePaperSizeMatchesEitherOrientationElseTheSmallestThatHoldsIt()
        {
            PaperSize landscapeA4 = new PaperSize(1169, 827);
            Assert.Equal(PaperKind.A4, PrinterUtil.GetPrinterCompatiblePaperSize(PrinterUtil.FileDevice, landscapeA4).PaperKind);

            PaperSize odd = new PaperSize(800, 1200);
            Assert.Equal(PaperKind.Legal, PrinterUtil.GetPrinterCompatiblePaperSize(PrinterUtil.FileDevice, odd).PaperKind);

            PaperSize huge = new PaperSize(9000, 9000);
            Assert.Equal(PrinterUtil.GetDefaultPaperSize(PrinterUtil.FileDevice), PrinterUtil.GetPrinterCompatiblePaperSize(PrinterUtil.FileDevice, huge));

            PaperSize byMatch = PrinterUtil.GetPrinterCompatiblePaperSize(PrinterUtil.FileDevice, odd, (a, b) => a.PaperKind == PaperKind.Tabloid);
            Assert.Equal(PaperKind.Tabloid, byMatch.PaperKind);
        }

        [Fact]
        public void PaperSizesMeasureInTheirOwnUnit()
        {
            PaperSize a4 = PrinterUtil.GetPrinterCompatiblePaperSize(PrinterUtil.FileDevice, new PaperSize(827, 1169));
            Assert.False(a4.IsInch);
            Assert.Equal(210.1, a4.MeasureWidth);
            PaperSize letter = PrinterUtil.GetPrinterCompatiblePaperSize(PrinterUtil.FileDevice, new PaperSize(850, 1100));
            Assert.True(letter.IsInch);
            Assert.Equal("8.50 x 11.00 Inches", PrinterUtil.GetSheetSize(letter.MeasureWidth, letter.MeasureHeight, letter.IsInch, CultureInfo.InvariantCulture.NumberFormat).ToString());
        }

        [Fact]
        public void StampTextHoldsTheChosenFieldsOnly()
        {
            Page page = new Page(new FileInfo(Path.Combine(Path.GetTempPath(), "plan.dwg")), "Layout1");
            page.Device = PrinterUtil.FileDevice;
            page.Stamp = new Stamp { UseFileName = true, UseSheetName = true, UseDateTime = false, UseDeviceName = true, UserName = "Administrator" };
            Assert.Equal("plan.dwg, Layout1, PrintToFile", PrinterUtil.GetFormattedStamp(page));
            page.Stamp.UseUserName = true;
            page.Stamp.UseFileName = false;
            Assert.Equal("Layout1, Administrator, PrintToFile", PrinterUtil.GetFormattedStamp(page));
        }

        [Fact]
        public void PrinterNameLosesItsPort()
        {
            Assert.Equal("HP LaserJet", PrinterUtil.GetPrinterNameWithoutPort("HP LaserJet on Ne01:"));
            Assert.Equal("HP LaserJet", PrinterUtil.GetPrinterNameWithoutPort("HP LaserJet"));
        }

        [Fact]
        public void PageSetupSurvivesAPlotSetFileRoundTrip()
        {
            PageSetup setup = new PageSetup { Device = PrinterUtil.FileDevice, Scale = PageSetup.SetupScale.Scale1_2, Orientation = PageSetup.SetupOrientation.Landscape, Copies = 3 };
            setup.Size = new PaperSize(1169, 1654) { PaperName = "A3", PaperKind = PaperKind.A3 };
            setup.Stamp.Enabled = true;
            setup.Stamp.Color = System.Drawing.Color.Red;
            setup.Watermark.Text = "DRAFT";
            XmlSerializer serializer = new XmlSerializer(typeof(PageSetup));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, setup);
            PageSetup read = (PageSetup)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal(PageSetup.SetupScale.Scale1_2, read.Scale);
            Assert.Equal(PageSetup.SetupOrientation.Landscape, read.Orientation);
            Assert.Equal(3, read.Copies);
            Assert.Equal(setup.Size, read.Size);
            Assert.Equal("A3", read.Size.PaperName);
            Assert.True(read.Stamp.Enabled);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), read.Stamp.Color.ToArgb());
            Assert.Equal("DRAFT", read.Watermark.Text);
        }

        [Fact]
        public void ClonedSetupDoesNotShareStampOrPaper()
        {
            PageSetup setup = new PageSetup { Size = new PaperSize(850, 1100) };
            PageSetup clone = (PageSetup)setup.Clone();
            clone.Stamp.Enabled = true;
            clone.Size.Width = 1100;
            Assert.False(setup.Stamp.Enabled);
            Assert.Equal(850, setup.Size.Width);
        }
    }

    public class PrintJobTests
    {
        private static PrintJob Job(int count)
        {
            PrintJob job = new PrintJob("j");
            for (int i = 0; i < count; i++)
                job.Pages.Add(new Page { Sheet = i.ToString() });
            return job;
        }

        private static string Order(PrintJob job)
        {
            return string.Concat(job.Pages.ConvertAll(p => p.Sheet));
        }

        [Fact]
        public void MoveUpAndDownShiftSelectedRowsButNotPastTheEnds()
        {
            PrintJob job = Job(5);
            job.MoveUp(new[] { 0, 2, 3 });
            Assert.Equal("02314", Order(job));
            job.MoveDown(new[] { 4, 2 });
            Assert.Equal("02134", Order(job));
            job.MoveUp(new[] { 0, 1 });
            Assert.Equal("02134", Order(job));
        }
    }
}
