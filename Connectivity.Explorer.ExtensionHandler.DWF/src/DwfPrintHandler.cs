/*
 * Turns DWF sections into printable pages and prints them through a viewer helper that is created
 * on first use. Pages reads each section's size and unit from the native merger wrapper, then
 * derives the orientation, sheet size and a printer-compatible paper size, defaulting to colour
 * and fit-to-page. Printing loads the file into the helper and selects the section. For 2D
 * sections it also works out a view extent, may write a watermarked or stamped copy and reload it,
 * and applies scale and colour, before the helper gets the print job. One helper serves every page
 * printed through the same handler, so 2D colour modes are restored before each page is adjusted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Concurrent;

using DWFMerger;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.BatchPlot;
using System.Windows.Forms;
using Connectivity.Common.Utils;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;
using Connectivity.Common;

namespace Connectivity.Explorer.ExtensionHandler.DWF
{
    /// <summary>
    /// The DWF print handler
    /// </summary>
    public class DwfPrintHandler : IPrintHandler, IDisposable
    {
        /// <summary>
        /// Deferred so that listing pages or querying capabilities never builds the helper; only
        /// DwfPrint and DoPrint read it, through DesignReviewPlotHelper.
        /// </summary>
        private readonly Lazy<IDesignReviewPlotHelper> m_designReviewPlotHelper;

        public DwfPrintHandler()
        {
            // Initialises the native merger wrapper each time a handler is constructed, before
            // Pages or GetPlotPreviewProvider call into it.
            DWFMerger.DWFMergerWrapper.Init();
            m_designReviewPlotHelper = new Lazy<IDesignReviewPlotHelper>(() =>
            {
                return new DynamicComDesignReviewPlotHelper();
            });
        }

        #region IDisposable members
        public void Dispose()
        {
            // Checking IsValueCreated keeps Dispose from constructing a helper just to dispose it
            // when this handler never printed.
            if(m_designReviewPlotHelper.IsValueCreated)
                DesignReviewPlotHelper?.Dispose();
        }
        #endregion//IDisposable members

        private delegate void DwfPrintDelegate(Page ps);

        #region IPrintHandler members
        /// <summary>
        /// See <see cref="IPrintHandler"/>
        /// </summary>
        /// <param name="cap"></param>
        /// <returns></returns>
        public bool Supports(PrintHandlerCapabilities cap)
        {
            // Support these capabilities
            switch (cap)
            {
                // Every capability not listed here reports false.
                case PrintHandlerCapabilities.Copies:
                case PrintHandlerCapabilities.PageOrderReverse:
                case PrintHandlerCapabilities.Color:
                case PrintHandlerCapabilities.Landscape:
                case PrintHandlerCapabilities.PaperSize:
                case PrintHandlerCapabilities.Scale:
                case PrintHandlerCapabilities.ScaleCustom:
                case PrintHandlerCapabilities.Stamp:
                case PrintHandlerCapabilities.Watermark:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// See <see cref="IPrintHandler"/>
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        public List<Page> Pages(FileInfo fi)
        {
            // Gets page info
            List<Page> ret = new List<Page>();
            // GetDwfSections fills this by reference; if it stays null the file yields an empty
            // list rather than an error.
            DWFSectionInfo[] sections = null;

            // Get DWF pages
            DWFMergerWrapper.GetDwfSections(fi.FullName, ref sections);
            if (sections != null)
            {
                foreach (DWFSectionInfo section in sections)
                {
                    Page page = new Page(fi, section.SectionName);

                    // Set device
                    page.Device = PrinterUtil.DefaultPrinter;

                    // Set landscape boolean
                    if (section.Height > section.Width)
                    {
                        // A section taller than it is wide is portrait; square and wider sections
                        // fall to landscape.
                        page.Setup.Orientation = PageSetup.SetupOrientation.Portrait;
                    }
                    else
                    {
                        page.Setup.Orientation = PageSetup.SetupOrientation.Landscape;
                    }

                    // Set paper size
                    if (section.Width == 0 || section.Height == 0)
                    {
                        // A section reporting a zero width or height gets the printer's default
                        // paper instead of a derived size, and no sheet size is set for it.
                        page.Size = PrinterUtil.GetDefaultPaperSize(page.Device);
                    }
                    else
                    {
                        // The longer side becomes w and the shorter h, each multiplied by 100, so
                        // an 11 by 8.5 inch section gives w 1100 and h 850.
                        double w = Math.Max(section.Height, section.Width) * 100;
                        double h = Math.Min(section.Height, section.Width) * 100;
                        bool isInch = (section.Unit == (int)DWFMerger.DWFSectionInfo.DWFSectionUnit.eDWF_Inches);
                        if (!isInch)
                        {
                            // Non-inch sections are divided by 25.4, so a 297 by 210 metric
                            // section gives w of about 1169.3 and h of about 826.8.
                            w /= 25.4;
                            h /= 25.4;
                        }

                        PaperSize ps = new PaperSize(h, w);
                        SheetSize ss = PrinterUtil.GetSheetSize(ps.MeasureWidth, ps.MeasureHeight, ps.IsInch, System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat);
                        if (ss != null)
                        {
                            // The sheet size is tagged with the section's own unit before being
                            // stored as text, so a metric drawing keeps a metric label even though
                            // ps was built from the converted numbers.
                            ss.IsInch = section.Unit == (int)DWFMerger.DWFSectionInfo.DWFSectionUnit.eDWF_Inches;
                            page.Setup.SheetSize = ss.ToString();
                        }

                        // Treats two paper sizes as the same when both Width and Height differ by
                        // less than 5, so a printer's near-equal stock size can stand in for the
                        // drawing size.
                        MatchPaperSize m = delegate(PaperSize sizeA, PaperSize sizeB)
                        {
                            return Math.Abs(sizeA.Width - sizeB.Width) < 5
                                && Math.Abs(sizeA.Height - sizeB.Height) < 5;
                        };
                        page.Size = PrinterUtil.GetPrinterCompatiblePaperSize(page.Device, ps, m);
                    }

                    // Set some page info
                    page.Size.OriginalPaperMeasurement = (section.Unit == (int)DWFMerger.DWFSectionInfo.DWFSectionUnit.eDWF_Inches
                                                            ? PaperSize.Measurement.ENGLISH
                                                            : PaperSize.Measurement.METRIC);
                    // New pages default to colour and fit-to-page; DoPrint and ApplyScaleSetting
                    // read these settings again at print time.
                    page.Setup.Color = PageSetup.SetupColor.Color;
                    page.Setup.Scale = PageSetup.SetupScale.Fit;

                    ret.Add(page);
                }
            }

            // Return
            return (ret);
        }

        /// <summary>
        /// See <see cref="IPrintHandler"/>
        /// </summary>
        /// <param name="setup"></param>
        public void Print(Page setup)
        {
            DwfPrint(setup);
        }

        /// <summary>
        /// See <see cref="IPrintHandler"/>
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public Type GetPlotPreviewProvider(Page page)
        {
            // Sections that the merger reports as ePlot use the DWF-specific preview; any other
            // section falls back to the default provider.
            if (DWFMergerWrapper.IsEPlotSection(page.File.FullName, page.Sheet))
                return typeof(DwfPlotPreviewProvider);

            return typeof(DefaultPlotPreviewProvider);
        }

        /// <summary>
        /// See <see cref="IPrintHandler"/>
        /// </summary>
        /// <param name="files"></param>
        /// <param name="useRelatedDwf"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public Dictionary<FileVersion, List<FileVersion>> GetRelatedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings)
        {
            return DefaultRelatedFileVersionHandler.GetRelatedFiles(files, useRelatedDwf);
        }

        /// <summary>
        /// See <see cref="IPrintHandler"/>
        /// </summary>
        /// <param name="files"></param>
        /// <param name="useRelatedDwf"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public Dictionary<FileVersion, List<FileVersion>> GetReferencedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings)
        {
            return DefaultRelatedFileVersionHandler.GetReferencedFiles(files, useRelatedDwf, settings);
        }

        /// <summary>
        /// See <see cref="IPrintHandler"/>
        /// </summary>
        /// <returns></returns>
        public List<string> GetExtraDevices()
        {
            // Now returns null
            return (null);
        }

        /// <summary>
        /// See <see cref="IPrintHandler"/>
        /// </summary>
        /// <returns></returns>
        public List<string> GetPlotStyles()
        {
            return (null);
        }

        public void PreDownload(FileResolutionSettings resolveSettings, Dictionary<string, string> virtualToLocalPathMap)
        {
        }

        #endregion//IPrintHandler members

        /// <summary>
        ///
        /// </summary>
        /// <param name="setup"></param>
        public void DwfPrint(Page setup)
        {
            // Read once so every call below goes to the same helper instance; the first read
            // creates it.
            IDesignReviewPlotHelper designReviewPlotHelper = DesignReviewPlotHelper;

            //Concurrent issue, must call these functions first
            designReviewPlotHelper.SetDwfWrapperControlsExpressViewerControlSourcePath(setup.File.FullName);
            // With DynamicComDesignReviewPlotHelper, loading the file is the only call that starts
            // the helper process, so it must come before the others. Waiting here keeps
            // SetCurrentSection from running before the document has loaded.
            designReviewPlotHelper.WaitForPageLoaded();

            string sheetName = setup.Sheet;

            designReviewPlotHelper.SetCurrentSection(setup.Sheet);
            // A second wait lets the chosen section finish loading before its type and view are
            // queried.
            designReviewPlotHelper.WaitForPageLoaded();

            // An exact match with the 3D model section type name marks a 3D section. Such sections
            // skip extent, scale and watermark handling and reach DoPrint with all four bounds
            // still zero.
            bool is3dFile = (designReviewPlotHelper.GetCurrentSectionTypeName().CompareTo("com.autodesk.dwf.eModel") == 0);

            double vLeft = 0.0;
            double vRight = 0.0;
            double vTop = 0.0;
            double vBottom = 0.0;

            if (!is3dFile)
            {
                double sectionWidth = 0.0;
                double sectionHeight = 0.0;
                // Section dimensions from the file give an extent anchored at the origin, so a 34
                // by 22 section becomes left 0, bottom 0, right 34 and top 22. The viewer's
                // current view is used only when no section of that name is found.
                if (DwfPrintUtil.GetDwfSectionDimension(setup.File.FullName, sheetName, ref sectionWidth, ref sectionHeight))
                {
                    vRight = sectionWidth;
                    vTop = sectionHeight;
                }
                else
                {
                    // get view bound
                    designReviewPlotHelper.GetViewRect(out vLeft, out vBottom, out vRight, out vTop);
                }

                //Apply Scale setting.
                DwfPrintUtil.ApplyScaleSetting(setup, ref vLeft, ref vRight, ref vBottom, ref vTop);

                // The marked output is written next to the source as watermark_ plus the file name
                // and then loaded into the viewer in place of the original.
                if ((setup.Watermark.Enabled || setup.Stamp.Enabled))
                {
                    //-----------------Add watermark and/or stamp-----------------///
                    string sTempWmDWF = System.IO.Path.Combine(setup.File.Directory.FullName,
                                        "watermark_" + setup.File.Name);

                    FileInfo tmpDwf = new FileInfo(sTempWmDWF);

                    // The scaled extent is handed to the native marking call, together with vRight
                    // and vTop as its width and height.
                    DWFView currentView = new DWFView();
                    currentView.bottom = vBottom;
                    currentView.right = vRight;
                    currentView.left = vLeft;
                    currentView.top = vTop;

                    DwfPrintUtil.AddWatermarkAndStamp(setup, sTempWmDWF, vRight, vTop, currentView);

                    designReviewPlotHelper.SetDwfWrapperControlsExpressViewerControlSourcePath(sTempWmDWF);
                    designReviewPlotHelper.WaitForPageLoaded();
                }

            }

            DoPrint(setup, vLeft, vRight, vBottom, vTop, is3dFile);
        }

        private void DoPrint(Page setup, double left, double right, double bottom, double top, bool is3dFile)
        {
            IDesignReviewPlotHelper designReviewPlotHelper = DesignReviewPlotHelper;
            if (!is3dFile)
            {
                // Check scale settings
                if (setup.Setup.Scale != PageSetup.SetupScale.Fit)
                {
                    // With fit-to-page the viewer keeps its own view; only a fixed scale pushes
                    // the extent adjusted by ApplyScaleSetting.
                    designReviewPlotHelper.SetViewRect(left, bottom, right, top);
                }

                // Colour modes are applied only to 2D sections, while the white paper setting
                // below applies to every section.
                DwfPrintUtil.ApplyColorSetting(setup, DesignReviewPlotHelper);
            }

            DesignReviewPlotHelper.SetPaperColorToWhite();

            string fullFilename = setup.File.FullName;
            double width = setup.Size.Width;
            double height = setup.Size.Height;

            // Called with a null matcher; only the resulting PaperName is passed on to the helper.
            string printPaperName = PrinterUtil.GetPrinterCompatiblePaperSize(setup.Device, setup.Size, null).PaperName;
            // Landscape maps to 1 and portrait to 0, and Copies is narrowed to short. Only
            // BlackAndWhite sets the monochrome flag, so a Grey setup passes false.
            int orientation = setup.Setup.Orientation == PageSetup.SetupOrientation.Landscape ? 1 : 0;
            short numCopies = (short)setup.Copies;
            bool blackAndWhite = setup.Setup.Color == PageSetup.SetupColor.BlackAndWhite;

            designReviewPlotHelper.Print(fullFilename, left, right, bottom, top, width, height, is3dFile, printPaperName, setup.Device, orientation, numCopies, blackAndWhite);
        }

        /// <summary>
        /// Reading this property creates the helper on first use.
        /// </summary>
        private IDesignReviewPlotHelper DesignReviewPlotHelper => m_designReviewPlotHelper.Value;
    }

}
