/*
 * Holds one page's plot settings in a form XmlSerializer can read and write: the simple settings
 * become XML attributes, and the paper size, stamp and watermark become child elements. The
 * constructor's defaults are fit to paper, colour, portrait, one copy, and an empty device and
 * plot style. Clone gives a copy that can be edited without changing the source. It starts from a
 * shallow copy and then gives the copy its own paper size, stamp and watermark.
 */
using System;
using System.Xml.Serialization;

namespace Connectivity.Common.BatchPlot
{
    /// <summary> The plot settings of a page: device, paper, scale, orientation, colour, copies, stamp and watermark. </summary>
    public class PageSetup : ICloneable
    {
        public enum SetupStatus { CustomPageSetup, UseNamedPageSetup, OverRidden, MultiSelected }

        /// <summary>
        /// The lowercase names are aliases with the same values as Portrait, Landscape and Varied,
        /// so either spelling gives the same member.
        /// </summary>
        public enum SetupOrientation { [LocalizedDescription("Portrait")] Portrait, [LocalizedDescription("Landscape")] Landscape, BestFit, PortraitRotated, LayoutRotate, Varied, portrait = Portrait, landscape = Landscape, unspecified = Varied }

        /// <summary>
        /// BlackAndWhite, BlackWhite and blackWhite all equal Monochrome, Gray and Grey equal
        /// Grayscale, and original equals Default; because aliases share a value, the name that
        /// ToString gives for such a value is not fixed.
        /// </summary>
        public enum SetupColor { Default, [LocalizedDescription("Color")] Color, [LocalizedDescription("Grayscale")] Grayscale, [LocalizedDescription("Monochrome")] Monochrome, PlotStyle, ColorAsMono, Indeterminate, BlackAndWhite = Monochrome, BlackWhite = Monochrome, Gray = Grayscale, Grey = Grayscale, blackWhite = Monochrome, original = Default }

        /// <summary>
        /// The plot scale. A 1:N scale has the value -N, an N:1 scale (PlusN) the value N, and
        /// ScalePercentage (-1) scales by the page setup's ScalePercentage, a fraction (0.75 is 75%).
        /// </summary>
        public enum SetupScale
        {
            /// <summary>
            /// 1:1 is 1 rather than -1, because -1 is taken by ScalePercentage.
            /// </summary>
            [LocalizedDescription("Fit to paper")] Fit = 0, [LocalizedDescription("Percentage")] ScalePercentage = -1, [LocalizedDescription("1:1")] None = 1,
            /// <summary>
            /// The codes from 1001 up lie above every ratio value (the largest, Plus100, is 100),
            /// so they never collide with a ratio.
            /// </summary>
            [LocalizedDescription("Best")] Best = 1001, [LocalizedDescription("Dimension")] Dimension = 1002, Max = 1003, PlotCustomOption = 1004, Default = 1005, Scale = 1006,
            ScaleToFit = Fit, Percentage = ScalePercentage, Custom = ScalePercentage, Actual = None, fit = Fit, none = None,
            Scale1_1 = None, [LocalizedDescription("1:2")] Scale1_2 = -2, [LocalizedDescription("1:4")] Scale1_4 = -4, [LocalizedDescription("1:8")] Scale1_8 = -8, [LocalizedDescription("1:10")] Scale1_10 = -10, [LocalizedDescription("1:16")] Scale1_16 = -16,
            [LocalizedDescription("1:20")] Scale1_20 = -20, [LocalizedDescription("1:30")] Scale1_30 = -30, [LocalizedDescription("1:40")] Scale1_40 = -40, [LocalizedDescription("1:50")] Scale1_50 = -50, [LocalizedDescription("1:100")] Scale1_100 = -100,
            [LocalizedDescription("2:1")] Plus2 = 2, [LocalizedDescription("4:1")] Plus4 = 4, [LocalizedDescription("8:1")] Plus8 = 8, [LocalizedDescription("10:1")] Plus10 = 10, [LocalizedDescription("100:1")] Plus100 = 100,
            Scale2_1 = Plus2, Scale4_1 = Plus4, Scale8_1 = Plus8, Scale10_1 = Plus10, Scale100_1 = Plus100,
            Scale_1_1 = Scale1_1, Scale_1_2 = Scale1_2, Scale_1_4 = Scale1_4, Scale_1_8 = Scale1_8, Scale_1_10 = Scale1_10, Scale_1_16 = Scale1_16,
            Scale_1_20 = Scale1_20, Scale_1_30 = Scale1_30, Scale_1_40 = Scale1_40, Scale_1_50 = Scale1_50, Scale_1_100 = Scale1_100,
            Scale_2_1 = Scale2_1, Scale_4_1 = Scale4_1, Scale_8_1 = Scale8_1, Scale_10_1 = Scale10_1, Scale_100_1 = Scale100_1,
            Scale1p1 = Scale1_1, Scale1p2 = Scale1_2, Scale1p4 = Scale1_4, Scale1p8 = Scale1_8, Scale1p10 = Scale1_10, Scale1p16 = Scale1_16,
            Scale1p20 = Scale1_20, Scale1p30 = Scale1_30, Scale1p40 = Scale1_40, Scale1p50 = Scale1_50, Scale1p100 = Scale1_100,
            Scale2p1 = Scale2_1, Scale4p1 = Scale4_1, Scale8p1 = Scale8_1, Scale10p1 = Scale10_1,
            SetupScale1 = Scale1_1, SetupScale0_2 = Scale1_2, SetupScale0_4 = Scale1_4, SetupScale0_8 = Scale1_8, SetupScale0_10 = Scale1_10,
            SetupScale0_16 = Scale1_16, SetupScale0_20 = Scale1_20, SetupScale0_30 = Scale1_30, SetupScale0_40 = Scale1_40, SetupScale0_50 = Scale1_50,
            SetupScale0_100 = Scale1_100, SetupScale2 = Scale2_1, SetupScale4 = Scale4_1, SetupScale8 = Scale8_1, SetupScale10 = Scale10_1, SetupScale100 = Scale100_1
        }

        public PageSetup()
        {
            Device = string.Empty;
            Scale = SetupScale.Fit;
            // A fraction, so 1 means 100%. It takes effect only when Scale is ScalePercentage, and
            // Scale starts as Fit.
            ScalePercentage = 1;
            Orientation = SetupOrientation.Portrait;
            Color = SetupColor.Color;
            Copies = 1;
            PlotStyle = string.Empty;
            // A new setup starts with stamp and watermark objects rather than null, but Clone
            // still accepts either being null.
            Stamp = new Stamp();
            Watermark = new Watermark();
        }

        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Device { get; set; }
        [XmlElement] public PaperSize Size { get; set; }
        [XmlAttribute] public SetupScale Scale { get; set; }
        [XmlAttribute] public double ScalePercentage { get; set; }
        [XmlAttribute] public SetupOrientation Orientation { get; set; }
        [XmlAttribute] public SetupColor Color { get; set; }
        [XmlAttribute] public int Copies { get; set; }
        [XmlAttribute] public string PlotStyle { get; set; }
        [XmlAttribute] public string SheetSize { get; set; }
        /// <summary>
        /// The constructor does not set it, so it starts as CustomPageSetup, the enum's zero value;
        /// Name, SheetSize and Size likewise start as null.
        /// </summary>
        [XmlAttribute] public SetupStatus Status { get; set; }
        [XmlElement] public Stamp Stamp { get; set; }
        [XmlElement] public Watermark Watermark { get; set; }

        public object Clone()
        {
            // MemberwiseClone shares the Size, Stamp and Watermark objects with the source, so
            // each one is replaced below; strings and enum values need no copying.
            PageSetup clone = (PageSetup)MemberwiseClone();
            // The PaperSize constructor recomputes OriginalPaperMeasurement from the paper kind,
            // so the initializer copies the source's value back; otherwise a Custom paper marked
            // metric would become inch in a non-metric region.
            if (Size != null)
                clone.Size = new PaperSize(Size.Width, Size.Height, Size.PaperKind, Size.PaperName, Size.RawKind) { OriginalPaperMeasurement = Size.OriginalPaperMeasurement };
            clone.Stamp = Stamp == null ? null : Stamp.Clone();
            clone.Watermark = Watermark == null ? null : Watermark.Clone();
            return clone;
        }
    }
}
