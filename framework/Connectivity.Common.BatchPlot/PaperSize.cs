using System;
using System.Drawing.Printing;
using System.Xml.Serialization;

namespace Connectivity.Common.BatchPlot
{
    /// <summary>
    /// A sheet size of a page. Width and Height are in hundredths of an inch, as in
    /// System.Drawing.Printing; MeasureWidth/MeasureHeight give them in the paper's own unit
    /// (inches, or millimetres for a metric paper).
    /// </summary>
    public class PaperSize
    {
        public enum Measurement
        {
            ENGLISH,
            METRIC,
            MMs = METRIC,
            Metric = METRIC
        }

        public PaperSize() : this(850, 1100) { }

        public PaperSize(double width, double height)
            : this(width, height, PaperKind.Custom, string.Empty, (int)PaperKind.Custom) { }

        public PaperSize(double width, double height, PaperKind kind, string name, int rawKind)
        {
            Width = width;
            Height = height;
            PaperKind = kind;
            PaperName = name ?? string.Empty;
            RawKind = rawKind;
            OriginalPaperMeasurement = PrinterUtil.GetPaperKindMeasurement(kind);
        }

        public PaperSize(System.Drawing.Printing.PaperSize size)
            : this(size.Width, size.Height, size.Kind, size.PaperName, size.RawKind) { }

        [XmlAttribute] public double Width { get; set; }
        [XmlAttribute] public double Height { get; set; }
        [XmlAttribute] public PaperKind PaperKind { get; set; }
        [XmlAttribute] public string PaperName { get; set; }
        [XmlAttribute] public int RawKind { get; set; }
        [XmlAttribute] public Measurement OriginalPaperMeasurement { get; set; }

        [XmlIgnore] public string Name { get { return PaperName; } set { PaperName = value; } }

        [XmlIgnore] public bool IsInch { get { return OriginalPaperMeasurement == Measurement.ENGLISH; } }

        /// <summary> The unit of MeasureWidth and MeasureHeight, as shown after them. </summary>
        [XmlIgnore] public string MeasurementString { get { return IsInch ? " in" : " mm"; } }

        [XmlIgnore] public double MeasureWidth { get { return ToMeasure(Width); } }

        [XmlIgnore] public double MeasureHeight { get { return ToMeasure(Height); } }

        private double ToMeasure(double hundredthsInch)
        {
            return IsInch ? Math.Round(hundredthsInch / 100.0, 2) : PrinterUtil.ThousandthInchToMillimeter(hundredthsInch, 1, MidpointRounding.AwayFromZero);
        }

        /// <summary> Two sizes are equal when their sheet dimensions agree to a hundredth of an inch, in either orientation. </summary>
        public override bool Equals(object obj)
        {
            PaperSize other = obj as PaperSize;
            if (other == null)
                return false;
            return (Math.Abs(Width - other.Width) < 1 && Math.Abs(Height - other.Height) < 1)
                || (Math.Abs(Width - other.Height) < 1 && Math.Abs(Height - other.Width) < 1);
        }

        public override int GetHashCode()
        {
            return (int)(Math.Min(Width, Height) * 31 + Math.Max(Width, Height));
        }

        public override string ToString()
        {
            string size = PrinterUtil.GetSheetSize(MeasureWidth, MeasureHeight, IsInch, System.Globalization.CultureInfo.CurrentCulture.NumberFormat).ToString();
            return string.IsNullOrEmpty(PaperName) ? size : PaperName;
        }
    }
}
