/*
 * Helpers behind DWF printing: marking a copy of a section through a native library, fitting a
 * view extent to a fixed print scale, switching the viewer's colour modes, drawing stamp and
 * watermark text on a GDI+ surface, and reading a section's size from the merger wrapper.
 * AddWatermarkAndStamp chains up to two native calls and feeds the watermark output into the stamp
 * call when both are enabled. ApplyScaleSetting works only on its ref bounds and the page
 * settings, and leaves fit-to-page extents untouched. AddStamp and AddWatermark share their sizing
 * and colour rules: the size enum value divided by 1000 gives a font size in inches, and
 * black-and-white or grey setups override the configured colour.
 */
using System;

using Connectivity.Common.BatchPlot;
using Connectivity.Services.Document;
using DWFMerger;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using IO = System.IO;

namespace Connectivity.Explorer.ExtensionHandler.DWF
{
    class DwfPrintUtil
    {
        /// <summary>
        /// Native call that receives the settings, an output path and a flag, which is true for the
        /// watermark pass and false for the stamp pass; its int result is returned unchanged to
        /// callers.
        /// </summary>
        [DllImport("DWFMergerUtil.dll", CharSet = CharSet.Auto)]
        static extern int DoWatermarkOrStamp(DWFSettingsFile inputFile, string outputFileName, bool watermark);

        /// <summary>
        /// Add watermark and/or stamp, output a temp dwf.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="outputFileName"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="currentView">The current view of the plot sheet</param>
        /// <returns></returns>
        public static int AddWatermarkAndStamp(Page page, string outputFileName, double width, double height, DWFView currentView)
        {
            string sTempWmDWF = string.Empty;
            // Stays -1 when neither mark is enabled; otherwise it holds the result of the last
            // native call made.
            int cfilehasoutput = -1;

            DWFSettingsFile dwfSettingsFile = new DWFSettingsFile();
            dwfSettingsFile.filename = page.File.FullName;
            dwfSettingsFile.sheet = page.Sheet;
            dwfSettingsFile.currentView = currentView;

            WMParameters wmParameters = new WMParameters();

            //------------Watermark------------
            wmParameters.m_waterMarkText = null;

            // With both marks on, the watermark goes to a temp_-prefixed file beside the source
            // and the stamp pass later writes outputFileName. With only a watermark, it goes
            // straight to outputFileName.
            if (page.Watermark.Enabled)
            {
                if (page.Stamp != null && page.Stamp.Enabled) // both watermark and stamps
                    sTempWmDWF = IO.Path.Combine(page.File.Directory.FullName, "temp_" + page.File.Name);
                else
                    sTempWmDWF = outputFileName;            // watermark only.

                wmParameters.m_waterMarkText = page.Watermark.Text;
                wmParameters.m_colorAlpha = page.Watermark.Color.A;
                wmParameters.m_colorBlue = page.Watermark.Color.B;
                wmParameters.m_colorGreen = page.Watermark.Color.G;
                wmParameters.m_colorRed = page.Watermark.Color.R;

                wmParameters.m_fontName = page.Watermark.Font;

                // AddToCenter picks the clockwise or counterclockwise position from the
                // orientation, and AddToSheetCenter uses CenterOfPage. Any other location leaves
                // m_position at its default.
                switch (page.Watermark.Location)
                {
                    case Watermark.WatermarkLocation.AddToCenter:
                        {
                            if (page.Watermark.Orientation == Watermark.WatermarkOrientation.ClockWise)
                                wmParameters.m_position = DWFWatermark.Location.OrientationClockWise;
                            else
                                wmParameters.m_position = DWFWatermark.Location.OrientationCounterclockWise;
                        }
                        break;
                    case Watermark.WatermarkLocation.AddToSheetCenter:
                        {
                            wmParameters.m_position = DWFWatermark.Location.CenterOfPage;
                        }
                        break;
                    default:
                        break;
                }

                // Small, medium and large map to Size1, Size2 and Size3; any other size keeps the
                // default.
                switch (page.Watermark.Size)
                {
                    case Watermark.WatermarkSize.eSmall:
                        wmParameters.m_size = DWFWatermark.Size.Size1;
                        break;
                    case Watermark.WatermarkSize.eMedium:
                        wmParameters.m_size = DWFWatermark.Size.Size2;
                        break;
                    case Watermark.WatermarkSize.eLarge:
                        wmParameters.m_size = DWFWatermark.Size.Size3;
                        break;
                    default:
                        break;
                }

                dwfSettingsFile.wmSettings = wmParameters;

                // The watermark pass runs with the flag set to true; its result decides below
                // which file the stamp pass reads.
                cfilehasoutput = DoWatermarkOrStamp(dwfSettingsFile, sTempWmDWF, true);
            }
            //------------Stamp------------
            StampSettings stSettings = new StampSettings();
            stSettings.parameters.m_waterMarkText = null;

            if (page.Stamp != null && page.Stamp.Enabled)
            {
                // The stamp text comes from the page's formatted stamp, not from a stored string.
                stSettings.parameters.m_waterMarkText = PrinterUtil.GetFormattedStamp(page);
                stSettings.parameters.m_colorAlpha = page.Stamp.Color.A;
                stSettings.parameters.m_colorBlue = page.Stamp.Color.B;
                stSettings.parameters.m_colorGreen = page.Stamp.Color.G;
                stSettings.parameters.m_colorRed = page.Stamp.Color.R;

                stSettings.parameters.m_fontName = page.Stamp.Font;

                if ((page.Stamp.Orientation == Stamp.StampOrientation.Horizontal))
                    stSettings.isHorizontal = true;
                else
                    stSettings.isHorizontal = false;

                // The shared parameters always say CenterOfPage for a stamp; the corner actually
                // wanted travels separately in stSettings.location.
                stSettings.parameters.m_position = DWFWatermark.Location.CenterOfPage;

                switch (page.Stamp.Location)
                {
                    case Stamp.StampLocation.TopLeft:
                        {
                            stSettings.location = StampLocation.TopLeft;
                        }
                        break;
                    case Stamp.StampLocation.TopRight:
                        {
                            stSettings.location = StampLocation.TopRight;
                        }
                        break;
                    case Stamp.StampLocation.BottomLeft:
                        {
                            stSettings.location = StampLocation.BottomLeft;
                        }
                        break;
                    case Stamp.StampLocation.BottomRight:
                        {
                            stSettings.location = StampLocation.BottomRight;
                        }
                        break;
                    default:
                        break;
                }

                switch (page.Stamp.Size)
                {
                    case Stamp.StampSize.eSmall:
                        stSettings.parameters.m_size = DWFWatermark.Size.Size1;
                        break;
                    case Stamp.StampSize.eMedium:
                        stSettings.parameters.m_size = DWFWatermark.Size.Size2;
                        break;
                    case Stamp.StampSize.eLarge:
                        stSettings.parameters.m_size = DWFWatermark.Size.Size3;
                        break;
                    default:
                        break;
                }

                // call the com interface to execute watermark or stamp
                dwfSettingsFile.stSettings = stSettings;
                // The stamp reads the temp watermarked file only when the watermark pass ran and
                // did not return -1. Otherwise, including after a -1 watermark result, it marks
                // the original file.
                dwfSettingsFile.filename = page.Watermark.Enabled && cfilehasoutput != -1
                                                ? sTempWmDWF
                                                : page.File.FullName;
                cfilehasoutput = DoWatermarkOrStamp(dwfSettingsFile, outputFileName, false);
            }

            return cfilehasoutput;
        }

        /// <summary>
        /// Apply the scaling details for the document that is printing.
        /// </summary>
        /// <param name="page">
        /// The printing setup.
        /// </param>
        /// <param name="left">
        /// The left point of the extent.
        /// </param>
        /// <param name="right">
        /// The right point of the extent.
        /// </param>
        /// <param name="bottom">
        /// The bottom point of the extent.
        /// </param>
        /// <param name="top">
        /// The upper point of the extent.
        /// </param>
        public static void ApplyScaleSetting(Page page, ref double left, ref double right, ref double bottom, ref double top)
        {
            // Fit-to-page leaves the bounds exactly as passed in.
            if (page.Setup.Scale == PageSetup.SetupScale.Fit)
            {
                return;
            }

            // For portrait, width takes MeasureHeight and height takes MeasureWidth; landscape
            // uses the two as measured.
            double width = page.Size.MeasureHeight;
            double height = page.Size.MeasureWidth;

            // If the sheet orientation is landspace, height & width needs to be switched.
            if (page.Setup.Orientation == PageSetup.SetupOrientation.Landscape)
            {
                width = page.Size.MeasureWidth;
                height = page.Size.MeasureHeight;
            }

            // Unity them to English unit
            if (page.Size.OriginalPaperMeasurement == PaperSize.Measurement.METRIC  && !page.Size.IsInch)
            {
                // Divides by 25.4 only for metric-origin sizes that are not held in inches.
                width /= 25.4;
                height /= 25.4;
            }

            if (page.Size.OriginalPaperMeasurement != PaperSize.Measurement.METRIC  && page.Size.IsInch)
            {
                // Multiplies by 25.4 only for non-metric-origin sizes held in inches; the other
                // two combinations keep the numbers as they are.
                width *= 25.4;
                height *= 25.4;
            }

            // Get the plotted width and height in inches.
            double croppedHeight = top - bottom;
            double croppedWidth = right - left;

            // plotWidth is the vertical extent times the scale and is compared with the paper
            // height below. plotHeight is the horizontal extent times the scale and is compared
            // with the paper width.
            double plotWidth = croppedHeight * page.Setup.ScalePercentage;
            double plotHeight = croppedWidth * page.Setup.ScalePercentage;

            // Set the left and right offset in English unit
            double rightOffSetInches;
            double topOffSetInches;

            double bottomOrigin = bottom;
            double leftOrigin = left;

            // Both unequal branches resize the horizontal extent to width divided by the scale and
            // keep the left edge fixed. With left 0, right 10, scale 0.5 and width 11, plotHeight
            // is 5 and the offset is 6, so right becomes 10 + 2 * (6 / 2 / 0.5) = 22: an extent of
            // 22 that prints 11 wide at 50%.
            if (plotHeight > width)
            {
                rightOffSetInches = plotHeight - width;
                left = 0 + leftOrigin;
                right = croppedWidth - 2 * (rightOffSetInches / 2.0 / page.Setup.ScalePercentage) + leftOrigin;
            }
            else if (plotHeight == width)
            {
                // In the exactly-equal case the extent is rebased to start at 0 instead of keeping
                // leftOrigin.
                rightOffSetInches = 0;
                left = 0;
                right = croppedWidth;
            }
            else if (plotHeight < width)
            {
                rightOffSetInches = width - plotHeight;
                left = 0 + leftOrigin;
                right = croppedWidth + 2 * (rightOffSetInches / 2.0 / page.Setup.ScalePercentage) + leftOrigin;
            }

            // if the scale of plotted exceed 50%, need to be scaled and centered
            // left in inches
            if (plotWidth > height)
            {
                // When the extent is too tall, bottom rises until top minus bottom equals height
                // divided by the scale, with top held at its original value.
                topOffSetInches = plotWidth - height;
                top = croppedHeight + bottomOrigin;
                bottom = 0 + 2 * (topOffSetInches / 2.0 / page.Setup.ScalePercentage) + bottomOrigin;
            }
            else if (plotWidth == height)
            {
                // In the exactly-equal case the extent is rebased to start at 0 instead of keeping
                // bottomOrigin.
                topOffSetInches = 0;
                bottom = 0;
                top = croppedHeight;
            }
            else if (plotWidth < height)
            {
                // When the extent is too short, bottom drops instead. With bottom 0, top 8, scale
                // 0.5 and height 8.5, plotWidth is 4 and the offset is 4.5, so bottom becomes 0 -
                // 2 * (4.5 / 2 / 0.5) = -9, which gives 17 units, or 8.5 at 50%.
                topOffSetInches = height - plotWidth;
                top = croppedHeight + bottomOrigin;
                bottom = 0 - 2 * (topOffSetInches / 2.0 / page.Setup.ScalePercentage) + bottomOrigin;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="page">
        /// The parameter page
        /// </param>
        /// <param name="designReviewPlotHelper">
        /// The parameter designReviewPlotHelper
        /// </param>
        public static void ApplyColorSetting(Page page, IDesignReviewPlotHelper designReviewPlotHelper)
        {
           // Colours are restored first so that a mode left over from an earlier page on the same
           // viewer is cleared. A Color setup needs nothing more, and Grey maps to the clear-scale
           // call.
           designReviewPlotHelper.ApplyColorSetting_RestoreColors();

           // Check if the printing is black/white
           if (page.Setup.Color == PageSetup.SetupColor.BlackAndWhite)
           {
               designReviewPlotHelper.ApplyColorSetting_BlackAndWhite();
           }
           else if (page.Setup.Color == PageSetup.SetupColor.Grey)
           {
               designReviewPlotHelper.ApplyColorSetting_ClearScale();
           }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="page"></param>
        /// <param name="graphics"></param>
        /// <param name="stamp"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="preview"></param>
        public static void AddStamp(Page page, Graphics graphics, Stamp stamp, double width, double height, bool preview)
        {
            // The Size enum value divided by 1000 is the font size in inches; an enum value of 250
            // would give a quarter-inch font.
            string strStamp = PrinterUtil.GetFormattedStamp(page);
            float fontSize = (int)stamp.Size / 1000.0f;

            //The plot font must be resized for preview purposes
            if (preview == true)
            {
                // A preview divides the size by the ratio of page height to target height and then
                // doubles it. With page height 1100 and target height 550 the ratio is 2, so the
                // size comes back unchanged.
                double tempScale = page.Size.Height / height;
                fontSize = (float)(fontSize / tempScale * 2);
            }

            Font font = new Font(stamp.Font, fontSize, FontStyle.Regular, GraphicsUnit.Inch);
            Color fontColor = stamp.Color;

            // Black-and-white and grey setups override the stamp's own colour; colour setups keep
            // it.
            if (page.Setup.Color == PageSetup.SetupColor.BlackAndWhite)
            {
                fontColor = Color.Black;
            }
            else if (page.Setup.Color == PageSetup.SetupColor.Grey)
            {
                fontColor = Color.Gray;
            }

            // Measure
            SizeF sf = graphics.MeasureString(strStamp, font);
            double widthString = sf.Width;
            double heightString = sf.Height;

            System.Drawing.PointF location = new PointF();
            // Horizontal stamps go straight to a corner. Right-hand corners subtract the measured
            // text width, and bottom corners subtract the font's line height, from the target
            // size.
            if (stamp.Orientation == Stamp.StampOrientation.Horizontal)
            {
                // Get location
                switch (stamp.Location)
                {
                    case Stamp.StampLocation.TopLeft:
                        location = new PointF(0, 0);
                        break;

                    case Stamp.StampLocation.TopRight:
                        location = new PointF((float)(width - widthString), 0);
                        break;

                    case Stamp.StampLocation.BottomLeft:
                        location = new PointF(0, (float)(height - font.Height));
                        break;

                    case Stamp.StampLocation.BottomRight:
                        location = new PointF((float)(width - widthString), (float)(height - font.Height));
                        break;
                }

                // Draw
                graphics.DrawString(strStamp,
                                     font,
                                     new SolidBrush(fontColor),
                                     location);
            }
            else
            {
                float stampX = 0;
                float stampY = 0;

                // The vertical text is built as a path at the origin, rotated by -90 degrees, and
                // placed through a Graphics translation.
                StringFormat strformat = new StringFormat();
                GraphicsPath path = new GraphicsPath();
                Matrix m = new Matrix();
                // Get location
                switch (stamp.Location)
                {
                    case Stamp.StampLocation.TopLeft:
                        {
                            // After the -90 degree rotation the text runs upward from its start
                            // point. Top corners therefore start one text length down from the
                            // top, and bottom corners start at the bottom edge, because location Y
                            // plus the font height equals height.
                            location = new PointF(0, (float)widthString);
                            stampX = location.X;
                            stampY = location.Y;
                        }
                        break;

                    case Stamp.StampLocation.TopRight:
                        {
                            location = new PointF((float)(width - font.Height), (float)widthString);
                            stampX = location.X;
                            stampY = location.Y;
                        }
                        break;

                    case Stamp.StampLocation.BottomLeft:
                        {
                            location = new PointF(0, (float)(height - font.Height));
                            stampX = location.X;
                            stampY = location.Y + font.Height;
                        }
                        break;

                    case Stamp.StampLocation.BottomRight:
                        {
                            location = new PointF((float)(width - font.Height), (float)(height - font.Height));
                            stampX = location.X;
                            stampY = location.Y + font.Height;
                        }
                        break;
                }

                //Draw
                graphics.DrawString(strStamp,
                                    font,
                                    new SolidBrush(Color.Transparent),
                                    location);

                // The translation stays on the caller's Graphics after this method returns.
                graphics.TranslateTransform(stampX, stampY);
                //Fake ellipse, it is for putting all the following filling texts to a Graphics
                graphics.DrawEllipse(Pens.Transparent, new Rectangle(0, 0, 1, 1));
                // The path's em size is 100 times the font size.
                path.AddString(strStamp, font.FontFamily, 0, font.Size * 100, new Point(0, 0), strformat);
                m.Rotate(-90);
                path.Transform(m);

                graphics.FillPath(new SolidBrush(fontColor), path);
             }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="setup"></param>
        /// <param name="graphics"></param>
        /// <param name="watermark"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="preview"></param>
        public static void AddWatermark(Page setup, Graphics graphics, Watermark watermark, double width, double height, bool preview)
        {
            StringFormat strformat = new StringFormat();

            // GraphicsPath has to have been defined in here, otherwise it will not work for horizontal orientation
            GraphicsPath path = new GraphicsPath();
            Matrix m = new Matrix();

            string strWatermark = watermark.Text;

            //The plot font must be resized for preview purpose
            float fontSize = (int)watermark.Size / 1000.0f;
            if (preview == true)
            {
                // Preview sizing works the same way as for stamps: divide by the page-to-target
                // height ratio, then double.
                double tempScale = setup.Size.Height / height;
                fontSize = (float)(fontSize / tempScale * 2);
            }

            // Watermarks use a bold font sized in inches.
            Font font = new Font(watermark.Font, fontSize, FontStyle.Bold, GraphicsUnit.Inch);
            Color fontColor = watermark.Color;

            if (setup.Setup.Color == PageSetup.SetupColor.BlackAndWhite)
            {
                fontColor = Color.Black;
            }
            else if (setup.Setup.Color == PageSetup.SetupColor.Grey)
            {
                fontColor = Color.Gray;
            }

            // Measure
            SizeF sf = graphics.MeasureString(strWatermark, font);
            double widthString = sf.Width;
            double heightString = sf.Height;

            double angle = 0;
            double x = 0;
            double y = 0;
            double length = 0;

            // Locate the watermark
            if (watermark.Location == Watermark.WatermarkLocation.AddToSheetCenter)
            {
                // Sheet-centre watermarks are centred on the target using the measured text size.
                x = (width - widthString) / 2;
                y = (height - heightString) / 2;
            }
            else
            {
                if (watermark.Orientation == Watermark.WatermarkOrientation.ClockWise)
                {
                    // Clockwise watermarks lie along the page diagonal: Atan2 gives its angle, the
                    // constant converts radians to degrees for Matrix.Rotate, and the sign is
                    // flipped. The start point shifts back by the text's projected length. For
                    // example, width 4, height 3 and text 2 by 0.5 give an angle of about -36.87,
                    // a length of 5, x 1.2 and y 1.85.
                    angle = -Math.Atan2(height, width) * 57.29577951308232;
                    length = Math.Sqrt(width * width + height * height);
                    x = (width - widthString * width / length) / 2;
                    y = (height + widthString * height / length - heightString) / 2;
                }
                else
                {
                    // Counterclockwise watermarks are centred the same way as sheet-centre ones,
                    // and angle stays 0.
                    x = (width - widthString) / 2;
                    y = (height - heightString) / 2;
                }
            }
            

            // Required for the later GraphicsPath use
            PointF LocationPointF = new PointF((float)x, (float)y);
            // Horizontal text is drawn directly at alpha 150 of 255. Other orientations are drawn
            // transparently first and then filled as a rotated path with the same alpha.
            if (watermark.Orientation == Watermark.WatermarkOrientation.Horizontal)
            {
                //Draw
                graphics.DrawString(strWatermark,
                                         font,
                                         new SolidBrush(Color.FromArgb(150, fontColor)),
                                         LocationPointF);
            }
            else
            {
                //Draw
                graphics.DrawString(strWatermark,
                                     font,
                                     Brushes.Transparent,
                                     LocationPointF);
                graphics.TranslateTransform(LocationPointF.X, LocationPointF.Y);

                //Fake Ellipse, to make following filling text works on the graph
                graphics.DrawEllipse(Pens.Transparent, new Rectangle(0, 0, 1, 1));

                // Style value 1 is the bold font style, matching the bold font used for measuring.
                path.AddString(strWatermark, font.FontFamily, 1, font.Size * 100, new Point(0,0), strformat);

                m.Rotate((float)angle);
                path.Transform(m);

                graphics.FillPath(new SolidBrush(Color.FromArgb(150, fontColor)), path);

                // Only this branch disposes the format and the path, and the Graphics keeps the
                // translation afterwards.
                strformat.Dispose();
                path.Dispose();
           }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fullFileName"></param>
        /// <param name="sectionName"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns>True if everything work properly. False otherwise</returns>
        public static bool GetDwfSectionDimension(string fullFileName, string sectionName, ref double width, ref double height)
        {
            DWFSectionInfo[] sections = null;
            DWFMergerWrapper.GetDwfSections(fullFileName, ref sections);

            DWFSectionInfo currSection = null;
            // A null or empty name, a file with no sections, or a name that matches nothing
            // returns false and leaves width and height as they were passed in.
            if (!string.IsNullOrEmpty(sectionName) && (sections != null))
            {
                foreach (DWFSectionInfo section in sections)
                {
                    // The first section whose name compares equal wins; CompareTo compares
                    // culture-sensitively, not ordinally.
                    if (sectionName.CompareTo(section.SectionName) == 0)
                    {
                        currSection = section;
                        break;
                    }
                }
            }

            if (currSection != null)
            {
                width = currSection.Width;
                height = currSection.Height;
            }

            return (currSection != null);
        }
    }
}
