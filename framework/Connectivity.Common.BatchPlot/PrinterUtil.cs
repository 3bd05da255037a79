using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;

namespace Connectivity.Common.BatchPlot
{
    /// <summary> Whether a printer's paper (sizeA) counts as the wanted paper (sizeB). </summary>
    public delegate bool MatchPaperSize(PaperSize sizeA, PaperSize sizeB);

    /// <summary>
    /// The machine's printers and their paper sizes. Besides the installed printers there is always
    /// the file device (FileDevice): a page printed to it is written as a file into the folder that
    /// the BATCHPLOT_OUTPUT environment variable names (else a BatchPlot folder in the temp folder),
    /// so batch plot works on a machine without printers.
    /// </summary>
    public static class PrinterUtil
    {
        public const string FileDevice = "PrintToFile";

        private static readonly string[] s_3dExtensions = { ".ipt", ".iam", ".ipn", ".sldprt", ".sldasm", ".prt", ".asm", ".stp", ".step", ".igs", ".iges", ".sat", ".x_t", ".x_b", ".jt" };

        /// <summary> Whether the file is a 3D model (a part or assembly), by its extension. </summary>
        public static bool Is3DFile(string fileName)
        {
            string extension = System.IO.Path.GetExtension(fileName ?? string.Empty);
            return System.Array.Exists(s_3dExtensions, e => string.Equals(e, extension, System.StringComparison.OrdinalIgnoreCase));
        }

        private static readonly PaperKind[] s_fileDeviceKinds = { PaperKind.Letter, PaperKind.Legal, PaperKind.Tabloid, PaperKind.A4, PaperKind.A3, PaperKind.A2 };

        /// <summary> Process ids of the host programs started for printing, by the handler type that started them. </summary>
        public static readonly Dictionary<Type, uint> InventorPID = new Dictionary<Type, uint>();

        /// <summary> Raised when the printers of the machine are found to have changed. </summary>
        public static event EventHandler<EventArgs> PrinterChanged;

        public static List<string> InstalledPrinters
        {
            get
            {
                List<string> printers = new List<string>();
                try
                {
                    foreach (string printer in PrinterSettings.InstalledPrinters)
                        printers.Add(printer);
                }
                catch (Exception)
                {
                    // no print system on this machine
                }
                printers.Add(FileDevice);
                return printers;
            }
        }

        public static string DefaultPrinter
        {
            get
            {
                try
                {
                    PrinterSettings settings = new PrinterSettings();
                    if (settings.IsValid && !string.IsNullOrEmpty(settings.PrinterName))
                        return settings.PrinterName;
                }
                catch (Exception)
                {
                }
                return FileDevice;
            }
        }

        public static string OutputFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("BATCHPLOT_OUTPUT");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Path.GetTempPath(), "BatchPlot");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static bool IsPrinterInstalled()
        {
            return InstalledPrinters.Count > 0;
        }

        public static bool IsPrinterInstalled(string printerName)
        {
            if (string.IsNullOrEmpty(printerName))
                return false;
            return InstalledPrinters.Exists(p => string.Compare(p, printerName, true) == 0);
        }

        /// <summary> Tells listeners that the printers changed, e.g. after one was added. </summary>
        public static void OnPrinterChanged()
        {
            EventHandler<EventArgs> handler = PrinterChanged;
            if (handler != null)
                handler(null, EventArgs.Empty);
        }

        /// <summary> "HP LaserJet on Ne01:" gives "HP LaserJet". </summary>
        public static string GetPrinterNameWithoutPort(string printerName)
        {
            if (printerName == null)
                return null;
            int index = printerName.LastIndexOf(" on ", StringComparison.OrdinalIgnoreCase);
            return index > 0 ? printerName.Substring(0, index) : printerName;
        }

        public static List<PaperSize> GetSupportedPaperSizes(string printerName)
        {
            List<PaperSize> sizes = new List<PaperSize>();
            if (string.Compare(printerName, FileDevice, true) == 0 || !IsPrinterInstalled(printerName))
            {
                foreach (PaperKind kind in s_fileDeviceKinds)
                    sizes.Add(FromKind(kind));
                return sizes;
            }
            PrinterSettings settings = new PrinterSettings { PrinterName = printerName };
            foreach (System.Drawing.Printing.PaperSize size in settings.PaperSizes)
                sizes.Add(new PaperSize(size));
            return sizes;
        }

        public static PaperSize GetDefaultPaperSize(string printerName)
        {
            if (string.Compare(printerName, FileDevice, true) != 0 && IsPrinterInstalled(printerName))
            {
                try
                {
                    PrinterSettings settings = new PrinterSettings { PrinterName = printerName };
                    return new PaperSize(settings.DefaultPageSettings.PaperSize);
                }
                catch (Exception)
                {
                }
            }
            return FromKind(RegionInfo.CurrentRegion.IsMetric ? PaperKind.A4 : PaperKind.Letter);
        }

        public static PaperSize GetPrinterCompatiblePaperSize(string printerName, PaperSize size)
        {
            return GetPrinterCompatiblePaperSize(printerName, size, null);
        }

        /// <summary>
        /// The printer's paper that matches size: by match when given, else by equal dimensions
        /// (either orientation), else the smallest paper that holds it, else the printer's default.
        /// </summary>
        public static PaperSize GetPrinterCompatiblePaperSize(string printerName, PaperSize size, MatchPaperSize match)
        {
            if (size == null)
                return GetDefaultPaperSize(printerName);
            List<PaperSize> sizes = GetSupportedPaperSizes(printerName);
            foreach (PaperSize candidate in sizes)
            {
                if (match != null ? match(candidate, size) : candidate.Equals(size))
                    return candidate;
            }
            PaperSize best = null;
            double small = Math.Min(size.Width, size.Height), large = Math.Max(size.Width, size.Height);
            foreach (PaperSize candidate in sizes)
            {
                if (Math.Min(candidate.Width, candidate.Height) >= small && Math.Max(candidate.Width, candidate.Height) >= large
                    && (best == null || candidate.Width * candidate.Height < best.Width * best.Height))
                    best = candidate;
            }
            return best ?? GetDefaultPaperSize(printerName);
        }

        public static PaperSize.Measurement GetPaperKindMeasurement(PaperKind kind)
        {
            string name = kind.ToString();
            if (name.StartsWith("A") || name.StartsWith("B") || name.StartsWith("C") || name.StartsWith("Iso") || name.StartsWith("Jis")
                || name.StartsWith("Japanese") || name.StartsWith("Prc") || name.StartsWith("DL") || name.StartsWith("Germa"))
                return PaperSize.Measurement.METRIC;
            if (kind == PaperKind.Custom)
                return RegionInfo.CurrentRegion.IsMetric ? PaperSize.Measurement.METRIC : PaperSize.Measurement.ENGLISH;
            return PaperSize.Measurement.ENGLISH;
        }

        /// <summary> Converts a length in hundredths of an inch (the unit of paper sizes) to millimetres. </summary>
        public static double ThousandthInchToMillimeter(double value, int decimals, MidpointRounding mode)
        {
            return Math.Round(value * 0.254, decimals, mode);
        }

        public static SheetSize GetSheetSize(double width, double height, bool isInch, NumberFormatInfo format)
        {
            return new SheetSize(width, height, isInch, format);
        }

        /// <summary> The stamp text of a page: the fields its stamp is set to show, joined by ", ". </summary>
        public static string GetFormattedStamp(Page page)
        {
            Stamp stamp = page.Stamp;
            if (stamp == null)
                return string.Empty;
            List<string> fields = new List<string>();
            if (stamp.UseFileName) fields.Add(page.FileName);
            if (stamp.UseSheetName && !string.IsNullOrEmpty(page.Sheet)) fields.Add(page.Sheet);
            if (stamp.UseDateTime) fields.Add(DateTime.Now.ToString(CultureInfo.CurrentCulture));
            if (stamp.UseUserName && !string.IsNullOrEmpty(stamp.UserName)) fields.Add(stamp.UserName);
            if (stamp.UseDeviceName) fields.Add(page.Device);
            if (stamp.UsePaperSize && page.Size != null) fields.Add(page.Size.ToString());
            if (stamp.UsePlotScale && page.Scale != null) fields.Add(page.Scale.ToString());
            return string.Join(", ", fields.ToArray());
        }

        /// <summary>
        /// Prints the page's file with the program the shell registers for it ("printto" verb on
        /// the page's device); on the file device the file is written to OutputFolder instead.
        /// Returns the path written to, or null.
        /// </summary>
        public static string ShellPrint(Page page)
        {
            string source = page.PlotData;
            if (string.Compare(page.Device, FileDevice, true) == 0 || !IsPrinterInstalled(page.Device))
            {
                string target = null;
                for (int copy = 0; copy < Math.Max(1, page.Copies); copy++)
                {
                    target = Path.Combine(OutputFolder, BuildOutputName(page, copy));
                    File.Copy(source, target, true);
                }
                return target;
            }
            for (int copy = 0; copy < Math.Max(1, page.Copies); copy++)
            {
                using (Process p = new Process())
                {
                    p.StartInfo.FileName = source;
                    p.StartInfo.Verb = "printto";
                    p.StartInfo.Arguments = "\"" + page.Device + "\"";
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    p.Start();
                }
            }
            return null;
        }

        /// <summary> The file name a page gets on the file device: file, sheet and copy, e.g. "plan.dwg-Layout1-1.dwg". </summary>
        public static string BuildOutputName(Page page, int copy)
        {
            string name = Path.GetFileNameWithoutExtension(page.PlotData);
            StringBuilder builder = new StringBuilder(name);
            if (!string.IsNullOrEmpty(page.Sheet))
                builder.Append('-').Append(page.Sheet);
            builder.Append('-').Append(copy + 1);
            foreach (char c in Path.GetInvalidFileNameChars())
                builder.Replace(c, '_');
            return builder.ToString() + Path.GetExtension(page.PlotData);
        }

        private static PaperSize FromKind(PaperKind kind)
        {
            PaperSize size;
            switch (kind)
            {
                case PaperKind.Legal: size = new PaperSize(850, 1400); break;
                case PaperKind.Tabloid: size = new PaperSize(1100, 1700); break;
                case PaperKind.A4: size = new PaperSize(827, 1169); break;
                case PaperKind.A3: size = new PaperSize(1169, 1654); break;
                case PaperKind.A2: size = new PaperSize(1654, 2339); break;
                default: size = new PaperSize(850, 1100); break;
            }
            size.PaperKind = kind;
            size.RawKind = (int)kind;
            size.PaperName = kind.ToString();
            size.OriginalPaperMeasurement = GetPaperKindMeasurement(kind);
            return size;
        }
    }
}
