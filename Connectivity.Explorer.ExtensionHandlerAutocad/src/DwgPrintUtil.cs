/*
 * Prints one DWG layout through an AutoCAD automation wrapper, and reads a drawing's layouts back
 * into Page print descriptions. Print takes a Page and, when a watermark or stamp is on, first
 * backs the file up into a new subfolder and rewrites the drawing in place with ApplyPlotSettings.
 * It then opens the file through IAcadPrintHelper, sets the layout's device, rotation, media,
 * scale and plot style, and plots. In its finally block it restores the backup. GetLayouts goes
 * the other way: it turns each layout's stored plot settings into a Page. Two pieces of static
 * state are shared: a font dictionary built lazily from the registry for watermark and stamp text,
 * and the PlotStyles list that Print checks before applying the grayscale or monochrome style
 * tables.
 */
using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DB = Autodesk.AutoCAD.DatabaseServices;
using System.Drawing;
using Microsoft.Win32;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    /// <summary>
    /// Static helpers only; the nested interfaces let Print drive AutoCAD automation without
    /// binding to a concrete COM type.
    /// </summary>
    class DwgPrintUtil
    {
        /// <summary>
        /// Print calls these in order: Initialize, then OpenDoc, then DocumentsClose in its finally
        /// block, and that last call happens only when OpenDoc returned a document.
        /// </summary>
        public interface IAcadPrintHelper
        {
            void Initialize();
            /// <summary>
            /// Print passes true for Readonly and null for password; the changes it makes to the
            /// layout are used for the plot and then discarded.
            /// </summary>
            IAcadDocument OpenDoc(String fullname, Object Readonly, Object password);
            void DocumentsClose();
        }

        /// <summary>
        /// Print sets the layout list and the copy count on the document, then calls PlotToDevice
        /// with Type.Missing so the layout's own ConfigName device is used.
        /// </summary>
        public interface IAcadDocument
        {
            IEnumerable<IAcadLayout> Layouts { get; }
            void SetLayoutsToPlot(String[] layoutlist);
            void PlotToDevice(Object plotconfig);
            int NumberOfCopies { set; }
            void Close(Object saveChanges, Object filename);
        }

        /// <summary>
        /// Setter-heavy view of a layout's plot configuration; Print writes these properties in
        /// sequence and reads only Name and PlotRotation.
        /// </summary>
        public interface IAcadLayout
        {
            String Name { get; }
            String ConfigName { set; }
            String CanonicalMediaName { set; }
            EAcadPlotRotation PlotRotation { set; get; }
            bool CenterPlot { set; }
            bool UseStandardScale { set; }
            PageSetup.SetupScale StandardScale { set; }
            String StyleSheet { set; }
            bool PlotWithPlotStyles { set; }
            void SetPlotTypeToExtents();
            string[] GetCanonicalMediaNames();
            String GetLocaleMediaName(String canonicalName);
        }

        /// <summary>
        /// The numeric values matter: GetLayouts compares them, cast to int, with the raw
        /// plotRotation stored in the drawing.
        /// </summary>
        public enum EAcadPlotRotation
        {
            Degrees0 = 0,
            Degrees90 = 1,
            Degrees180 = 2,
            Degrees270 = 3
        }

        /// <summary>
        /// Compared against a lowercased device name in GetLayouts, so the constant must stay
        /// lowercase.
        /// </summary>
        public const string DEVICE_EXTENSION_PC3 = ".pc3";
        public const string STYLE_EXTENSION_CTB = ".ctb";


        /// <summary>
        /// Keys are lowercased registry value names with the " (TrueType)", " (All res)" and " (VGA
        /// res)" suffixes removed; values are the registry value data.
        /// </summary>
        private static Dictionary<String, String> m_systemFontsDic = new Dictionary<String, String>();
        public static List<string> ExtraDevices = null;

        /// <summary>
        /// Built on first access. Because the check is Count &gt; 0, an empty result makes every
        /// later access read the registry again.
        /// </summary>
        public static Dictionary<String, String> SystemFontsDictionary
        {
            get
            {
                if (m_systemFontsDic.Count > 0)
                {
                    return m_systemFontsDic;
                }
                InitialSystemFontsDictionary();
                return m_systemFontsDic;
            }
        }

        // initial the m_systemFontsDic dictionary(name-fileName pairs)
        private static void InitialSystemFontsDictionary()
        {
            string registrykeyPath = String.Empty;

            OperatingSystem os = Environment.OSVersion;
            PlatformID pid = os.Platform;
            if (pid == PlatformID.Win32Windows)
            {
                registrykeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Fonts";
            }
            else
            {
                registrykeyPath = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts";
            }

            RegistryKey fontsKey = Registry.LocalMachine.OpenSubKey(registrykeyPath);
            String[] valueNames = fontsKey.GetValueNames();
            foreach (var fontFileName in valueNames)
            {
                // The loop variable is copied because the suffix stripping below reassigns the
                // name, while the unmodified name is needed for GetValue first.
                var fileName = fontFileName;
                string fontname = ((string)fontsKey.GetValue(fileName));
                if (fileName.Contains(" (TrueType)"))
                {
                    fileName = fileName.Replace(" (TrueType)", string.Empty);
                }
                if (fileName.Contains(" (All res)"))
                {
                    fileName = fileName.Replace(" (All res)", string.Empty);
                }
                if (fileName.Contains(" (VGA res)"))
                {
                    fileName = fileName.Replace(" (VGA res)", string.Empty);
                }
                // Example: "Cambria & Cambria Math (TrueType)" becomes "cambria & cambria math",
                // so the split below adds "cambria" and "cambria math", and the full string is
                // added as well.
                fileName = fileName.TrimEnd().ToLower();
                // <aggregated names> ‎("Cambria & Cambria Math) will be saved twice ( "Cambria", "Cambria Math").      
                if (fileName.Contains("&"))
                {
                    String[] multiNames = fileName.Split('&');
                    foreach (var name in multiNames)
                    {
                        String trimmedName = name.TrimEnd().TrimStart();
                        // The first font to claim a name wins; later duplicates are skipped
                        // silently instead of throwing from Add.
                        if (!m_systemFontsDic.ContainsKey(trimmedName))
                        {
                            m_systemFontsDic.Add(trimmedName, fontname);
                        }
                    }
                }
                if (!m_systemFontsDic.ContainsKey(fileName))
                {
                    m_systemFontsDic.Add(fileName.ToLower(), fontname);
                }
            }
        }


        /// <summary>
        /// Matches layout names case-insensitively and returns the first match, or null if no
        /// layout has that name.
        /// </summary>
        private static IAcadLayout GetLayout(IAcadDocument doc, String name)
        {
            foreach (IAcadLayout layout in doc.Layouts)
            {
                if (String.Compare(layout.Name, name, true) == 0)
                {
                    return layout;
                }
            }
            return null;
        }

        /// <summary>
        /// The Page supplies file, sheet, device, size, copies and setup. Size is checked for zero
        /// or negative values, and any non-positive dimension is replaced by fixed defaults before
        /// the orientation is worked out.
        /// </summary>
        public static void Print(Page setup, IAcadPrintHelper printHelper)
        {
            /*
             * if stamp, watermark is enabled, a backup copy of the file is made in a sub dir,
             * the file itself is modified and printed, then restored from the backup copy
             */
            bool enableTransformation = setup.Watermark.Enabled || setup.Stamp.Enabled;
            var origfile = setup.File; // file to be printed. print settings are applied to it if transformations are enabled.
            var tempfile = enableTransformation ? CreateFileCopyInSubDir(setup.File) : null; // backup copy of the file. only created if transformation is enabled.
            // The attributes are cleared before ApplyPlotSettings writes to the file, and before
            // the restore in the finally block overwrites it.
            origfile.Attributes = FileAttributes.Normal; // assumed: this is initial file copy (hence has atts set to read-only), make it writable.

            if (enableTransformation)
            {
                ApplyPlotSettings(setup);
            }

            IAcadDocument doc = null;
            try
            {
                printHelper.Initialize();
                doc = printHelper.OpenDoc(origfile.FullName, true, null);

                IAcadLayout layout = GetLayout(doc, setup.Sheet);
                // An early return still runs the finally block, so a backup is still restored when
                // the sheet is missing.
                if (layout == null) return;
                layout.ConfigName = setup.Device;

                PageSetup.SetupOrientation paperOrientation;
                double sizewidth = setup.Size.Width;
                double sizeheight = setup.Size.Height;
                if (sizeheight <= 0d || sizewidth <= 0d)
                {
                    sizeheight = 297;
                    sizewidth = 210;
                }

                // With rotation 0 or 180, the longer side decides orientation directly; with 90 or
                // 270 the result is inverted. Example: 210 wide and 297 high at rotation 0 gives
                // Portrait.
                if (layout.PlotRotation == EAcadPlotRotation.Degrees0 || layout.PlotRotation == EAcadPlotRotation.Degrees180)
                {
                    if (sizewidth > sizeheight)
                    {
                        paperOrientation = PageSetup.SetupOrientation.Landscape;
                    }
                    else
                    {
                        paperOrientation = PageSetup.SetupOrientation.Portrait;
                    }
                }
                else
                {
                    if (sizewidth > sizeheight)
                    {
                        paperOrientation = PageSetup.SetupOrientation.Portrait;
                    }
                    else
                    {
                        paperOrientation = PageSetup.SetupOrientation.Landscape;
                    }
                }

                // When the result differs from the requested orientation, rotation is switched
                // between 0 and 90 only, so 180 and 270 are never written. Example: Portrait
                // computed, Landscape requested, rotation 0, so rotation becomes 90.
                if (paperOrientation != setup.Setup.Orientation)
                {
                    if (layout.PlotRotation == EAcadPlotRotation.Degrees90 || layout.PlotRotation == EAcadPlotRotation.Degrees270)
                    {
                        layout.PlotRotation = EAcadPlotRotation.Degrees0;
                    }
                    else
                    {
                        layout.PlotRotation = EAcadPlotRotation.Degrees90;
                    }
                }

                // Media is set after rotation and before plot type, centering and scale, so those
                // settings apply to the chosen sheet.
                SetPaperSize(setup, layout);

                layout.SetPlotTypeToExtents();
                layout.CenterPlot = true;
                doc.NumberOfCopies = setup.Copies;
                layout.UseStandardScale = true;
                layout.StandardScale = setup.Setup.Scale;

                switch (setup.Setup.Color)
                {
                    case PageSetup.SetupColor.Grayscale:
                        {
                            // Grayscale and monochrome are applied only when the named style table
                            // is in PlotStyles; otherwise the layout keeps its current style
                            // sheet.
                            String grayscalectb = "Grayscale.ctb";
                            if (PlotStyles.Contains(grayscalectb))
                            {
                                layout.StyleSheet = grayscalectb;
                                layout.PlotWithPlotStyles = true;
                            }
                        }
                        break;
                    case PageSetup.SetupColor.Monochrome:
                        {
                            String monochromectb = "monochrome.ctb";
                            if (PlotStyles.Contains(monochromectb))
                            {
                                layout.StyleSheet = monochromectb;
                                layout.PlotWithPlotStyles = true;
                            }
                        }
                        break;
                    case PageSetup.SetupColor.PlotStyle:
                        {
                            // The PlotStyle option writes the stored name without checking
                            // PlotStyles.
                            layout.StyleSheet = setup.Setup.PlotStyle;
                            layout.PlotWithPlotStyles = true;
                        }
                        break;
                    default: // no plotstyle
                        break;
                }

                doc.SetLayoutsToPlot(new[] { layout.Name });

                doc.PlotToDevice(Type.Missing);
            }
            finally
            {
                if (doc != null)
                {
                    // The document is closed without saving; only the automation session's changes
                    // are dropped. Any watermark or stamp written to the file is undone by the
                    // restore below.
                    doc.Close(false, Type.Missing);

                    printHelper.DocumentsClose();
                }

                if (tempfile != null) // always delete tempfile
                {
                    // The copy overwrites the modified original so the watermark and stamp never
                    // stay in the file, and the backup is then deleted.
                    tempfile.CopyTo(origfile.FullName, true);
                    tempfile.Attributes = FileAttributes.Normal;
                    File.Delete(tempfile.FullName);
                }
            }
        }

        // creates sub dir in file's dir with random chars, copies file there and returns fileinfo pointing to copy
        private static FileInfo CreateFileCopyInSubDir(FileInfo file)
        {
            var path = file.Directory; // whats the path?
            var dir = path.CreateSubdirectory(Guid.NewGuid().ToString()); // create subdir with random chars
            var copy = file.CopyTo(Path.Combine(dir.FullName, file.Name)); // copy file to new dir
            return copy; // return file pointing to new dir
        }

        /// <summary>
        /// Writes the page settings, watermark and stamp directly into the DWG and saves it. Any
        /// exception is swallowed, so when a step before Save fails (for example, a font missing
        /// from SystemFontsDictionary) Print still plots the unmodified file.
        /// </summary>
        public static void ApplyPlotSettings(Page setup)
        {
            try
            {
                string fiName = setup.File.FullName;
                DwgDatabase dwgdb = new DwgDatabase(fiName);

                DwgPlotSettings plotSettings = new DwgPlotSettings();
                // A sheet whose name matches Strings.sheetName, ignoring case, is written under
                // the name "Model".
                if (String.Compare(setup.Sheet, Strings.sheetName, true) == 0)
                {
                    plotSettings.name = "Model";
                }
                else
                {
                    plotSettings.name = setup.Sheet;
                }
                switch (setup.Setup.Scale)
                {   //Scale settings
                    case PageSetup.SetupScale.PlotCustomOption:
                        // 0 marks the custom option; every other scale is written as type 1, which
                        // GetLayouts later reads into its default ScalePercentage case.
                        plotSettings.stdScaleType = 0;
                        break;
                    default:
                        plotSettings.stdScaleType = 1;
                        break;
                }
                plotSettings.stdScale = setup.Setup.ScalePercentage;

                // The custom option is treated as plot-to-fit, so sizes and text heights are not
                // divided by the scale percentage.
                bool isPlotToFit = setup.Setup.Scale == PageSetup.SetupScale.PlotCustomOption;

                // If Size holds hundredths of an inch, as GetLayouts produces, dividing by 100
                // gives inches. Example: 827 wide at ScalePercentage 2, not fit, gives 827/100/2 =
                // 4.135.
                double PaperSizeWidth = setup.Size.Width / 100.0 / (isPlotToFit ? 1.0 : setup.Setup.ScalePercentage);
                double PaperSizeHeight = setup.Size.Height / 100.0 / (isPlotToFit ? 1.0 : setup.Setup.ScalePercentage);
                // Makes the stored sheet match the requested orientation. Example: 8.27 by 11.69
                // with Landscape requested becomes 11.69 by 8.27.
                if (setup.Setup.Orientation == PageSetup.SetupOrientation.Landscape)
                {
                    if (PaperSizeWidth < PaperSizeHeight)
                    {
                        // swap it
                        PaperSizeWidth = PaperSizeWidth + PaperSizeHeight;
                        PaperSizeHeight = PaperSizeWidth - PaperSizeHeight;
                        PaperSizeWidth = PaperSizeWidth - PaperSizeHeight;
                    }
                }
                else
                {
                    if (PaperSizeWidth > PaperSizeHeight)
                    {
                        // swap it
                        PaperSizeWidth = PaperSizeWidth + PaperSizeHeight;
                        PaperSizeHeight = PaperSizeWidth - PaperSizeHeight;
                        PaperSizeWidth = PaperSizeWidth - PaperSizeHeight;
                    }
                }

                plotSettings.paperSize.width = PaperSizeWidth;
                plotSettings.paperSize.height = PaperSizeHeight;

                DBTextSettings watermarkSetting = new DBTextSettings();
                DBTextSettings stampSetting = new DBTextSettings();

                // Fields are filled only when the watermark is enabled; otherwise a default
                // DBTextSettings is passed to ApplyPlotSettings.
                if (setup.Watermark.Enabled)
                {
                    watermarkSetting.enabled = setup.Watermark.Enabled;
                    watermarkSetting.isCenter = setup.Watermark.Location == Connectivity.Common.BatchPlot.Watermark.WatermarkLocation.Center;
                    watermarkSetting.isDiagonal = setup.Watermark.Orientation == Connectivity.Common.BatchPlot.Watermark.WatermarkOrientation.Diagonal;
                    watermarkSetting.text = setup.Watermark.Text;
                    watermarkSetting.font = setup.Watermark.Font;
                    // The font name is lowercased to match the dictionary keys; a font missing
                    // from it throws KeyNotFoundException and ends the method through the catch.
                    watermarkSetting.textStyleName = SystemFontsDictionary[setup.Watermark.Font.ToLower()];
                    watermarkSetting.color.colorRed = setup.Watermark.Color.R;
                    watermarkSetting.color.colorGreen = setup.Watermark.Color.G;
                    watermarkSetting.color.colorBlue = setup.Watermark.Color.B;
                    watermarkSetting.color.colorAlpha = setup.Watermark.Color.A;

                    switch (setup.Watermark.Size)
                    {
                        case Connectivity.Common.BatchPlot.Watermark.WatermarkSize.SheetSize200:
                            watermarkSetting.textSize = 0.2;
                            break;
                        case Connectivity.Common.BatchPlot.Watermark.WatermarkSize.SheetSize300:
                            watermarkSetting.textSize = 0.3;
                            break;
                        default:
                            watermarkSetting.textSize = 0.1;
                            break;

                    }
                    if (!isPlotToFit){
                        watermarkSetting.textSize = watermarkSetting.textSize / setup.Setup.ScalePercentage;
                    }
                }
                if (setup.Stamp != null && setup.Stamp.Enabled)
                {
                    stampSetting.enabled = setup.Stamp.Enabled;
                    stampSetting.isHorizontal = setup.Stamp.Orientation == Connectivity.Common.BatchPlot.Stamp.StampOrientation.Horizontal;

                    // The stamp text comes pre-formatted from the whole Page, not from the stamp
                    // settings alone.
                    stampSetting.text = PrinterUtil.GetFormattedStamp(setup);

                    stampSetting.font = setup.Stamp.Font;
                    stampSetting.textStyleName = SystemFontsDictionary[setup.Stamp.Font.ToLower()];
                    stampSetting.color.colorRed = setup.Stamp.Color.R;
                    stampSetting.color.colorGreen = setup.Stamp.Color.G;
                    stampSetting.color.colorBlue = setup.Stamp.Color.B;
                    stampSetting.color.colorAlpha = setup.Stamp.Color.A;

                    switch (setup.Stamp.Location)
                    {
                        case Connectivity.Common.BatchPlot.Stamp.StampLocation.BottomLeft:
                            stampSetting.location = DBTextLocation.BottomLeft;
                            break;
                        case Connectivity.Common.BatchPlot.Stamp.StampLocation.BottomRight:
                            stampSetting.location = DBTextLocation.BottomRight;
                            break;
                        case Connectivity.Common.BatchPlot.Stamp.StampLocation.TopLeft:
                            stampSetting.location = DBTextLocation.TopLeft;
                            break;
                        default:
                            stampSetting.location = DBTextLocation.TopRight;
                            break;
                    }

                    switch (setup.Stamp.Size)
                    {
                        case Connectivity.Common.BatchPlot.Stamp.StampSize.SheetSize100:
                            stampSetting.textSize = 0.1;
                            break;
                        case Connectivity.Common.BatchPlot.Stamp.StampSize.SheetSize200:
                            stampSetting.textSize = 0.2;
                            break;
                        default:
                            stampSetting.textSize = 0.3;
                            break;
                    }
                    if (!isPlotToFit)
                    {
                        stampSetting.textSize = stampSetting.textSize / setup.Setup.ScalePercentage;
                    }
                }
                // Saved and closed only on success; after an exception the database is not
                // explicitly closed here.
                dwgdb.ApplyPlotSettings(plotSettings, watermarkSetting, stampSetting);
                dwgdb.Save(false);
                dwgdb.Close();
            }
            catch { }
        }


        /// <summary>
        /// The local called width is the Y extent and height is the X extent. Diagonal text returns
        /// the hypotenuse: an X extent of 3 and a Y extent of 4 gives 5.
        /// </summary>
        private static double CalcTextLength(DB.DBText text, bool isDiagonal, bool isHorizontal)
        {
            DB.Extents3d extent = text.GeometricExtents;
            double width = extent.MaxPoint.Y - extent.MinPoint.Y;
            double height = extent.MaxPoint.X - extent.MinPoint.X;
            if (isDiagonal)
            {
                return Math.Sqrt(width * width + height * height);
            }
            else if (isHorizontal)
            {
                return height; // width all zero
            }
            return width; // height all zero
        }

        /// <summary>
        /// Removes the last character and measures again until the text fits. If the string empties
        /// first, Remove(-1) throws ArgumentOutOfRangeException.
        /// </summary>
        private static void ShrinkTextLength(ref DB.DBText text, double sheetsize, ref double textLength, bool isDiaonal, bool isHorizontal)
        {
            while (textLength > sheetsize)
            {
                text.TextString = text.TextString.Remove(text.TextString.Length - 1);
                textLength = CalcTextLength(text, isDiaonal, isHorizontal);
            }
        }


        /// <summary>
        /// Reads every layout's stored plot settings, closes the database, and then builds one Page
        /// per layout, so nothing below touches the drawing.
        /// </summary>
        public static List<Page> GetLayouts(FileInfo fi)
        {
            List<Page> lsLayout = new List<Page>();

            DwgDatabase dwgdb = new DwgDatabase(fi.FullName);

            List<DwgPlotSettings> plotSettings = dwgdb.GetLayoutsPlotSettings();
            dwgdb.Close();

            foreach (DwgPlotSettings lplotSetting in plotSettings)
            {
                DwgPlotSettings plSetting = lplotSetting;
                string laytoutName = plSetting.name;
                var Page = new Page(fi, laytoutName);

                // printer
                if (StringUtils.IsNullOrEmpty(plSetting.plotConfigurationName) ||
                    (!PrinterUtil.IsPrinterInstalled(plSetting.plotConfigurationName) && !plSetting.plotConfigurationName.ToLower().EndsWith(DEVICE_EXTENSION_PC3)))
                {
                    Page.Device = PrinterUtil.DefaultPrinter;
                }
                else
                {
                    Page.Device = plSetting.plotConfigurationName;
                }

                double width = plSetting.paperSize.width;
                double height = plSetting.paperSize.height;

                // convert from millimeters to hundredths of an inch
                width = width / 25.4 * 100;
                height = height / 25.4 * 100;

                // determine orientation
                if (plSetting.plotRotation == (int)EAcadPlotRotation.Degrees0 || plSetting.plotRotation == (int)EAcadPlotRotation.Degrees180)
                {
                    if (width > height)
                    {
                        Page.Setup.Orientation = PageSetup.SetupOrientation.Landscape;
                    }
                    else
                    {
                        Page.Setup.Orientation = PageSetup.SetupOrientation.Portrait;
                    }
                }
                else
                {
                    if (width > height)
                    {
                        Page.Setup.Orientation = PageSetup.SetupOrientation.Portrait;
                    }
                    else
                    {
                        Page.Setup.Orientation = PageSetup.SetupOrientation.Landscape;
                    }
                }

                // determine size
                Page.Size = new PaperSize(width, height);
                // The sheet-size name is filled only when PrinterUtil recognises the dimensions;
                // the inch flag is set from the stored unit, where 0 means inches.
                SheetSize sheetSize = PrinterUtil.GetSheetSize(Page.Size.MeasureWidth, Page.Size.MeasureHeight, Page.Size.IsInch, Thread.CurrentThread.CurrentCulture.NumberFormat);
                if (sheetSize != null)
                {
                    sheetSize.IsInch = plSetting.unit == 0;
                    Page.Setup.SheetSize = sheetSize.ToString();
                }
                // For an installed printer, the size is replaced by a size that printer supports,
                // within the tolerance of GetCompatiblePaperSize.
                if (PrinterUtil.IsPrinterInstalled(Page.Device))
                {
                    Page.Size = GetCompatiblePaperSize(Page);
                }

                // determine color
                if (StringUtils.IsNullOrEmpty(plSetting.currentStyleSheet))
                {
                    Page.Setup.Color = PageSetup.SetupColor.BlackAndWhite;
                }
                else
                {
                    Page.Setup.Color = PageSetup.SetupColor.PlotStyle;
                    Page.Setup.PlotStyle = plSetting.currentStyleSheet;
                }

                // determine scale
                switch (plSetting.stdScaleType)
                {
                    case 0:
                        {
                            Page.Setup.Scale = PageSetup.SetupScale.PlotCustomOption;
                        }
                        break;
                    case 16:
                        {
                            Page.Setup.Scale = PageSetup.SetupScale.Scale1p1;
                        }
                        break;
                    case 17:
                        {
                            Page.Setup.Scale = PageSetup.SetupScale.Scale1p2;
                        }
                        break;
                    case 18:
                        {
                            Page.Setup.Scale = PageSetup.SetupScale.Scale1p4;
                        }
                        break;
                    case 20:
                        {
                            Page.Setup.Scale = PageSetup.SetupScale.Scale1p8;
                        }
                        break;
                    case 21:
                        {
                            Page.Setup.Scale = PageSetup.SetupScale.Scale1p10;
                        }
                        break;
                    case 22:
                        {
                            Page.Setup.Scale = PageSetup.SetupScale.Scale1p16;
                        }
                        break;
                    case 23:
                        {
                            Page.Setup.Scale = PageSetup.SetupScale.Scale1p20;
                        }
                        break;
                    case 24:
                        {
                            Page.Setup.Scale = PageSetup.SetupScale.Scale1p30;
                        }
                        break;
                    case 25:
                        {
                            Page.Setup.Scale = PageSetup.SetupScale.Scale1p40;
                        }
                        break;
                    case 26:
                        {
                            Page.Setup.Scale = PageSetup.SetupScale.Scale1p50;
                        }
                        break;
                    case 27:
                        {
                            Page.Setup.Scale = PageSetup.SetupScale.Scale1p100;
                        }
                        break;
                    case 28:
                        {
                            //200% scale
                            Page.Setup.Scale = PageSetup.SetupScale.Scale2p1;
                        }
                        break;
                    case 29:
                        {
                            //400% scale
                            Page.Setup.Scale = PageSetup.SetupScale.Scale4p1;
                        }
                        break;
                    case 30:
                        {
                            //800% scale
                            Page.Setup.Scale = PageSetup.SetupScale.Scale8p1;
                        }
                        break;
                    case 31:
                        {
                            //1000% scale
                            Page.Setup.Scale = PageSetup.SetupScale.Scale10p1;
                        }
                        break;
                    default:
                        {
                            Page.Setup.Scale = PageSetup.SetupScale.ScalePercentage;
                            Page.Setup.ScalePercentage = plSetting.stdScale;
                        }
                        break;
                }

                lsLayout.Add(Page);
            }
            return lsLayout;
        }

        /// <summary>
        /// Sorts layouts by tab order, ascending; subtraction stays in range for tab indices.
        /// </summary>
        internal class LayoutComparer : IComparer<DB.Layout>
        {
            public int Compare(DB.Layout x, DB.Layout y)
            {
                return x.TabOrder - y.TabOrder;
            }
        }

        public static PaperSize GetCompatiblePaperSize(Page page)
        {
            // Two sizes match when both sides are within 5 units, either as stated or with width
            // and height swapped. Example: 210×297 and 297×210.5 match through the swapped test.
            return PrinterUtil.GetPrinterCompatiblePaperSize(page.Device, page.Size, (sizeA, sizeB) =>
            {
                const double delta = 5; // mm
                bool matchWidths = Math.Abs(sizeA.Width - sizeB.Width) < delta && Math.Abs(sizeA.Height - sizeB.Height) < delta;
                bool matchSwitched = Math.Abs(sizeA.Height - sizeB.Width) < delta && Math.Abs(sizeA.Width - sizeB.Height) < delta;

                return matchWidths || matchSwitched;
            });
        }

        /// <summary>
        /// Adds a text style with the given name and a bold, non-italic descriptor for the font,
        /// and tries to make it current. On any failure it returns a null ObjectId and commits
        /// nothing.
        /// </summary>
        private static DB.ObjectId AddTextStyle(DB.Database db, string textStyleName, string fontname)
        {
            DB.ObjectId newTextStyleObjId = new DB.ObjectId();
            using (DB.Transaction Trans = db.TransactionManager.StartTransaction())
            {
                DB.DBObject styleTableObject = null;
                DB.TextStyleTableRecord textStyle = null;

                {
                    try
                    {
                        styleTableObject = Trans.GetObject(db.TextStyleTableId, DB.OpenMode.ForWrite);
                        // Commit is reached only when the table object really is a TextStyleTable;
                        // otherwise the transaction is disposed uncommitted.
                        if (styleTableObject is DB.TextStyleTable)
                        {
                            DB.TextStyleTable tsTable = (DB.TextStyleTable)styleTableObject;
                            textStyle = new DB.TextStyleTableRecord();
                            textStyle.Name = textStyleName;
                            Autodesk.AutoCAD.GraphicsInterface.FontDescriptor fd = new Autodesk.AutoCAD.GraphicsInterface.FontDescriptor(fontname, true, false, 1, 1);
                            textStyle.Font = fd;
                            // The style's font file comes from SystemFontsDictionary by the
                            // lowercased font name; a missing name throws and lands in the empty
                            // catch.
                            textStyle.FileName = SystemFontsDictionary[fontname.ToLower()];
                            tsTable.Add(textStyle);
                            // Set it as the current text style
                            try
                            {
                                // Failure to make the style current is ignored so the new style is
                                // still committed.
                                db.Textstyle = textStyle.Id;
                            }
                            catch { }
                            // The Id is assigned by tsTable.Add above, so it is valid here before
                            // the transaction registers the new record.
                            newTextStyleObjId = textStyle.Id;
                            Trans.AddNewlyCreatedDBObject(textStyle, true);
                            Trans.Commit();
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (styleTableObject != null)
                        {
                            styleTableObject.Dispose();
                        }
                        if (textStyle != null)
                        {
                            textStyle.Dispose();
                        }
                    }
                }
            }
            return newTextStyleObjId;
        }

        /// <summary>
        /// Sets the layout's media only when the page's paper name is found among the layout's
        /// media names; otherwise the layout keeps its current media.
        /// </summary>
        private static void SetPaperSize(Page page, IAcadLayout layout)
        {
            PaperSize pageSize = page.Size;
            string localeName = pageSize.PaperName;
            
            // 26238236 - The print job hang and failed to print on windows 11 (work arounded).
            // These due to plotConfigurationName not found during generate preview, so skip
            if (string.IsNullOrEmpty(localeName))
            {
                return;
            }

            string canonName = GetCanonicalMediaNameFromLocaleName(layout, localeName);
            if (canonName != null)
            {
                layout.CanonicalMediaName = canonName;
            }            
        }

        /// <summary>
        /// Builds a lookup from localized media name to canonical names, so duplicates keep their
        /// order and the first canonical name wins. The lookup is case-sensitive.
        /// </summary>
        private static string GetCanonicalMediaNameFromLocaleName(IAcadLayout layout, String localeName)
        {
            String[] canonNames = layout.GetCanonicalMediaNames();

            var localeNameMap = canonNames.ToLookup(n => layout.GetLocaleMediaName(n));

            // Indexing a lookup with an absent key yields an empty sequence, so FirstOrDefault
            // gives null instead of throwing.
            String canonName = localeNameMap[localeName].FirstOrDefault();
            if (canonName != null)
            {
                return canonName;
            }

            const string portraitDesignation = "{0} ({1})"; // localized name for base (portrait) orientation of media name in automation layout paper size list

            // Second try: the locale name followed by the lowercased, localized portrait word in
            // parentheses. Example: if that word is "portrait", "Letter" is tried as "Letter
            // (portrait)".
            string prefix = string.Format(portraitDesignation, localeName, s_portraitOrientationString);
            canonName = localeNameMap[prefix].FirstOrDefault(); // find canonical name for portrait orientation

            if (canonName != null)
            {
                return canonName;
            }

            // Last try uses the landscape word; if this also fails, null is returned and
            // SetPaperSize leaves the media unchanged.
            prefix = string.Format(portraitDesignation, localeName, s_landscapeOrientationString);
            canonName = localeNameMap[prefix].FirstOrDefault(); // find canonical name for landscape orientation

            return canonName;
        }        

        /// <summary>
        /// Resolved once from the Portrait enum's localized description and lowercased to match the
        /// names built above.
        /// </summary>
        private static readonly string s_portraitOrientationString = LocalizedDescriptionAttribute.GetDescription(PageSetup.SetupOrientation.Portrait).ToLower();

        private static readonly string s_landscapeOrientationString = LocalizedDescriptionAttribute.GetDescription(PageSetup.SetupOrientation.Landscape).ToLower();        
        
        /// <summary>
        /// Null until assigned; Print looks up Grayscale.ctb and monochrome.ctb here, with the
        /// names matched exactly.
        /// </summary>
        public static List<String> PlotStyles = null;
    }
}
