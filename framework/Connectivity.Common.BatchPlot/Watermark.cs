/*
 * Holds one page's watermark settings and persists them as XML attributes. Color is kept out of
 * the XML and round-tripped through its ARGB integer instead. Clone gives an independent copy for
 * editing.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace Connectivity.Common.BatchPlot
{
    /// <summary> The watermark of a page: its text, and where and how it is drawn. </summary>
    public class Watermark
    {
        /// <summary>
        /// Several alias names share a value, so for example Sheet and AddToCenter both equal
        /// Center.
        /// </summary>
        public enum WatermarkLocation { [LocalizedDescription("Drawing area")] Center, [LocalizedDescription("Title block")] Titleblock, [LocalizedDescription("Bottom")] Bottom, [LocalizedDescription("Sheet center")] SheetCenter, DrawingArea = Center, Sheet = Center, AddToCenter = Center, AddToSheetCenter = SheetCenter, page = Center }

        public enum WatermarkOrientation { [LocalizedDescription("Horizontal")] Horizontal, [LocalizedDescription("Diagonal")] Slanting, [LocalizedDescription("Aligned to diagonal")] DiagonalAligned, Diagonal = Slanting, ClockWise = Slanting, Rotated = Slanting, landscape = Slanting }

        /// <summary>
        /// The numeric values are 100, 200 and 300; the aliases map onto these same three.
        /// </summary>
        public enum WatermarkSize { [LocalizedDescription("Small")] Small = 100, [LocalizedDescription("Medium")] Medium = 200, [LocalizedDescription("Large")] Large = 300, Decimal200 = Medium, eSmall = Small, eMedium = Medium, eLarge = Large, SheetSize200 = Medium, SheetSize300 = Large }

        public Watermark()
        {
            Text = string.Empty;
            Font = "Arial";
            Color = Color.Gray;
            // Decimal200 is an alias of Medium, so new watermarks default to size 200.
            Size = WatermarkSize.Decimal200;
        }

        [XmlAttribute] public bool Enabled { get; set; }
        /// <summary>
        /// Handled is ignored by the serializer, so it is not saved to XML.
        /// </summary>
        [XmlIgnore] public bool Handled { get; set; }
        [XmlAttribute] public string Text { get; set; }
        [XmlAttribute] public WatermarkLocation Location { get; set; }
        [XmlAttribute] public WatermarkOrientation Orientation { get; set; }
        [XmlAttribute] public string Font { get; set; }
        [XmlIgnore] public Color Color { get; set; }
        /// <summary>
        /// Color is written to XML as this integer, under the attribute name "Color".
        /// </summary>
        [XmlAttribute("Color")] public int ColorArgb { get { return Color.ToArgb(); } set { Color = Color.FromArgb(value); } }
        [XmlAttribute] public WatermarkSize Size { get; set; }

        public Watermark Clone()
        {
            // Every property is a value type or a string, so changing the copy leaves the original
            // unchanged.
            return (Watermark)MemberwiseClone();
        }
    }
}
