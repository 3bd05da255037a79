using System;
using System.IO;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System.Drawing.Printing;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Currency;
using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.BatchPlot;
using Microsoft.Win32;
using PageSetup = Connectivity.Common.BatchPlot.PageSetup;

namespace Connectivity.Explorer.ExtensionHandler.Office
{
    /// <summary>
    /// Drives PowerPoint through COM to read page defaults and print presentations; the application
    /// instance is shared across calls until Dispose.
    /// </summary>
    public class PowerPointPrintHandler : IPrintHandler, IDisposable
    {
        /// <summary>
        /// Stays -1 until App first starts PowerPoint, so version checks treat an unknown version
        /// as older than 12.
        /// </summary>
        private int m_appVersion = -1;
        Microsoft.Office.Interop.PowerPoint.Application m_application;
        public const string PPT_EXTENSION = ".ppt";

        #region IPrintHandler Members

        /// <summary>
        /// Quits the shared PowerPoint instance; without this the hidden application process would
        /// be left running.
        /// </summary>
        public void Dispose()
        {
            // Shut down PowerPoint
            if (m_application != null)
            {
                m_application.Quit();
                m_application = null;
            }
        }

        /// <summary>
        /// Opens the file hidden, applies the page settings to the presentation in memory, prints
        /// and always closes it; the file itself is never saved.
        /// </summary>
        public void Print(Page page)
        {
            Microsoft.Office.Interop.PowerPoint.Presentation pres = null;
            try
            {
                // Hide any warning dialogs that pop up
                App.DisplayAlerts = PpAlertLevel.ppAlertsNone;
                // Open the document with no window
                pres = App.Presentations.OpenOld(page.File.FullName, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoFalse);
                // Orientation cases with no match (any value not listed) leave the presentation's
                // own slide orientation unchanged.
                pres.PrintOptions.ActivePrinter = page.Device;
                switch (page.Setup.Orientation)
                {
                    // PortraitRotated has no distinct slide setting, so it maps to the same
                    // vertical orientation as Portrait.
                    case(PageSetup.SetupOrientation.Portrait):
                        pres.PageSetup.SlideOrientation = Microsoft.Office.Core.MsoOrientation.msoOrientationVertical;
                        break;
                    case (PageSetup.SetupOrientation.PortraitRotated):
                        pres.PageSetup.SlideOrientation = Microsoft.Office.Core.MsoOrientation.msoOrientationVertical;
                        break;
                    case (PageSetup.SetupOrientation.Landscape):
                        pres.PageSetup.SlideOrientation = Microsoft.Office.Core.MsoOrientation.msoOrientationHorizontal;
                        break;
                }

                // Grayscale and BlackAndWhite both map to pure black and white; unlisted values
                // keep the presentation's colour type.
                switch (page.Setup.Color)
                {
                    case (PageSetup.SetupColor.Color):
                        pres.PrintOptions.PrintColorType = PpPrintColorType.ppPrintColor;
                        break;
                    case (PageSetup.SetupColor.Grayscale):
                        pres.PrintOptions.PrintColorType = PpPrintColorType.ppPrintPureBlackAndWhite;
                        break;
                    case (PageSetup.SetupColor.BlackAndWhite):
                        pres.PrintOptions.PrintColorType = PpPrintColorType.ppPrintPureBlackAndWhite;
                        break;
                }

                if (page.Setup.Scale == PageSetup.SetupScale.Fit)
                    pres.PrintOptions.FitToPage = MsoTriState.msoTrue;
                else
                    pres.PrintOptions.FitToPage = MsoTriState.msoFalse;

                // Now we have to annotate the presentation, for PowerPoint we have to do this for
                // each slide in the document.
                bool bAddWatermark = false;
                bool bAddStamp = false;
                // Computed before the enabled check because an empty formatted stamp suppresses
                // the stamp even when it is enabled.
                String stampText = PrinterUtil.GetFormattedStamp(page);

                if (page.Watermark != null && page.Watermark.Enabled && !StringUtils.IsNullOrEmpty(page.Watermark.Text))
                    bAddWatermark = true;

                if (page.Stamp != null && page.Stamp.Enabled && !StringUtils.IsNullOrEmpty(stampText))
                    bAddStamp = true;

                if(bAddStamp || bAddWatermark)
                {
                    // Sizes are in thousandths of an inch; times 72 gives points, e.g. 250 becomes
                    // 18 pt. page.Stamp is only read when the stamp is added.
                    float stampSize = bAddStamp ? ((float)((float)page.Stamp.Size / 1000) * 72) : 0;
                    // Slide size is read once and reused for every slide, so all slides are
                    // positioned against the same dimensions.
                    float slideHeight = pres.PageSetup.SlideHeight;
                    float slideWidth = pres.PageSetup.SlideWidth;

                    // Get a handle to the first master slide.
                    // We modify this only so changes will be applied to every slide.
                    if (bAddStamp)
                    {
                    pres.SlideMaster.TextStyles[PpTextStyleType.ppBodyStyle].Levels[2].Font.Name = page.Stamp.Font;
                    // One point larger than the stamp size; the master style change reaches every
                    // slide that uses that body level.
                    pres.SlideMaster.TextStyles[PpTextStyleType.ppBodyStyle].Levels[2].Font.Size = stampSize + 1;
                    pres.SlideMaster.TextStyles[PpTextStyleType.ppBodyStyle].Levels[2].Font.Color.RGB = System.Drawing.ColorTranslator.ToWin32(page.Stamp.Color);
                    }

                    // Shapes are added to each slide individually, since the master change only
                    // alters text style and places no shape.
                    foreach (Microsoft.Office.Interop.PowerPoint.Slide slide in pres.Slides)
                    {
                        if (bAddWatermark)
                            this.AddWatermark(slide, page.Watermark, slideWidth, slideHeight);

                        if (bAddStamp)
                            this.AddStamp(slide, page.Stamp, stampText, slideHeight, slideWidth);
                    }
                }

                // Since there can sometimes be a problem when printing in
                // addition many applications have their own issues so
                // we'll try and generically wait until we have finished
                // printing before we close the document.
                pres.PrintOptions.PrintInBackground = MsoTriState.msoFalse;
                
                // Prints all slides from 1 to the slide count with the requested copies; the last
                // argument turns on collation.
                pres.PrintOut(1, pres.Slides.Count, null, page.Copies, MsoTriState.msoTrue);
            }
            catch (Exception ex)
            {
                // Rethrowing with throw ex resets the stack trace to this method.
                throw ex;
            }
            finally
            {
                // Close runs on success and failure so the hidden presentation does not stay open
                // in the shared application.
                if (pres != null)
                    pres.Close();
            }
        }

        /// <summary>
        /// Starts PowerPoint on first use and records its major version; any failure here is
        /// reported as a missing Office installation.
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Application App
        {
            get
            {
                try
                {
                    if (m_application == null)
                    {
                        m_application = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
                        if (m_application != null && m_application.Version != null && m_application.Version != String.Empty)
                        {
                            // A version string such as "16.0" yields major 16; an empty or null
                            // string leaves m_appVersion at -1.
                            Version ver = new Version(m_application.Version);
                            m_appVersion = ver.Major;
                        }
                    }

                    return m_application;
                }
                catch
                {
                    throw new Exception(Resource.officeInstallationRequired);
                }
            }
        }

        /// <summary>
        /// Add the specified WaterMark object to a PowerPoint slide.
        /// </summary>
        /// <param name="slide">Slide object to add watermark to.</param>
        /// <param name="watermark">Watermark specification.</param>
        /// <param name="slideWidth">Width of the slide object.</param>
        /// <param name="slideHeight">Height of the slide object.</param>
        private void AddWatermark(Slide slide, Watermark watermark, float slideWidth, float slideHeight)
        {
            // Convert the font size into points.
            float fontSize = ((float)((float)watermark.Size / 1000) * 72);

            // The text effect is created at the origin; its final size is only known afterwards,
            // which the positioning below relies on.
            Microsoft.Office.Interop.PowerPoint.Shape shape = slide.Shapes.AddTextEffect(MsoPresetTextEffect.msoTextEffect1, watermark.Text,
                watermark.Font, fontSize, MsoTriState.msoFalse, MsoTriState.msoFalse, 0, 0);

            // Major version 12 and later colour the text through TextFrame2 and make the shape
            // fill fully transparent; older versions colour the shape fill at half transparency.
            if (m_appVersion >= 12)
            {
                shape.TextFrame2.TextRange.Font.Fill.Solid();
                shape.TextFrame2.TextRange.Font.Fill.ForeColor.RGB = System.Drawing.ColorTranslator.ToWin32(watermark.Color);
                shape.TextFrame2.TextRange.Font.Fill.Transparency = 0F;
                shape.Fill.Transparency = 1.0F;
                shape.TextFrame2.TextRange.Font.Line.Visible = MsoTriState.msoFalse;
                shape.TextFrame2.TextRange.Font.Shadow.Visible = MsoTriState.msoFalse;
            }
            else
            {
                shape.Fill.Solid();
                shape.Fill.ForeColor.RGB = System.Drawing.ColorTranslator.ToWin32(watermark.Color);
                shape.Fill.Transparency = .5F;
                shape.Fill.Visible = MsoTriState.msoTrue;
            }

            shape.Line.Visible = MsoTriState.msoFalse;
            shape.ZOrder(MsoZOrderCmd.msoSendBehindText);
            shape.LockAspectRatio = MsoTriState.msoTrue;

            // Centred placement uses the shape's measured height and width, so it must come after
            // the text and font are set.
            if (watermark.Location == Watermark.WatermarkLocation.Center)
            {
                shape.Top = (slideHeight - shape.Height) / 2;
                shape.Left = (slideWidth - shape.Width) / 2;

                // Should we apply a rotation?
                if (watermark.Orientation == Watermark.WatermarkOrientation.Diagonal)
                    shape.Rotation =  315;
            }
            else
            {
                // Any non-centre location puts the watermark 10 points above the bottom edge,
                // horizontally centred.
                shape.Top = slideHeight - shape.Height - 10;
                shape.Left = (slideWidth - shape.Width) / 2;
            }
        }

        /// <summary>
        /// Add the specified Stamp object to the specified PowerPoint slide.
        /// </summary>
        /// <param name="slide">Slide object to add stamp to.</param>
        /// <param name="stamp">Stamp specification.</param>
        /// <param name="stampText">Text to be added for the given stamp.</param>
        /// <param name="slideHeight">Height of the slide object.</param>
        /// <param name="slideWidth">Width of the slide object.</param>
        private void AddStamp(Slide slide, Stamp stamp, String stampText, float slideHeight, float slideWidth)
        {
            // Create a label shape to write our text on, initially this is horizontal. Later we can rotate.
            Microsoft.Office.Interop.PowerPoint.Shape shape = slide.Shapes.AddLabel(MsoTextOrientation.msoTextOrientationHorizontal, 0, 0, 1, 1);

            // Remove the text frame margins
            shape.TextFrame.MarginLeft = 0;
            // Zero margins make the measured text bounds match the shape, which the positioning
            // maths assumes.
            shape.TextFrame.MarginRight = 0;
            shape.TextFrame.MarginTop = 0;
            shape.TextFrame.MarginBottom = 0;

            shape.TextFrame.TextRange.Text = stampText;
            shape.TextFrame.WordWrap = MsoTriState.msoFalse;
            shape.ZOrder(MsoZOrderCmd.msoSendBehindText);

            // Obtain the width of the text box.
            // We have to explictily do this first before we change orientation
            float textWidth = shape.TextFrame.TextRange.BoundWidth;
            float textHeight = shape.TextFrame.TextRange.BoundHeight;

            // Determine the orientation for the stamp and add as required.
            if (stamp.Orientation == Stamp.StampOrientation.Horizontal)
            {
                if (stamp.Location == Stamp.StampLocation.Bottom || stamp.Location == Stamp.StampLocation.BottomRight)
                    shape.Top = slideHeight - textHeight;
                // Text wider than the slide stays left-aligned at zero rather than getting a
                // negative left.
                if ((stamp.Location == Stamp.StampLocation.BottomRight || stamp.Location == Stamp.StampLocation.TopRight) && textWidth < slideWidth)
                {
                    // We can only adjust left if the text width is less than the page width.
                    shape.Left = slideWidth - textWidth;
                    shape.TextFrame.TextRange.ParagraphFormat.Alignment = PpParagraphAlignment.ppAlignRight;
                }
            }
            else
            {
                // The rotation and nudges act on a duplicate ShapeRange, and the original label is
                // removed so only one copy remains.
                Microsoft.Office.Interop.PowerPoint.ShapeRange textShapeRange = shape.Duplicate();

                // Delete the earlier shape
                shape.Delete();

                // Now there will be a bit of an issue with rotating stuff in PowerPoint, we basically
                // have to rotate a given shape about it's axis, add some nudging to ensure the text doesn't
                // get cropped off the edge of the slide (PowerPoint draws off the edge of the page).

                // First up, rotate it anti-clockwise by 90 degrees.
                textShapeRange.IncrementRotation(270F);

                // Nudge it such that it follows sort of its own middle as it's rotated (increase left to move to right, increase top to move down).
                // Only necessary if Powerpoint 2007 or newer.
                if (m_appVersion >= 12)
                {
                    // Version 12 and later rotate about the centre, so this shifts by half the
                    // width plus half the height to line up with the top-left corner; with width
                    // 100 and height 20 both moves are -60.
                    textShapeRange.IncrementLeft((-textWidth / 2) - (textHeight / 2));
                    textShapeRange.IncrementTop((-textWidth / 2) - (textHeight / 2));
                }

                // Next, nudge the shape down a little, then nudge left to move it right-wards across the slide,
                // such that the movement to correct possible alignment issues for left/center alignments doesn't
                // also push the rest of the text off the right of the page.
                if (stamp.Location == Stamp.StampLocation.Bottom || stamp.Location == Stamp.StampLocation.BottomRight || textWidth > slideHeight - BOTTOM_OFFSET)
                    textShapeRange.IncrementTop(slideHeight - BOTTOM_OFFSET);
                else
                    textShapeRange.IncrementTop(textWidth);

                // If the overall orientation is right
                if (stamp.Location == Stamp.StampLocation.TopRight || stamp.Location == Stamp.StampLocation.BottomRight)
                    textShapeRange.IncrementLeft(slideWidth - textHeight - BOTTOM_OFFSET);
            }
        }
        #endregion

        /// <summary>
        /// Points kept between the vertical stamp and the slide's bottom and right edges.
        /// </summary>
        private const int BOTTOM_OFFSET = 20;

        #region IPrintHandler Members


        /// <summary>
        /// Values not listed, and MULTI_PAGE, report false; the whole presentation is one page
        /// entry.
        /// </summary>
        public bool Supports(PrintHandlerCapabilities cap)
        {
            switch (cap)
            {
                case PrintHandlerCapabilities.COLOR_CHANGE:
                    return true;
                case PrintHandlerCapabilities.COPIES:
                    return true;
                case PrintHandlerCapabilities.DWFX:
                    return false;
                case PrintHandlerCapabilities.LANDSCAPE:
                    return true;
                case PrintHandlerCapabilities.MULTI_FILE:
                    return true;
                case PrintHandlerCapabilities.NAME_CHANGE:
                    return false;
                case PrintHandlerCapabilities.ORIENT_CHANGE:
                    return true;
                case PrintHandlerCapabilities.RECTS:
                    return false;
                case PrintHandlerCapabilities.RESOLUTION:
                    return false;
                case PrintHandlerCapabilities.SCALE:
                    return true;
                case PrintHandlerCapabilities.STYLE_CHANGE:
                    return false;
                case PrintHandlerCapabilities.STYLE_SELECT:
                    return false;
                case PrintHandlerCapabilities.STAMP_CHANGE:
                    return true;
                case PrintHandlerCapabilities.WATERMARK_CHANGE:
                    return true;
                case PrintHandlerCapabilities.MULTI_PAGE:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns exactly one page holding the presentation's current printer, orientation, colour
        /// and scale as defaults.
        /// </summary>
        public List<Page> Pages(FileInfo fi)
        {
            Microsoft.Office.Interop.PowerPoint.Presentation pres = null;
            try
            {
                List<Page> pages = new List<Page>();
                // Hide any warning dialogs that pop up
                App.DisplayAlerts = PpAlertLevel.ppAlertsNone;
                // Open the document with no window
                pres = App.Presentations.OpenOld(fi.FullName, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoFalse);
                Page page = new Page(fi, DefaultPrintHandler.NO_NAME_SHEET);
                // A printer saved in the file but not installed here falls back to the system
                // default.
                if (PrinterUtil.IsPrinterInstalled(pres.PrintOptions.ActivePrinter))
                    page.Device = pres.PrintOptions.ActivePrinter;
                else
                    page.Device = PrinterUtil.DefaultPrinter;

                switch (pres.PageSetup.SlideOrientation)
                {
                    case(Microsoft.Office.Core.MsoOrientation.msoOrientationHorizontal):
                        page.Setup.Orientation = PageSetup.SetupOrientation.Landscape;
                        break;
                    // Mixed orientation is treated as landscape; unmatched values leave the Page
                    // default.
                    case (Microsoft.Office.Core.MsoOrientation.msoOrientationMixed):
                        page.Setup.Orientation = PageSetup.SetupOrientation.Landscape;
                        break;
                    case (Microsoft.Office.Core.MsoOrientation.msoOrientationVertical):
                        page.Setup.Orientation = PageSetup.SetupOrientation.Portrait;
                        break;
                }

                switch (pres.PrintOptions.PrintColorType)
                {
                    case (PpPrintColorType.ppPrintColor):
                        page.Setup.Color = PageSetup.SetupColor.Color;
                        break;
                    // Both black and white modes read back as Grayscale, which Print later writes
                    // as pure black and white.
                    case (PpPrintColorType.ppPrintPureBlackAndWhite):
                        page.Setup.Color = PageSetup.SetupColor.Grayscale;
                        break;
                    case (PpPrintColorType.ppPrintBlackAndWhite):
                        page.Setup.Color = PageSetup.SetupColor.Grayscale;
                        break;
                }

                if (pres.PrintOptions.FitToPage == MsoTriState.msoTrue)
                    page.Setup.Scale = PageSetup.SetupScale.Fit;
                else
                    page.Setup.Scale = PageSetup.SetupScale.Actual;

                pages.Add(page);

                return pages;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (pres != null)
                    pres.Close();
            }
        }

        public Dictionary<FileVersion,List<FileVersion>> GetRelatedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings)
        {
            return DefaultRelatedFileVersionHandler.GetRelatedFiles(files, useRelatedDwf);
        }

        public Dictionary<FileVersion, List<FileVersion>> GetReferencedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings)
        {
            return DefaultRelatedFileVersionHandler.GetReferencedFiles(files, useRelatedDwf, settings);
        }

        /// <summary>
        /// Get the actual type of the plot preview provider to use with PowerPoint files. No
        /// specialization using Office is used; the default preview provider is returned.
        /// </summary>
        /// <param name="page">Page to preview.</param>
        /// <returns>The type of the default plot preview provider.</returns>
        public Type GetPlotPreviewProvider(Page page)
        {
            return typeof(DefaultPlotPreviewProvider);
        }

        public List<string> GetExtraDevices()
        {
            return null;
        }

        public List<string> GetPlotStyles()
        {
            return null;
        }

        #endregion

        public void PreDownload(FileResolutionSettings resolveSettings, Dictionary<string, string> virtualToLocalPathMap)
        {
        }
    }
}
