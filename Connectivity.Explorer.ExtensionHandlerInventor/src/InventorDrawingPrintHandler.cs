/*
 * Lists the sheets of an Inventor drawing as printable pages and prints one chosen sheet,
 * optionally adding a watermark and a stamp as temporary drawing notes. Pages reads the file
 * through the lightweight Apprentice component: it converts each sheet's size to a printer paper
 * size and records the sheet's orientation. Print works on one of those pages through a full
 * Inventor session. It switches to the file's Vault project file, opens the drawing, and selects
 * the sheet by name. It then configures the print manager and places the notes inside a print
 * region computed from paper size and scale. Finally it submits the job, closes the document
 * without saving and restores the previous project file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Inventor;
using Autodesk.Connectivity.WebServices;
using Connectivity.Services.Document;
using Connectivity.Common.BatchPlot;
using System.Threading;

using static Connectivity.Common.BatchPlot.Watermark;
using static Connectivity.Common.BatchPlot.Stamp;
using Connectivity.Explorer.BatchPlot;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    public class InventorDrawingPrintHandler : InventorPrintHandler
    {
        public InventorDrawingPrintHandler()
        {
            
        }

        /// <summary>
        /// Drawings support sheet-level pages, related and referenced files and preview images; any
        /// capability not listed is reported as unsupported.
        /// </summary>
        public override bool Supports(PrintHandlerCapabilities cap)
        {
            switch (cap)
            {
                case PrintHandlerCapabilities.PagesOnly:
                case PrintHandlerCapabilities.Pages:
                case PrintHandlerCapabilities.FileLibrary:
                case PrintHandlerCapabilities.Files:
                case PrintHandlerCapabilities.Refs:
                case PrintHandlerCapabilities.RelatedFiles:
                case PrintHandlerCapabilities.ReferencedFiles:
                case PrintHandlerCapabilities.PreviewImage:
                case PrintHandlerCapabilities.PreviewImageLayout:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds one Page per sheet, in sheet order, with device, paper size, orientation, scale
        /// and colour defaults filled in. A file that is not a drawing yields an empty list, but
        /// the Apprentice cleanup at the end still runs.
        /// </summary>
        public override List<Page> Pages(FileInfo fi)
        {
            List<Page> pageList = new List<Page>();
            ApprenticeServerDocument doc = InventorApprentice.Open(fi.FullName);

            if (doc.DocumentType == DocumentTypeEnum.kDrawingDocumentObject)
            {
                ApprenticeServerDrawingDocument drawingDoc = (ApprenticeServerDrawingDocument)doc;
                ApprenticeDrawingPrintManager printManager = (ApprenticeDrawingPrintManager)drawingDoc.PrintManager;

                foreach (Sheet sheet in drawingDoc.Sheets)
                {
                    Page page = new Page(fi, sheet.Name);

                    // Falls back to the default printer when the printer saved with the drawing is
                    // not installed here, so every page names a usable device.
                    if (!PrinterUtil.IsPrinterInstalled(printManager.Printer))
                        page.Device = PrinterUtil.DefaultPrinter;
                    else
                        page.Device = printManager.Printer;

                    double height = sheet.Height;
                    double width = sheet.Width;
                    // Converts a sheet dimension from Inventor's centimetre units: ×10 gives
                    // millimetres, /25.4 gives inches, ×100 gives hundredths of an inch. For
                    // example, a 42 cm width becomes 420 mm, then 16.54 in, then about 1653.5.
                    width = (width * 10.0) / 25.4 * 100;
                    height = (height * 10.0) / 25.4 * 100;

                    page.Size = new PaperSize(width, height);
                    // The sheet-size label is worked out from the exact drawing size before that
                    // size is replaced below by a printer-compatible one.
                    page.Setup.SheetSize = PrinterUtil.GetSheetSize(page.Size.MeasureWidth, page.Size.MeasureHeight, page.Size.IsInch, Thread.CurrentThread.CurrentCulture.NumberFormat).ToString();
                    // Swaps in a paper size the device actually offers. The comparer treats two
                    // sizes as equal when both sides differ by less than 5 units, in either
                    // orientation, so 1653×1169 matches 1169×1655.
                    page.Size = PrinterUtil.GetPrinterCompatiblePaperSize(page.Device, page.Size, (sizeA, sizeB) =>
                    {
                        bool isSameSize = Math.Abs(sizeA.Width - sizeB.Width) < 5 && Math.Abs(sizeA.Height - sizeB.Height) < 5;
                        bool isSameSizeR = Math.Abs(sizeA.Width - sizeB.Height) < 5 && Math.Abs(sizeA.Height - sizeB.Width) < 5;
                        return isSameSize || isSameSizeR;
                    });

                        // Maps the sheet orientation to the page setup. Any orientation not listed
                        // leaves the setup's orientation at whatever Page set.
                        switch (sheet.Orientation)
                        {
                            case PageOrientationTypeEnum.kPortraitPageOrientation:
                                page.Setup.Orientation = PageSetup.SetupOrientation.Portrait;
                                break;
                            case PageOrientationTypeEnum.kLandscapePageOrientation:
                                page.Setup.Orientation = PageSetup.SetupOrientation.Landscape;
                                break;
                            case PageOrientationTypeEnum.kRightPageOrientation:
                                page.Setup.Orientation = PageSetup.SetupOrientation.LayoutRotate;
                                break;
                        }

                    // New pages default to custom scale and colour-as-monochrome; Print reads both
                    // values back from the page it is given.
                    page.Setup.Scale = PageSetup.SetupScale.Custom;
                    page.Setup.Color = PageSetup.SetupColor.ColorAsMono;

                    pageList.Add(page);
                }
            }

            // Close the ApprenticeDocument only for Inventor versions later than 11.
            if (InventorApprentice.SoftwareVersion.Major > 11)
                doc.Close();

            // Closes the Apprentice component after every call; the m_inventorApprentice field
            // stays set, so later calls reuse the same object.
            InventorApprentice.Close();
            return pageList;
        }

        /// <summary>
        /// Prints the single sheet named by setup.Sheet. The order matters: the project file is
        /// switched before the drawing is opened so its references resolve against that project.
        /// Notes are added only after the print manager is configured, because their placement uses
        /// the final scale. Only a drawing document gets past the opening; for any other type the
        /// method does nothing more.
        /// </summary>
        public override void Print(Page setup)
        {
            // Also stores the project file that was active before, so the last step of Print can
            // put it back.
            SetProjectFile(setup);

            try
            {
                // Clears read-only and other attributes so Inventor can open the local copy; any
                // failure is ignored and the open is attempted anyway.
                System.IO.File.SetAttributes(setup.File.FullName, FileAttributes.Normal);
            }
            catch { }

            NameValueMap nameValueMap = InventorInstance.TransientObjects.CreateNameValueMap();
            // Opening with SkipAllUnresolvedFiles lets Inventor load the drawing even when some
            // referenced files cannot be found.
            nameValueMap.Add("SkipAllUnresolvedFiles", true);
            _Document _document = OpenInventorDocument(setup.File.FullName, nameValueMap);

            if (_document.DocumentType == DocumentTypeEnum.kDrawingDocumentObject)
            {
                DrawingDocument drawingDoc = (DrawingDocument)_document;
                DrawingPrintManager printManager = (DrawingPrintManager)drawingDoc.PrintManager;

                // Sheets are indexed from 1. The sheet is matched by name, activated and set as
                // the only print range. If no name matches, the sheet that was already active is
                // printed.
                int sheetIndex = 1;
                foreach (Sheet sheet in drawingDoc.Sheets)
                {
                    if (sheet.Name == setup.Sheet)
                    {
                        drawingDoc.Sheets[sheetIndex].Activate();
                        printManager.SetSheetRange(sheetIndex, sheetIndex);
                        break;
                    }
                    sheetIndex++;
                }

                // Monochrome forces all colours to black, ColorAsMono uses Inventor's monochrome
                // colour mode, and any other value prints in full colour.
                if (setup.Setup.Color == PageSetup.SetupColor.Monochrome)
                    printManager.AllColorsAsBlack = true;
                else if (setup.Setup.Color == PageSetup.SetupColor.ColorAsMono)
                    printManager.ColorMode = PrintColorModeEnum.kPrintAsMonochromeColorMode;
                else
                    printManager.ColorMode = PrintColorModeEnum.kPrintFullColorMode;

                printManager.PrintRange = PrintRangeEnum.kPrintCurrentSheet;
                        
                printManager.Printer = setup.Device;
                printManager.NumberOfCopies = setup.Copies;
                printManager.PaperSize = GetPaperSize(setup);
                // Page sizes are held in thousandths of an inch and converted to millimetres
                // rounded to one decimal place. For example, 11000 becomes 279.4 mm.
                printManager.PaperHeight = PrinterUtil.ThousandthInchToMillimeter(setup.Size.Height, 1, MidpointRounding.AwayFromZero);
                printManager.PaperWidth = PrinterUtil.ThousandthInchToMillimeter(setup.Size.Width, 1, MidpointRounding.AwayFromZero);
                printManager.PaperSize = printManager.PaperSize;

                if (setup.Setup.Scale == PageSetup.SetupScale.Fit)
                {
                    // A zero scale is replaced with 1 because the watermark region below divides
                    // by printManager.Scale.
                    if (printManager.Scale == 0d)
                        printManager.Scale = 1d;
                    printManager.ScaleMode = PrintScaleModeEnum.kPrintScaleModeFit;
                }
                else
                {
                    // Custom mode uses the page's ScalePercentage value directly as the print
                    // manager scale.
                    printManager.Scale = setup.Setup.ScalePercentage;
                    printManager.ScaleMode = PrintScaleModeEnum.kPrintScaleModeCustom;
                }

                // LayoutRotate is sent to Inventor as its mirrored-portrait orientation. Any
                // orientation not listed keeps the print manager's current orientation.
                switch (setup.Setup.Orientation)
                {
                    case PageSetup.SetupOrientation.Portrait:
                        printManager.Orientation = PrintOrientationEnum.kPortraitOrientation;
                        break;
                    case PageSetup.SetupOrientation.LayoutRotate:
                        printManager.Orientation = PrintOrientationEnum.kMirrorPortraitOrientation;
                        break;
                    case PageSetup.SetupOrientation.Landscape:
                        printManager.Orientation = PrintOrientationEnum.kLandscapeOrientation;
                        break;
                }

                // In fit mode the whole sheet is the layout area; otherwise a centred region the
                // size of the paper divided by the scale is used.
                bool ifShowToFit = printManager.ScaleMode == PrintScaleModeEnum.kPrintScaleModeFit;

                double sheetWidth = drawingDoc.ActiveSheet.Width;
                double sheetHeight = drawingDoc.ActiveSheet.Height;

                // Region sizes start at 1, and the corner points stay null unless a watermark or
                // stamp is enabled. The stamp code relies on the corners having been set by this
                // block.
                double watermarkHeight = 1;
                double watermarkWidth = 1;

                Point2d watermarkPoint1 = null, watermarkPoint2 = null;
                double shrinkSize = 1.0;

                if (setup.Watermark.Enabled || setup.Stamp.Enabled)
                {
                    // Paper size in thousandths of an inch × 25.4 / 1000, divided by scale. For
                    // example, 11000 at scale 2 gives 139.7.
                    watermarkWidth = (setup.Size.Width * 25.4 / 1000 / printManager.Scale);
                    watermarkHeight = (setup.Size.Height * 25.4 / 1000 / printManager.Scale);

                    // Landscape needs the region's width to be the longer side and other
                    // orientations the shorter, so the two values are swapped if they disagree.
                    if (setup.Setup.Orientation == PageSetup.SetupOrientation.Landscape)
                    {
                        if (watermarkWidth < watermarkHeight)
                        { 
                            double temp = watermarkWidth;
                            watermarkWidth = watermarkHeight;
                            watermarkHeight = temp;
                        }
                    }
                    else
                    {
                        if (watermarkWidth > watermarkHeight)
                        {
                            double temp = watermarkWidth;
                            watermarkWidth = watermarkHeight;
                            watermarkHeight = temp;
                        }
                    }
                    // shrinkSize is the smaller of the two region-to-sheet ratios. It sets how far
                    // note fonts grow in fit mode, where the sheet itself is scaled down to the
                    // paper.
                    double shrinkSizeH = watermarkWidth / sheetWidth;
                    double shrinkSizeV = watermarkHeight / sheetHeight;
                    shrinkSize = shrinkSizeH > shrinkSizeV ? shrinkSizeV : shrinkSizeH;

                    // Centres the region on the sheet. For example, a 40-wide sheet with a 28-wide
                    // region gives X from 6 to 34.
                    double point1X = (sheetWidth - watermarkWidth) / 2;
                    double point1Y = (sheetHeight - watermarkHeight) / 2;
                    double point2X = (sheetWidth + watermarkWidth) / 2;
                    double point2Y = (sheetHeight + watermarkHeight) / 2;

                    if(!ifShowToFit)
                    { 
                        watermarkPoint1 = InventorInstance.TransientGeometry.CreatePoint2d(point1X, point1Y);
                        watermarkPoint2 = InventorInstance.TransientGeometry.CreatePoint2d(point2X, point2Y);
                    }
                    else
                    {
                        watermarkPoint1 = InventorInstance.TransientGeometry.CreatePoint2d(0, 0);
                        watermarkPoint2 = InventorInstance.TransientGeometry.CreatePoint2d(drawingDoc.ActiveSheet.Width, drawingDoc.ActiveSheet.Height);
                    }
                }


                if (setup.Watermark.Enabled)
                {
                    // Each watermark size has a base font size and a ratio used to lift the text
                    // off the bottom edge. Any size other than Small or Large gets the middle
                    // values.
                    double fontSize = 0;
                    double fontSizeRatio = 1;
                    switch (setup.Watermark.Size)
                    {
                        case WatermarkSize.Small:
                            fontSizeRatio = 2.8;
                            fontSize = 0.254;
                            break;
                        case WatermarkSize.Large:
                            fontSizeRatio = 1.4;
                            fontSize = 0.762;
                            break;
                        default:
                            fontSizeRatio = 1.7;
                            fontSize = 0.508;
                            break;
                    }

                    // The font is divided by the shrink factor or the print scale so it keeps its
                    // intended size on paper. For example, 0.508 at scale 2 becomes 0.254.
                    if (ifShowToFit)
                        fontSize /= shrinkSize;
                    else
                        fontSize /= printManager.Scale;

                    string watermarkText = setup.Watermark.Text;
                    // Measures the text with the estimate from CalcTextLength, then caps that
                    // length to the region width, or to the sheet width in fit mode.
                    double watermarkTextLength = CalcTextLength(watermarkText, fontSize);
                    if (ifShowToFit)
                        ShrinkTextLength(ref watermarkText, fontSize, sheetHeight, sheetWidth, ref watermarkTextLength, true);
                    else
                        ShrinkTextLength(ref watermarkText, fontSize, watermarkHeight, watermarkWidth, ref watermarkTextLength, true);
                    bool ifCenter = setup.Watermark.Location == WatermarkLocation.Center;
                    bool ifSlanting = setup.Watermark.Orientation == WatermarkOrientation.Slanting;

                    Point2d position;
                    if (ifCenter)
                    {
                        if (ifSlanting)
                        {
                            // For a slanted watermark the note starts half its length back from
                            // the sheet centre along a line whose slope is atan(height/width). For
                            // a 42×29.7 sheet and length 10, the slope is about 0.615, so xDiff is
                            // about 4.26 and yDiff about 2.62.
                            double xDiff = Math.Sqrt(watermarkTextLength * watermarkTextLength / 4 / (1 + Math.Atan(sheetHeight / sheetWidth) * Math.Atan(sheetHeight / sheetWidth)));
                            double yDiff = xDiff * Math.Atan(sheetHeight / sheetWidth);
                            position = InventorInstance.TransientGeometry.CreatePoint2d(sheetWidth / 2 - xDiff, sheetHeight / 2 - yDiff);
                        }
                        else
                            position = InventorInstance.TransientGeometry.CreatePoint2d(sheetWidth / 2 - watermarkTextLength / 2, sheetHeight / 2);
                    }
                    else
                        position = InventorInstance.TransientGeometry.CreatePoint2d(sheetWidth / 2 - watermarkTextLength / 2, watermarkPoint1.Y + (fontSize * fontSizeRatio));

                    GeneralNote watermarkGeneralNote = CreateDrawingNote(drawingDoc, position);
                    // The font, bold weight and computed size are applied through an inline style
                    // override around the text.
                    watermarkGeneralNote.FormattedText = string.Format("<StyleOverride Font='{0}' Bold='True' FontSize='{1}'>{2}</StyleOverride>", setup.Watermark.Font, fontSize, watermarkText);

                    if (ifCenter && ifSlanting)
                        watermarkGeneralNote.Rotation = Math.Atan(sheetHeight / sheetWidth);
                    else
                        watermarkGeneralNote.Rotation = 0;

                    // The fourth argument, 0.5, is passed for both the watermark and stamp
                    // colours.
                    watermarkGeneralNote.Color = InventorInstance.TransientObjects.CreateColor(setup.Watermark.Color.R, setup.Watermark.Color.G, setup.Watermark.Color.B, 0.5);
                }

                if (setup.Stamp != null && setup.Stamp.Enabled)
                {
                    double stampPointX = 0;
                    double stampPointY = 0;
                    double rotationDeg = 0;
                    double stampCorp = 1;
                    // The stamp text is built from the page by PrinterUtil.GetFormattedStamp; the
                    // remaining setup mirrors the watermark, with stampCorp serving as the font
                    // size.
                    string stampText = PrinterUtil.GetFormattedStamp(setup);

                    double fontSizeRatio = 1;
                    switch (setup.Stamp.Size)
                    {
                        case StampSize.Small:
                            fontSizeRatio = 2.8;
                            stampCorp = 0.254;
                            break;
                        case StampSize.Large:
                            fontSizeRatio = 1.4;
                            stampCorp = 0.762;
                            break;
                        default:
                            fontSizeRatio = 1.7;
                            stampCorp = 0.508;
                            break;
                    }
                    if (ifShowToFit)
                        stampCorp /= shrinkSize;
                    else
                        stampCorp /= printManager.Scale;

                    // This overload uses a per-size width factor for stamp characters. A Portrait
                    // stamp orientation means the text runs horizontally.
                    double stampTextLength = CalcTextLength(stampText, stampCorp, setup.Stamp.Size);
                    bool ifHorizantal = setup.Stamp.Orientation == StampOrientation.Portrait;
                    if (ifShowToFit)
                        ShrinkTextLength(ref stampText, stampCorp, sheetHeight, sheetWidth, ref stampTextLength, ifHorizantal);
                    else
                        ShrinkTextLength(ref stampText, stampCorp, watermarkHeight, watermarkWidth, ref stampTextLength, ifHorizantal);

                    // Horizontal stamps are placed against corners of the print region. Locations
                    // anchored at the larger X corner subtract the text length so the text ends at
                    // that edge. Locations at the top subtract one line height from the larger Y.
                    if (ifHorizantal)
                    {
                        if (setup.Stamp.Location == StampLocation.RightBottom)
                        {
                            stampPointX = watermarkPoint1.X + (stampCorp * fontSizeRatio);
                            stampPointY = watermarkPoint1.Y + (stampCorp * fontSizeRatio);
                        }
                        else if (setup.Stamp.Location == StampLocation.LeftBottom)
                        {
                            stampPointX = watermarkPoint2.X - stampTextLength;
                            stampPointY = watermarkPoint1.Y + (stampCorp * fontSizeRatio);
                        }
                        else if (setup.Stamp.Location == StampLocation.LeftTop)
                        {
                            stampPointX = watermarkPoint2.X - stampTextLength;
                            stampPointY = watermarkPoint2.Y - (stampCorp * fontSizeRatio);
                        }
                        else
                        {
                            stampPointX = watermarkPoint1.X + (stampCorp * fontSizeRatio);
                            stampPointY = watermarkPoint2.Y - (stampCorp * fontSizeRatio);
                        }
                    }
                    else
                    {
                        // Vertical stamps are rotated by Acos(0), which is π/2 radians, so the
                        // text runs upward. That is why the top locations subtract the text length
                        // from the larger Y, while the X offsets use one line height.
                        if (setup.Stamp.Location == StampLocation.RightBottom)
                        {
                            stampPointX = watermarkPoint1.X + (stampCorp * fontSizeRatio);
                            stampPointY = watermarkPoint1.Y + (stampCorp * fontSizeRatio);
                        }
                        else if (setup.Stamp.Location == StampLocation.LeftBottom)
                        {
                            stampPointX = watermarkPoint2.X - (stampCorp * fontSizeRatio);
                            stampPointY = watermarkPoint1.Y + (stampCorp * fontSizeRatio);
                        }
                        else if (setup.Stamp.Location == StampLocation.LeftTop)
                        {
                            stampPointX = watermarkPoint2.X - (stampCorp * fontSizeRatio);
                            stampPointY = watermarkPoint2.Y - stampTextLength;
                        }
                        else
                        {
                            stampPointX = watermarkPoint1.X + (stampCorp * fontSizeRatio);
                            stampPointY = watermarkPoint2.Y - stampTextLength;
                        }
                        rotationDeg = Math.Acos(0);
                    }

                    // The stamp note is created at the origin and moved to its computed position
                    // only after its formatted text is set.
                    Point2d invisiblePoint = InventorInstance.TransientGeometry.CreatePoint2d(0, 0);
                    GeneralNote stampGeneralNote = CreateDrawingNote(drawingDoc, invisiblePoint);
                    
                    stampGeneralNote.FormattedText = string.Format("<StyleOverride Font='{0}' Bold='False' FontSize='{1}'>{2}</StyleOverride>", setup.Stamp.Font, stampCorp.ToString(), stampText);
                    stampGeneralNote.Position = InventorInstance.TransientGeometry.CreatePoint2d(stampPointX, stampPointY);
                    stampGeneralNote.Rotation = rotationDeg;
                    stampGeneralNote.Color = InventorInstance.TransientObjects.CreateColor(setup.Stamp.Color.R, setup.Stamp.Color.G, setup.Stamp.Color.B, 0.5);
                }

                printManager.PaperSize = printManager.PaperSize;

                // Closing skips saving, so the watermark and stamp notes never reach the drawing
                // file. The previous project file is restored afterwards; it is null, and skipped,
                // when no project was switched.
                printManager.SubmitPrint();
                CloseInventorDocument(_document);
                SetFileLocationsFile(m_previousProjectFile);
            }
        }

        /// <summary>
        /// Creates an empty fitted note on the active sheet using the first text style stored in
        /// the document itself. If reading a style throws, the search stops and the style examined
        /// last is used. If no document style exists, the last style in the collection is used.
        /// </summary>
        private GeneralNote CreateDrawingNote(DrawingDocument drawingDoc, Point2d point)
        {
            GeneralNote newGeneralNote = null;
            TextStyle style = drawingDoc.StylesManager.TextStyles[1];
            for (int i = 1; i <= drawingDoc.StylesManager.TextStyles.Count; i++)
            {
                style = drawingDoc.StylesManager.TextStyles[i];
                try
                {
                    if (style.StyleLocation == StyleLocationEnum.kDocumentStyleLocation)
                    {
                        newGeneralNote = drawingDoc.ActiveSheet.DrawingNotes.GeneralNotes.AddFitted(point, string.Empty, style);
                        return newGeneralNote;
                    }
                }
                catch
                {
                    break;
                }
            }
            newGeneralNote = drawingDoc.ActiveSheet.DrawingNotes.GeneralNotes.AddFitted(point, string.Empty, style);
            return newGeneralNote;
        }

        /// <summary>
        /// Estimates text width character by character: characters above U+3220 count 1.1 ×
        /// fontSize and all others 0.65 × fontSize. For example, "DRAFT" at 0.5 gives 5 × 0.325 =
        /// 1.625.
        /// </summary>
        private double CalcTextLength(string str, double fontSize)
        {
            double textLength = 0.0;
            foreach (char onechar in str)
            {
                if (onechar > '\u3220')
                    textLength += fontSize * 1.1;
                else
                    textLength += fontSize * 0.65;
            }
            return textLength;
        }

        /// <summary>
        /// Same estimate for stamps, but the factor for ordinary characters depends on stamp size:
        /// Small 0.7, Medium 0.68, Large 0.72, and 1.0 for any other value.
        /// </summary>
        private double CalcTextLength(string str, double fontSize, StampSize size)
        {
            double radix = 1.0;
            switch (size)
            {
                case StampSize.Small:
                    radix = 0.7;
                    break;
                case StampSize.Medium:
                    radix = 0.68;
                    break;
                case StampSize.Large:
                    radix = 0.72;
                    break;
            }
            double textLength = 0.0;
            foreach (char onechar in str)
            {
                if (onechar > '\u3220')
                    textLength += fontSize * 1.1;
                else
                    textLength += fontSize * radix;
            }
            return textLength;
        }

        /// <summary>
        /// Caps textLength only; the text string is left as passed. The limit is width for
        /// horizontal text and height otherwise. For example, length 30 against a width of 27.94
        /// with size 0.5 becomes 27.44, and shorter lengths are unchanged.
        /// </summary>
        private void ShrinkTextLength(ref string text, double size, double height, double width, ref double textLength, bool ifHorizantal)
        {

            double maxTextLength = ifHorizantal ? width : height;
            if (textLength > maxTextLength)
            {
                textLength = maxTextLength - size;
            }
        }
    }
}
