/*
 * Drives an Excel instance through COM interop to list a workbook's worksheets as printable pages
 * and to print one chosen worksheet. Pages reads each sheet's current page setup into a Page
 * object. Print reopens the file and writes the Page's printer, orientation, paper, scale and
 * color back onto the matching sheet. It then adds watermark shapes and a header or footer stamp
 * picture, prints, and closes the workbook without saving. Both methods wrap their Excel work in
 * ChangeLocaleHelper, which may switch the thread culture to en-US for the duration. One Excel
 * application, a printer-to-port map read from the registry, and a detected port keyword are
 * cached in fields and shared across calls until Dispose quits Excel.
 */
using System;
using System.IO;

using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using System.Globalization;

using Microsoft.Office;
using Microsoft.Office.Core;
using Microsoft.Office.Interop;
using Excel = Microsoft.Office.Interop.Excel;
using System.Drawing;
using Microsoft.Win32;

using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Common.Windows;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Currency;
using Connectivity.Explorer.BatchPlot;
using System.Drawing.Printing;
using PaperSize = Connectivity.Common.BatchPlot.PaperSize;



namespace Connectivity.Explorer.ExtensionHandler.Office
{
    /// <summary>
    /// Implements IPrintHandler for Excel workbooks. Each instance owns at most one Excel
    /// application at a time: App creates it lazily and Dispose quits it, so callers should dispose
    /// the handler when done.
    /// </summary>
    public class ExcelPrintHandler : IPrintHandler, IDisposable
    {
        /// <summary>
        /// Created lazily by the App property; null until first use and null again after Dispose.
        /// </summary>
        private Excel.Application m_application = null;
        /// <summary>
        /// Cache of printer name to port text parsed from the registry, built on the first
        /// GetPrinterPortsByPrinterName call. AddPrinterPortInfo indexes it, so it must be filled
        /// first.
        /// </summary>
        private Dictionary<string, string> m_printerPorts = null;
        public const string XLS_EXTENSION = ".xls";
        /// <summary>
        /// Major version of the running Excel, with -1 meaning not yet read or not available.
        /// </summary>
        private int m_appVersion = -1;
        /// <summary>
        /// Word found between the printer name and the port in Excel's ActivePrinter string. Once
        /// found, AddPrinterPortInfo reuses it for every later printer.
        /// </summary>
        private string m_portKeyWord = string.Empty;

        public ExcelPrintHandler()
        {
        }

        #region IDisposable Members

        /// <summary>
        /// Quits the Excel instance if one was started; a later use of App starts a new one.
        /// </summary>
        public void Dispose()
        {
            if (m_application != null)
            {
                m_application.Quit();
                m_application = null;
            }
        }

        #endregion

        #region IPrintHandler Members

        /// <summary>
        /// Prints the worksheet named by page.Sheet. Settings are applied in a fixed order:
        /// printer, orientation, paper, scale, color, then watermark and stamp, because
        /// AddWatermark reads margins and page breaks that depend on the earlier setup. The
        /// workbook is closed without saving, so none of these changes reach the file. The name
        /// test is an exact, case-sensitive comparison, so a Sheet that matches no worksheet prints
        /// nothing and raises no error.
        /// </summary>
        public void Print(Page page)
        {
            // Type.Missing stands for omitted optional COM arguments; falseObj is boxed once and
            // reused in PrintOut and Close.
            object missing = Type.Missing;
            object falseObj = false;
            Excel.Workbook workbook = null;

            // All Excel work runs inside the locale helper, so the thread culture is restored when
            // the block ends, even on exceptions.
            using(new ChangeLocaleHelper(App))
            {
                try
                {
                    // Turning alerts off keeps Excel from showing dialogs that would block an
                    // automated open or close.
                    App.DisplayAlerts = false;
                    // Opens the file with every optional Open argument left at Excel's default.
                    workbook = App.Workbooks.Open(page.File.FullName, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    // Exclusive access is requested before any sheet is changed.
                    ExclusiveAccess(workbook);
                    foreach (Excel.Worksheet worksheet in workbook.Worksheets)
                    {
                        if (worksheet.Name == page.Sheet)
                        {
                            //Setting up printer
                            GetPrinterPortsByPrinterName(page.Device);
                            // GetPrinterPortsByPrinterName must run first, because
                            // AddPrinterPortInfo looks up ports in the map it fills. A page.Device
                            // missing from that map throws KeyNotFoundException and stops the
                            // print. ActivePrinter is then set to the name-plus-port string built
                            // by AddPrinterPortInfo.
                            App.ActivePrinter = AddPrinterPortInfo(page.Device);

                            //Setting up orientation
                            if (page.Setup.Orientation == PageSetup.SetupOrientation.landscape)
                            {
                                worksheet.PageSetup.Orientation = Excel.XlPageOrientation.xlLandscape;
                            }
                            else
                            {
                                // Portrait also covers unspecified and any other orientation that
                                // is not landscape.
                                worksheet.PageSetup.Orientation = Excel.XlPageOrientation.xlPortrait;
                            }
                            //Setting up paper size
                            Excel.XlPaperSize paper = GetExcelPaperByPaperKind(page.Size.PaperKind);
                            // Known paper kinds map straight to an Excel constant. Custom and
                            // unmapped kinds come back as xlPaperUser; for those, the printer's
                            // own paper number is found by name and cast to XlPaperSize.
                            if (paper != Excel.XlPaperSize.xlPaperUser)
                            {
                                worksheet.PageSetup.PaperSize = paper;
                            }
                            else
                            {
                                //We want to keep the user defined page size.
                                worksheet.PageSetup.PaperSize = (Excel.XlPaperSize)GetPaperRawKind(page);
                            }

                            //Setting up scale or fit to page
                            if (page.Setup.Scale == PageSetup.SetupScale.fit)
                            {
                                // Fit mode means one page tall by one page wide. Setting Zoom to
                                // false makes Excel use the FitToPages values instead of a
                                // percentage.
                                worksheet.PageSetup.FitToPagesTall = 1;
                                worksheet.PageSetup.FitToPagesWide = 1;
                                worksheet.PageSetup.Zoom = false;
                            }
                            else
                            {
                                // Any other scale setting prints at 100 percent zoom, replacing
                                // the sheet's own zoom or fit values.
                                worksheet.PageSetup.Zoom = 100;
                            }

                            //Setting up black and white or color
                            worksheet.PageSetup.BlackAndWhite = (page.Setup.Color == Connectivity.Common.BatchPlot.PageSetup.SetupColor.blackWhite);

                            // A watermark is drawn only when it is present, enabled and has
                            // non-empty text. It comes after all page setup, because
                            // AddWatermark's positions depend on the margins and page breaks.
                            if (page.Watermark != null)
                            {
                                if (page.Watermark.Enabled && !StringUtils.IsNullOrEmpty(page.Watermark.Text))
                                {
                                    AddWatermark(worksheet, page);
                                }
                            }
                            // The stamp is added last before printing; AddStamp itself returns
                            // early when the formatted stamp text is empty.
                            if (page.Stamp != null && page.Stamp.Enabled == true)
                            {
                                AddStamp(worksheet, page);
                            }
                            // Prints the sheet to page.Device with page.Copies copies, no preview,
                            // not to file and uncollated. From and To are omitted, so all pages of
                            // the sheet print.
                            worksheet.PrintOut(
                                missing,		// From
                                missing,		// To
                                page.Copies,
                                falseObj,		// Preview
                                page.Device,	// DEVICE
                                falseObj,		// Print to file
                                falseObj,		// Collate
                                missing);
                        }
                    }
                }
                finally
                {
                    // workbook is still null if Open threw, so only an opened workbook is closed.
                    // SaveChanges is false, so all setup, watermark and stamp edits are discarded.
                    if (workbook != null)
                    {
                        workbook.Close(falseObj, falseObj, missing);
                    }
                }
            }
        }

        /// <summary>
        /// For a shared multi-user workbook, asks Excel for exclusive access before it is modified
        /// for printing. Any exception is swallowed, so Print continues even when exclusive access
        /// cannot be obtained.
        /// </summary>
        private void ExclusiveAccess(Excel.Workbook workbook)
        {
            try
            {
                /*
                 *  This method attempts to place this workbook in 
                 *  exclusive access. If another user has removed the document from the collaboration, 
                 *  the application will not receive further updates from that user and the applications
                 *  unique resistration will be removed 
                 */
                if (workbook.MultiUserEditing)
                {
                    workbook.ExclusiveAccess();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true for the fixed set of capabilities listed in the switch; every other
        /// capability value falls through to false.
        /// </summary>
        public bool Supports(PrintHandlerCapabilities cap)
        {
            switch (cap)
            {
                case PrintHandlerCapabilities.Copies:
                case PrintHandlerCapabilities.SupportsColorPlot:
                case PrintHandlerCapabilities.CanUpdateRefs:
                case PrintHandlerCapabilities.SupportsLayouts:
                case PrintHandlerCapabilities.SupportsModelSpace:
                case PrintHandlerCapabilities.SupportsExtents:
                case PrintHandlerCapabilities.SupportsPlotterDpi:
                case PrintHandlerCapabilities.SupportsScale:
                case PrintHandlerCapabilities.SupportsWatermarks:
                case PrintHandlerCapabilities.SupportsStamping:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Opens the workbook and builds one Page per worksheet, in workbook order, from each
        /// sheet's current page setup. ActivePrinter belongs to the Excel application rather than
        /// the sheet, so every page gets the same device. Screen updating is off while reading. The
        /// finally block closes all open workbooks and restores screen updating, and it also runs
        /// when Open fails.
        /// </summary>
        public List<Page> Pages(FileInfo fi)
        {
            List<Page> workSheetNameList = new List<Page>();
            // Read before ChangeLocaleHelper runs, so sheet-size matching uses the caller's
            // original number format rather than a temporarily switched en-US one.
            System.Globalization.NumberFormatInfo numFormat = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;

            using(new ChangeLocaleHelper(App))
            {

                try
                {
                    App.DisplayAlerts = false;
                    App.ScreenUpdating = false;

                    Excel.Workbook workbook = App.Workbooks.Open(fi.FullName, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                    foreach (Excel.Worksheet sheet in workbook.Worksheets)
                    {
                        Page page = new Page(fi, sheet.Name);
                        //derive printer from file or default
                        string printerNameNoPort = PrinterUtil.GetPrinterNameWithoutPort(App.ActivePrinter);
                        if (PrinterUtil.IsPrinterInstalled(printerNameNoPort))
                        {
                            page.Device = printerNameNoPort;
                        }
                        else
                        {
                            page.Device = PrinterUtil.DefaultPrinter;
                        }

                        Excel.XlPaperSize paperSize = sheet.PageSetup.PaperSize;
                        // GetFormatSize returns the printer's matching paper for a standard kind,
                        // or the printer's default paper for custom or unmapped sizes. The width,
                        // height and inch flag of that size are then matched to a sheet size name.
                        page.Size = GetFormatSize(paperSize, page.Device);

                        // match the sheet size to a supported size
                        page.Setup.SheetSize = PrinterUtil.GetSheetSize(page.Size.MeasureWidth,
                                                                page.Size.MeasureHeight,
                                                                page.Size.IsInch,
                                                                numFormat).ToString();

                        if (sheet.PageSetup.Orientation == Excel.XlPageOrientation.xlLandscape)
                        {
                            page.Setup.Orientation = PageSetup.SetupOrientation.landscape;
                        }
                        else
                        {
                            page.Setup.Orientation = PageSetup.SetupOrientation.portrait;
                        }
                        if (sheet.PageSetup.BlackAndWhite == false)
                        {
                            page.Setup.Color = PageSetup.SetupColor.original;
                        }
                        else
                        {
                            page.Setup.Color = PageSetup.SetupColor.blackWhite;
                        }

                        // Excel reports Zoom as a bool false when the sheet fits to pages and as a
                        // number otherwise. Only a boxed false is read as fit; a numeric zoom of
                        // any value becomes none.
                        if (sheet.PageSetup.Zoom is bool && ((bool)sheet.PageSetup.Zoom) == false)
                        {
                            page.Setup.Scale = PageSetup.SetupScale.fit;
                        }
                        else
                        {
                            page.Setup.Scale = PageSetup.SetupScale.none;
                        }

                        workSheetNameList.Add(page);
                    }
                    // The list is returned from inside the try, so the finally block closes
                    // workbooks and restores screen updating before the caller receives it.
                    return workSheetNameList;

                }
                finally
                {
                    // Closes every open workbook in this Excel instance, not just the one opened
                    // above.
                    App.Workbooks.Close();
                    App.ScreenUpdating = true;
                }
            }
        }

        /// <summary>
        /// Delegates to the shared default handler; the settings argument is not passed on.
        /// </summary>
        public Dictionary<FileVersion, List<FileVersion>> GetRelatedFiles(List<FileVersion> files,
                                                                          bool useRelatedDwf,
                                                                          PlotableObjectSettings settings)
        {
            return DefaultRelatedFileVersionHandler.GetRelatedFiles(files, useRelatedDwf);
        }

        /// <summary>
        /// Delegates to the shared default handler, passing all three arguments.
        /// </summary>
        public Dictionary<FileVersion, List<FileVersion>> GetReferencedFiles(List<FileVersion> files,
                                                                             bool useRelatedDwf,
                                                                             PlotableObjectSettings settings)
        {
            return DefaultRelatedFileVersionHandler.GetReferencedFiles(files, useRelatedDwf, settings);
        }

        /// <summary>
        /// Every Excel page uses the default preview provider, whatever the page.
        /// </summary>
        public Type GetPlotPreviewProvider(Page page)
        {
            return typeof(DefaultPlotPreviewProvider);
        }
        
        /// <summary>
        /// Returns null, not an empty list; no extra devices are offered.
        /// </summary>
        public List<string> GetExtraDevices()
        {
            return null;
        }

        /// <summary>
        /// Returns null; no plot styles are offered for Excel files.
        /// </summary>
        public List<string> GetPlotStyles()
        {
            return null;
        }

        /// <summary>
        /// Performs no work before download.
        /// </summary>
        public void PreDownload(FileResolutionSettings resolveSettings, Dictionary<string, string> virtualToLocalPathMap)
        {
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Starts Excel on first access and reuses that instance afterwards. Any failure while
        /// creating it is reported as a new exception carrying the officeInstallationRequired
        /// resource message.
        /// </summary>
        private Excel.Application App
        {
            get
            {
                try
                {
                    if (m_application == null)
                    {
                        m_application = new Excel.ApplicationClass();
                    }
                }
                catch
                {
                    throw new Exception(Resource.officeInstallationRequired);
                }
                return m_application;
            }
        }

        /// <summary>
        /// Parses Excel's Version string once and caches the major number; for example, "12.0"
        /// gives 12. It reads m_application directly instead of App, so it never starts Excel. The
        /// value stays -1 until Excel is running and reports a non-empty version.
        /// </summary>
        private int ApplicationVersion
        {
            get
            {
                if (m_appVersion == -1 && m_application != null)
                {//this is a bit aggressive, but there is no app version property on Excel files
                    if (!StringUtils.IsNullOrEmpty(m_application.Version))
                    {
                        Version excelVersion = new Version(m_application.Version);
                        m_appVersion = excelVersion.Major;
                    }
                }
                return m_appVersion;
            }
        }

        /// <summary>
        /// Excel doesn't support multiple pages in the watermark.  We can workaround it
        /// by calculating locations of the page breaks.  However, these locations only 
        /// exist once the page size and margins are set.  So, this needs to be the last
        /// post-processing function.
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="pageSetup"></param>
        void AddWatermark(Excel.Worksheet worksheet, Page pageSetup)
        {
            // colPoints hold horizontal watermark centres, one per page column; rowPoints hold
            // vertical positions, one per page row. Every row is paired with every column, so a
            // sheet two pages wide and three tall gets six watermarks.
            List<double> colPoints = new List<double>();
            List<double> rowPoints = new List<double>();
            double height = 0;
            double width = 0;
            double textHeight = 0;
            double textWidth = 0;
            // Sizes are divided by 100 as hundredths of an inch, then converted to points; a width
            // of 850 gives 8.5 inches, or 612 points. For landscape, width and height are swapped
            // to match the printed page.
            if (pageSetup.Setup.Orientation == PageSetup.SetupOrientation.portrait ||
                    pageSetup.Setup.Orientation == PageSetup.SetupOrientation.unspecified)
            {
                height = App.InchesToPoints(pageSetup.Size.Height / 100d);
                width = App.InchesToPoints(pageSetup.Size.Width / 100d);
            }
            else
            {
                height = App.InchesToPoints(pageSetup.Size.Width / 100d);
                width = App.InchesToPoints(pageSetup.Size.Height / 100d);
            }

            // Printable height removes the top and bottom margins plus the header and footer
            // margins; printable width removes the left and right margins. With a 612-point width
            // and 54-point side margins, textWidth is 504.
            textHeight = height - worksheet.PageSetup.TopMargin - worksheet.PageSetup.BottomMargin -
                            worksheet.PageSetup.HeaderMargin - worksheet.PageSetup.FooterMargin;
            textWidth = width - worksheet.PageSetup.LeftMargin -
                        worksheet.PageSetup.RightMargin;
            //get the page break points
            worksheet.Activate();
            Excel.Range lastCell = worksheet.Cells[65535, 255] as Excel.Range;
            lastCell.Select();
            // The first column centre is half the printable width from the left edge, and each
            // vertical page break adds a centre half a printable width to its right. With
            // textWidth 504 and one break at 500, the centres are 252 and 752.
            colPoints.Add(textWidth / 2); 
            foreach (object pageBreak in worksheet.VPageBreaks)
            {
                double loc = (double)((Excel.VPageBreak)pageBreak).Location.Left;
                colPoints.Add(loc + textWidth / 2);
            }

            // Page location centres each watermark vertically on its page the same way: half the
            // printable height, then each horizontal break plus that half.
            if (pageSetup.Watermark.Location == Watermark.WatermarkLocation.page)
            {
                rowPoints.Add(textHeight / 2);
                foreach (object pageBreak in worksheet.HPageBreaks)
                {
                    double loc = (double)((Excel.HPageBreak)pageBreak).Location.Top;
                    rowPoints.Add(loc + textHeight / 2);
                }
            }
            else
            {
                // Any other location puts a row at each horizontal break's top, plus one more a
                // full printable height below the last break. With no breaks lastHeight stays 0,
                // so the single row is at textHeight. For breaks at 700 and 1400 with textHeight
                // 650, the rows are 700, 1400 and 2050.
                double lastHeight = 0;
                foreach (object pageBreak in worksheet.HPageBreaks)
                {
                    lastHeight = (double)((Excel.HPageBreak)pageBreak).Location.Top;
                    rowPoints.Add(lastHeight);
                }
                rowPoints.Add(lastHeight + textHeight);
            }

            worksheet.Shapes.AddLine(0, 0, 0.1F, 0.1F).Delete(); //there's a bug in the excel library that prevents the watermark from appearing on the
            //first page until another shape has been added.  This is not always true, because
            //when you add a text box first the watermark appears on the first page.  However, if 
            //a textbox is already on the sheet it will appear there.  And, inserting any shape, removing
            //it, and then re-inserting the text box causes the watermark to apear.  The insert/delete
            //operation is undoable without removing watermark.  What I'm getting at is that this is
            //as fair as I can reasonably fix this, given that this in the context of what the Excel
            //object library does.

            foreach (double row in rowPoints)
            {
                // DrawWater places one text effect for each row and column pair, centred on or
                // offset from that point according to the watermark location.
                foreach (double col in colPoints)
                {
                    DrawWater(worksheet, pageSetup, row, col);
                }
            }
        }

        /// <summary>
        /// Maps Excel's paper constant to a PaperKind and returns the first printer-supported paper
        /// size of that kind. Custom, which includes every Excel size not listed in GetPaperKind,
        /// never matches, so those sheets fall back to the printer's default paper size.
        /// </summary>
        private PaperSize GetFormatSize(Excel.XlPaperSize paperSize, string printerName)
        {
            System.Drawing.Printing.PaperKind pkind = GetPaperKind(paperSize);

            foreach (PaperSize p in PrinterUtil.GetSupportedPaperSizes(printerName))
            {
                if (pkind == p.PaperKind && pkind != System.Drawing.Printing.PaperKind.Custom)
                {
                    return p;
                }
            }

            return PrinterUtil.GetDefaultPaperSize(printerName);
        }

        /// <summary>
        /// Adds one watermark text effect at the given point. The font size treats the integer
        /// value of Watermark.Size as thousandths of an inch: 500 gives 0.5 inch, or 36 points.
        /// Both version branches fill with the watermark color at 0.5 transparency and hide the
        /// outline.
        /// </summary>
        private void DrawWater(Excel.Worksheet worksheet, Page page, double top, double left)
        {
            double fontsize = App.InchesToPoints((int)page.Watermark.Size / 1000d);
            Excel.Shape shape = worksheet.Shapes.AddTextEffect(MsoPresetTextEffect.msoTextEffect1 - 1,
                page.Watermark.Text, page.Watermark.Font, (float)fontsize, MsoTriState.msoFalse, MsoTriState.msoFalse,
                0, 0);

            //Excel is bloody weird, version 12 has different fill parameters for text effects than
            //earlier versions.
            if (this.ApplicationVersion >= 12)
            {
                shape.TextFrame2.TextRange.Font.Fill.Solid();
                shape.TextFrame2.TextRange.Font.Fill.ForeColor.RGB = ColorTranslator.ToWin32(
                                                                           page.Watermark.Color);
                shape.TextFrame2.TextRange.Font.Fill.Transparency = 0.5f;
                shape.TextFrame2.TextRange.Font.Line.Visible = MsoTriState.msoFalse;
                shape.TextFrame2.TextRange.Font.Shadow.Visible = MsoTriState.msoFalse;
            }
            else
            {
                shape.Fill.Solid();
                shape.Fill.ForeColor.RGB = ColorTranslator.ToWin32(
                                                                           page.Watermark.Color);
                shape.Fill.Transparency = 0.5f;
                shape.Fill.Visible = MsoTriState.msoTrue;            
            }
            shape.Line.Visible = MsoTriState.msoFalse;

            //resize the textbox to maintain aspect ratio resizing.
            shape.LockAspectRatio = MsoTriState.msoTrue;
            // Page location centres the shape on the point using its own height and width, and
            // landscape watermarks are rotated 315 degrees. Other locations set the top 2 points
            // above the point and centre horizontally, then shift 10 points further left.
            if (page.Watermark.Location == Watermark.WatermarkLocation.page)
            {
                shape.Top = (float)top - shape.Height / 2;
                shape.Left = (float)left - shape.Width / 2;
                if (page.Watermark.Orientation == Watermark.WatermarkOrientation.landscape)
                {
                    shape.Rotation = 315;
                }
            }
            else
            {
                shape.Top = (float)top - 2;
                shape.Left = (float)left - shape.Width / 2 - 10;
            }
        }

        /// <summary>
        /// Renders the formatted stamp text to a temporary image and attaches it as the picture of
        /// the header or footer section chosen by the stamp location. It then clips the picture to
        /// the printable width or height and deletes the temporary file.
        /// </summary>
        private void AddStamp(Excel.Worksheet worksheet, Page page)
        {
            string stampString = PrinterUtil.GetFormattedStamp(page);
            //no files, no stamp
            if (StringUtils.IsNullOrEmpty(stampString))
            {
                return;
            }

            string warningStampTypeface = page.Stamp.Font;
            // Font size comes from the integer value of Stamp.Size as thousandths of an inch. The
            // text is drawn with a font five times that size, and the bitmap's resolution is later
            // raised five times. The printed stamp therefore keeps the requested size with more
            // pixel detail: a 10-point stamp is drawn at 50 points, and 96 dpi becomes 480 dpi.
            float fontsize = (float)App.InchesToPoints((int)page.Stamp.Size / 1000d);
            Font bigfontForMeasuringPurpose = new Font(warningStampTypeface, fontsize*5, FontStyle.Regular, GraphicsUnit.Point);
            // The 10 by 10 scratch bitmap only supplies a Graphics for measuring the string.
            Graphics g = Graphics.FromImage(new Bitmap(10, 10));
            SizeF stampTextSize = g.MeasureString(stampString, bigfontForMeasuringPurpose);

            //move the watermark into a bitmap renderer
            Bitmap b = new Bitmap((int)stampTextSize.Width + 2, (int)stampTextSize.Height + 1);
            // The bitmap is the measured text size plus 2 pixels wide and 1 pixel high, and the
            // text is drawn from its top-left corner in the stamp color.
            Graphics graph = Graphics.FromImage(b);
            graph.DrawString(
                  stampString,
                  bigfontForMeasuringPurpose,
                  new SolidBrush(page.Stamp.Color),
                  0, 0);
            
            // Landscape stamps are rotated 270 degrees, so the text reads from bottom to top along
            // the page edge.
            if (page.Stamp.Orientation == Stamp.StampOrientation.landscape)
            {
                b.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }

            //Stamp length exceed page length
            // The resolution the text was drawn at (a new bitmap's own is 0 under Mono).
            b.SetResolution(graph.DpiX * 5, graph.DpiY * 5);

            // The image is written to the temp folder under a new GUID name with a .gif extension,
            // because Excel header and footer pictures are assigned by file name.
            string tempFile = Path.GetTempPath();
            Guid g1 = Guid.NewGuid();
            tempFile = tempFile + g1.ToString() + ".gif";
            b.Save(tempFile);
            graph.Dispose();

            //I like enums, but these filenames that MS uses are just too damned cryptic
            //L/R, H/F, and C/F just won't read well.
            switch (page.Stamp.Location)
            {
                // Each location sets both the section's picture file and its text to the &G code,
                // which makes Excel show that section's picture. Any other location value adds no
                // stamp, but the temp file is still deleted.
                case Stamp.StampLocation.upperLeft:
                    worksheet.PageSetup.LeftHeaderPicture.Filename = tempFile;
                    worksheet.PageSetup.LeftHeader = "&G";
                    ClipPicture(worksheet.PageSetup.LeftHeaderPicture, worksheet, page);
                    break;
                case Stamp.StampLocation.upperRight:
                    worksheet.PageSetup.RightHeaderPicture.Filename = tempFile;
                    worksheet.PageSetup.RightHeader = "&G";
                    ClipPicture(worksheet.PageSetup.RightHeaderPicture, worksheet, page);
                    break;
                case Stamp.StampLocation.lowerLeft:
                    worksheet.PageSetup.LeftFooterPicture.Filename = tempFile;
                    worksheet.PageSetup.LeftFooter = "&G";
                    ClipPicture(worksheet.PageSetup.LeftFooterPicture, worksheet, page);
                    break;
                case Stamp.StampLocation.lowerRight:
                    worksheet.PageSetup.RightFooterPicture.Filename = tempFile;
                    worksheet.PageSetup.RightFooter = "&G";
                    ClipPicture(worksheet.PageSetup.RightFooterPicture, worksheet, page);
                    break;
            }
            System.IO.File.Delete(tempFile);
        }

        //There are several issues here.  One is that the picture must be at least as wide as it
        //is tall, which is why for landscape it's actually the upper/lower header that's rotated.
        //Additionally, the image must not exceed the page size.  Since the stamp text is formatted
        //to the same size as the page, any stamp text that would exceed the page width at this font
        //size would also exceed the upper or lower margins in the worksheet.  Hence this function has
        //to clip the stamp to avoid collision with the sheet contents 
        void ClipPicture(Excel.Graphic graphic, Excel.Worksheet worksheet, Page page)
        {
            // sizeLimit is the space the picture may use. For landscape stamps it is the page
            // height less the header and footer margins, compared with the picture height.
            // Otherwise it is the page width less the left and right margins, compared with the
            // picture width.
            float sizeLimit = 0;
            float picSize = 0;
            if (page.Stamp.Orientation == Stamp.StampOrientation.landscape)
            {
                sizeLimit = (float)(App.InchesToPoints(page.Size.Height / 100d) - worksheet.PageSetup.HeaderMargin -
                                    worksheet.PageSetup.FooterMargin);
                picSize = graphic.Height;
            }
            else
            {
                sizeLimit = (float)(App.InchesToPoints(page.Size.Width / 100d) - worksheet.PageSetup.LeftMargin -
                                    worksheet.PageSetup.RightMargin);
                picSize = graphic.Width;
            }

            // Portrait stamps are cropped only at right-hand locations, and any other orientation
            // only at upper locations; each trims the overflow plus 25 points. For example, a
            // width of 850 gives 612 points, and with 54-point side margins the limit is 504. A
            // 600-point picture then gets CropRight 600 - 504 + 25 = 121.
            if (page.Stamp.Orientation == Stamp.StampOrientation.portrait)
            {
                if ((page.Stamp.Location == Stamp.StampLocation.upperRight ||
                     page.Stamp.Location == Stamp.StampLocation.lowerRight) &&
                    picSize > sizeLimit)
                {
                    graphic.CropRight = (float)picSize - sizeLimit + 25;
                }
            }
            else
            {
                if ((page.Stamp.Location == Stamp.StampLocation.upperLeft ||
                     page.Stamp.Location == Stamp.StampLocation.upperRight) &&
                    picSize > sizeLimit)
                {
                    graphic.CropTop = (float)picSize - sizeLimit + 25;
                }
            }
        }

        /// <summary>
        /// On the first call, builds the printer-to-port cache from every value under the current
        /// user's PrinterPorts registry key, then returns the port for the given printer. Each
        /// value is comma-separated, and the text between the first and second commas is kept:
        /// "winspool,Ne01:,15,45" yields "Ne01:". A missing key throws, and a printer absent from
        /// the map throws KeyNotFoundException. The cache is never rebuilt afterwards.
        /// </summary>
        private string GetPrinterPortsByPrinterName(string printer)
        {
            try
            {
                if (m_printerPorts == null)
                {
                    m_printerPorts = new Dictionary<string, string>();
                    RegistryKey key = Registry.CurrentUser.OpenSubKey("SoftWare\\Microsoft\\Windows NT\\CurrentVersion\\PrinterPorts\\");
                    if (key == null)
                    {
                        throw new Exception("Cann't find the key.");
                    }
                    string[] valueNames = key.GetValueNames();
                    foreach (string valueName in valueNames)
                    {
                        string valueBeforeProcessed = key.GetValue(valueName) as string;
                        // get the port key word out.
                        int firstIndexColon = valueBeforeProcessed.IndexOf(',');
                        Trace.Assert(firstIndexColon > -1);
                        valueBeforeProcessed = valueBeforeProcessed.Substring(firstIndexColon + 1);
                        int secondIndexColon = valueBeforeProcessed.IndexOf(',');
                        Trace.Assert(secondIndexColon > -1);
                        valueBeforeProcessed = valueBeforeProcessed.Substring(0, secondIndexColon);
                        Trace.Assert(!String.IsNullOrEmpty(valueBeforeProcessed));
                        m_printerPorts[valueName] = valueBeforeProcessed;
                    }
                }
                return m_printerPorts[printer];
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds the string assigned to Excel's ActivePrinter for the target printer. Once the
        /// keyword is known, it joins the name, keyword and the target's registry port with spaces:
        /// printer P2, keyword K and port Ne03: give "P2 K Ne03:". Otherwise it searches the
        /// current ActivePrinter for the first installed printer name it contains, taken in
        /// InstalledPrinters order. It returns an empty string when no installed name occurs there.
        /// </summary>
        private string AddPrinterPortInfo(string printerNameNoPort)
        {
            //get rid of the port and API access that Excel leaves in the printer name information
            //the Name only is reliable, but it is nice to include the port info if possible
            if (!StringUtils.IsNullOrEmpty(m_portKeyWord))
            {
                return printerNameNoPort + " " + m_portKeyWord + " " +
                    m_printerPorts[printerNameNoPort];
            }

            foreach (string p in PrinterUtil.InstalledPrinters)
            {
                int i = App.ActivePrinter.IndexOf(p);
                if (i > -1)
                {
                    //get the port keyword that is in the registry
                    string tempString = App.ActivePrinter.Substring(i + p.Length).Trim();
                    int j = tempString.IndexOf(" ");
                    if (j > -1)
                    {
                        m_portKeyWord = tempString.Substring(0, j).Trim();
                        return printerNameNoPort + " " + m_portKeyWord + " " +
                                m_printerPorts[printerNameNoPort];
                    }

                    //what you'll see in the beginning is the networked printer path.
                    string printerInfo = App.ActivePrinter.Substring(0, i) +
                                        printerNameNoPort +
                                        App.ActivePrinter.Substring(i + p.Length);
                    // With no keyword found, the matched name is replaced by the target name. The
                    // matched printer's port, searched for after that name, is replaced by the
                    // target's port. If that port text is not found, the loop moves on to the next
                    // installed printer.
                    int portbegin = printerInfo.IndexOf(m_printerPorts[p], i + printerNameNoPort.Length);
                    if (portbegin > -1)
                    {
                        printerInfo = printerInfo.Substring(0, portbegin) +
                            m_printerPorts[printerNameNoPort] +
                            printerInfo.Substring(portbegin + m_printerPorts[p].Length);

                        return printerInfo;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Maps Excel paper constants to System.Drawing PaperKind; any constant not listed becomes
        /// Custom, which GetFormatSize treats as no match.
        /// </summary>
        private PaperKind GetPaperKind(Excel.XlPaperSize paperSize)
        {
            switch (paperSize)
            {
                case Excel.XlPaperSize.xlPaperLetter :
                    return PaperKind.Letter;
                case Excel.XlPaperSize.xlPaperLetterSmall :
                    return PaperKind.LetterSmall;
                case Excel.XlPaperSize.xlPaperNote:
                    return PaperKind.Note;
                case Excel.XlPaperSize.xlPaperA3:
                    return PaperKind.A3;
                case Excel.XlPaperSize.xlPaperA4:
                    return PaperKind.A4;
                case Excel.XlPaperSize.xlPaperA4Small:
                    return PaperKind.A4Small;
                case Excel.XlPaperSize.xlPaperA5:
                    return PaperKind.A5;
                case Excel.XlPaperSize.xlPaperB4:
                    return PaperKind.B4;
                case Excel.XlPaperSize.xlPaperB5:
                    return PaperKind.B5;
                case Excel.XlPaperSize.xlPaperCsheet :
                    return PaperKind.CSheet;
                case Excel.XlPaperSize.xlPaperDsheet :
                    return PaperKind.DSheet;
                case Excel.XlPaperSize.xlPaper10x14:
                    return PaperKind.Standard10x14;
                case Excel.XlPaperSize.xlPaper11x17:
                    return PaperKind.Standard11x17;
                case Excel.XlPaperSize.xlPaperEnvelope9 :
                    return PaperKind.Number9Envelope;
                case Excel.XlPaperSize.xlPaperEnvelope10 :
                    return PaperKind.Number10Envelope;
                case Excel.XlPaperSize.xlPaperEnvelope11 :
                    return PaperKind.Number11Envelope;
                case Excel.XlPaperSize.xlPaperEnvelope12 :
                    return PaperKind.Number12Envelope;
                case Excel.XlPaperSize.xlPaperEnvelope14 :
                    return PaperKind.Number14Envelope;
                case Excel.XlPaperSize.xlPaperEnvelopeB4 :
                    return PaperKind.B4Envelope;
                case Excel.XlPaperSize.xlPaperEnvelopeB5 :
                    return PaperKind.B5Envelope;
                case Excel.XlPaperSize.xlPaperEnvelopeB6 :
                    return PaperKind.B6Envelope;
                case Excel.XlPaperSize.xlPaperEnvelopeC3 :
                    return PaperKind.C3Envelope;
                case Excel.XlPaperSize.xlPaperEnvelopeC4 :
                    return PaperKind.C4Envelope;
                case Excel.XlPaperSize.xlPaperEnvelopeC5 :
                    return PaperKind.C5Envelope;
                case Excel.XlPaperSize.xlPaperEnvelopeC6 :
                    return PaperKind.C6Envelope;
                case Excel.XlPaperSize.xlPaperEnvelopeC65 :
                    return PaperKind.C65Envelope;
                case Excel.XlPaperSize.xlPaperEnvelopeDL :
                    return PaperKind.DLEnvelope;
                case Excel.XlPaperSize.xlPaperEnvelopeItaly :
                    return PaperKind.ItalyEnvelope;
                case Excel.XlPaperSize.xlPaperEnvelopeMonarch :
                    return PaperKind.MonarchEnvelope;
                case Excel.XlPaperSize.xlPaperEnvelopePersonal :
                    return PaperKind.PersonalEnvelope;
                case Excel.XlPaperSize.xlPaperEsheet :
                    return PaperKind.ESheet;
                case Excel.XlPaperSize.xlPaperExecutive :
                    return PaperKind.Executive;
                case Excel.XlPaperSize.xlPaperFanfoldLegalGerman :
                    return PaperKind.GermanLegalFanfold;
                case Excel.XlPaperSize.xlPaperFanfoldStdGerman :
                    return PaperKind.GermanStandardFanfold;
                case Excel.XlPaperSize.xlPaperFanfoldUS :
                    return PaperKind.USStandardFanfold;
                case Excel.XlPaperSize.xlPaperFolio :
                    return PaperKind.Folio;
                case Excel.XlPaperSize.xlPaperLegal :
                    return PaperKind.Legal;
                case Excel.XlPaperSize.xlPaperLedger :
                    return PaperKind.Ledger;
                case Excel.XlPaperSize.xlPaperQuarto :
                    return PaperKind.Quarto;
                case Excel.XlPaperSize.xlPaperStatement :
                    return PaperKind.Statement;
                case Excel.XlPaperSize.xlPaperTabloid :
                    return PaperKind.Tabloid;
                default :
                    return PaperKind.Custom;
            }
        }

        /// <summary>
        /// Inverse of GetPaperKind. Custom and any unlisted kind map to xlPaperUser, which tells
        /// Print to look up the printer's raw paper number instead.
        /// </summary>
        private Excel.XlPaperSize GetExcelPaperByPaperKind(PaperKind paperKind)
        {
            switch (paperKind)
            {
                case PaperKind.Letter :
                    return Excel.XlPaperSize.xlPaperLetter;
               case PaperKind.LetterSmall :
                    return Excel.XlPaperSize.xlPaperLetterSmall;
                case PaperKind.Note:
                    return Excel.XlPaperSize.xlPaperNote;
                case PaperKind.A3:
                    return Excel.XlPaperSize.xlPaperA3;
                case PaperKind.A4:
                    return Excel.XlPaperSize.xlPaperA4;
                case PaperKind.A4Small:
                    return Excel.XlPaperSize.xlPaperA4Small;
                case PaperKind.A5:
                    return Excel.XlPaperSize.xlPaperA5;
                case PaperKind.B4:
                    return Excel.XlPaperSize.xlPaperB4;
                case PaperKind.B5:
                    return Excel.XlPaperSize.xlPaperB5;
                case PaperKind.CSheet :
                    return Excel.XlPaperSize.xlPaperCsheet;
                case PaperKind.DSheet :
                    return Excel.XlPaperSize.xlPaperDsheet;
                case PaperKind.Standard10x14 :
                    return Excel.XlPaperSize.xlPaper10x14;
                case PaperKind.Standard11x17 :
                    return Excel.XlPaperSize.xlPaper11x17;
                case PaperKind.Number9Envelope :
                    return Excel.XlPaperSize.xlPaperEnvelope9;
                case PaperKind.Number10Envelope :
                    return Excel.XlPaperSize.xlPaperEnvelope10;
                case PaperKind.Number11Envelope :
                    return Excel.XlPaperSize.xlPaperEnvelope11;
                case PaperKind.Number12Envelope :
                    return Excel.XlPaperSize.xlPaperEnvelope12;
                case PaperKind.Number14Envelope :
                    return Excel.XlPaperSize.xlPaperEnvelope14;
                case PaperKind.B4Envelope :
                    return Excel.XlPaperSize.xlPaperEnvelopeB4;
                case PaperKind.B5Envelope :
                    return Excel.XlPaperSize.xlPaperEnvelopeB5;
                case PaperKind.B6Envelope :
                    return Excel.XlPaperSize.xlPaperEnvelopeB6;
                case PaperKind.C3Envelope :
                    return Excel.XlPaperSize.xlPaperEnvelopeC3;
                case PaperKind.C4Envelope :
                    return Excel.XlPaperSize.xlPaperEnvelopeC4;
                case PaperKind.C5Envelope :
                    return Excel.XlPaperSize.xlPaperEnvelopeC5;
                case PaperKind.C6Envelope :
                    return Excel.XlPaperSize.xlPaperEnvelopeC6;
                case PaperKind.C65Envelope :
                    return Excel.XlPaperSize.xlPaperEnvelopeC65;
                case PaperKind.DLEnvelope :
                    return Excel.XlPaperSize.xlPaperEnvelopeDL;
                case PaperKind.ItalyEnvelope :
                    return Excel.XlPaperSize.xlPaperEnvelopeItaly;
                case PaperKind.MonarchEnvelope :
                    return Excel.XlPaperSize.xlPaperEnvelopeMonarch;
                case PaperKind.PersonalEnvelope :
                    return Excel.XlPaperSize.xlPaperEnvelopePersonal;
                case PaperKind.ESheet :
                    return Excel.XlPaperSize.xlPaperEsheet;
                case PaperKind.Executive :
                    return Excel.XlPaperSize.xlPaperExecutive;
                case PaperKind.GermanLegalFanfold :
                    return Excel.XlPaperSize.xlPaperFanfoldLegalGerman;
                case PaperKind.GermanStandardFanfold :
                    return Excel.XlPaperSize.xlPaperFanfoldStdGerman;
                case PaperKind.USStandardFanfold :
                    return Excel.XlPaperSize.xlPaperFanfoldUS;
                case PaperKind.Folio :
                    return Excel.XlPaperSize.xlPaperFolio;
                case PaperKind.Legal :
                    return Excel.XlPaperSize.xlPaperLegal;
                case PaperKind.Ledger :
                    return Excel.XlPaperSize.xlPaperLedger;
                case PaperKind.Quarto :
                    return Excel.XlPaperSize.xlPaperQuarto;
                case PaperKind.Statement :
                    return Excel.XlPaperSize.xlPaperStatement;
                case PaperKind.Tabloid :
                    return Excel.XlPaperSize.xlPaperTabloid;
                case PaperKind.Custom:
                {
                    return Excel.XlPaperSize.xlPaperUser;
                }
                default :
                    return Excel.XlPaperSize.xlPaperUser;
            }
        }

        /// <summary>
        /// Asks PrinterUtil for the name of the printer-compatible paper for the page size. It then
        /// scans PrintUtil's printers for one whose name equals page.Device, and that printer's
        /// papers for one whose text equals that name, both compared ignoring case. Returns that
        /// paper's number, or -1 when either match fails.
        /// </summary>
        private int GetPaperRawKind(Page page)
        {
            //There isn't a mapping from Excel paper kind to PaperSize.RawKind, so we need to match PaperSize.PaperName ourselves
            PrintUtil.PrintInfo printInfo = new PrintUtil.PrintInfo();
            string paperName = PrinterUtil.GetPrinterCompatiblePaperSize(page.Device, page.Size, null).PaperName;
            foreach (PrintUtil.Printer printer in printInfo.printers())
            {
                if (String.Compare(printer.name(), page.Device, true) == 0)
                {
                    foreach (PrintUtil.Paper paper in printer.papers())
                    {
                        if (String.Compare(paper.ToString(), paperName, true) == 0)
                        {
                            return paper.paperNum();
                        }
                    }
                }
            }
            return -1;
        }
        #endregion

        #region Altering Locale Helper

        /// <summary>
        /// This helper allows the temporary (to instance) changing of the c# internal locale when
        /// a method leverages Excel
        /// 
        /// On some machines, Excel will automatically switch locale from English to French.
        /// Which makes the app crash and properties not working.
        /// The root cause for this is not clear. It might be a fix for Windows XP SP3.
        /// Change the runtime locale to US_EN to workaround it.
        /// </summary>
        internal class ChangeLocaleHelper : IDisposable
        {
            const string LOCALE_NAME = "en-US";
            /// <summary>
            /// Culture name captured at construction and restored on Dispose.
            /// </summary>
            string m_originalLocale;

            /// <summary>
            /// Switches the current thread's culture to en-US only when Office reports UI language
            /// ID 1033 and the thread's culture is not already en-US, compared ignoring case.
            /// Creating the helper reads app.LanguageSettings, so passing App starts Excel if it is
            /// not running.
            /// </summary>
            public ChangeLocaleHelper(Excel.Application app)
            {
                m_originalLocale = Thread.CurrentThread.CurrentCulture.Name;

                if ((1033 == app.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI)) && (0 != String.Compare(m_originalLocale, LOCALE_NAME, true)))
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(LOCALE_NAME);
                }
            }

            /// <summary>
            /// Always resets the culture from the saved name, whether or not the constructor
            /// changed it. It acts on the current thread, so it must be disposed on the thread that
            /// created it.
            /// </summary>
            public void Dispose()
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(m_originalLocale);
            }
        }

        #endregion
    }
}
