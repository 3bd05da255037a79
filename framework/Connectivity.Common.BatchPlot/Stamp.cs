/*
 * Describes a page's plot stamp as XML attributes: the fields it shows, where it is placed, how it
 * is turned, and its font, color and size. The enums give extra alias names the same values as
 * their main members, so those names map onto the same placements, orientations and sizes.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace Connectivity.Common.BatchPlot
{
    /// <summary> The plot stamp of a page: which fields it shows, and where and how it is drawn. </summary>
    public class Stamp
    {
        public enum StampLocation { [LocalizedDescription("Top left")] TopLeft, [LocalizedDescription("Top right")] TopRight, [LocalizedDescription("Bottom left")] BottomLeft, [LocalizedDescription("Bottom right")] BottomRight, [LocalizedDescription("Bottom")] Bottom, LeftTop = TopLeft, RightTop = TopRight, LeftBottom = BottomLeft, RightBottom = BottomRight, Upper_Left = TopLeft, Upper_Right = TopRight, Lower_Left = BottomLeft, Lower_Right = BottomRight, upperLeft = TopLeft, upperRight = TopRight, lowerLeft = BottomLeft, lowerRight = BottomRight, Top = TopLeft, Left = TopRight, Right = BottomRight }

        public enum StampOrientation { [LocalizedDescription("Horizontal")] Horizontal, [LocalizedDescription("Vertical")] Vertical, Portrait = Horizontal, portrait = Horizontal, landscape = Vertical }

        /// <summary>
        /// The sizes are the numbers 100, 200 and 300, and each alias takes one of these values.
        /// </summary>
        public enum StampSize { [LocalizedDescription("Small")] Small = 100, [LocalizedDescription("Medium")] Medium = 200, [LocalizedDescription("Large")] Large = 300, Decimal100 = Small, eSmall = Small, eMedium = Medium, eLarge = Large, SheetSize100 = Small, SheetSize200 = Medium }

        /// <summary>
        /// A new stamp is off (Enabled is false) and shows the file name and date in black Arial,
        /// small, at the bottom left.
        /// </summary>
        public Stamp()
        {
            Font = "Arial";
            Color = Color.Black;
            UseFileName = true;
            UseDateTime = true;
            Location = StampLocation.BottomLeft;
            // Decimal100 has the same value as Small (100).
            Size = StampSize.Decimal100;
        }

        [XmlAttribute] public bool Enabled { get; set; }
        /// <summary>
        /// Handled is not serialized, so it is false again after the stamp is read back from XML.
        /// </summary>
        [XmlIgnore] public bool Handled { get; set; }
        [XmlAttribute] public bool UseFileName { get; set; }
        [XmlAttribute] public bool UseSheetName { get; set; }
        [XmlAttribute] public bool UseDateTime { get; set; }
        [XmlAttribute] public bool UseUserName { get; set; }
        [XmlAttribute] public bool UseDeviceName { get; set; }
        [XmlAttribute] public bool UsePaperSize { get; set; }
        [XmlAttribute] public bool UsePlotScale { get; set; }
        [XmlAttribute] public StampLocation Location { get; set; }
        [XmlAttribute] public StampOrientation Orientation { get; set; }
        [XmlAttribute] public string Font { get; set; }
        [XmlIgnore] public Color Color { get; set; }
        /// <summary>
        /// Color itself is not serialized; it is stored here as an integer under the attribute name
        /// "Color". A color read back carries only its ARGB value, not a known-color name such as
        /// Black.
        /// </summary>
        [XmlAttribute("Color")] public int ColorArgb { get { return Color.ToArgb(); } set { Color = Color.FromArgb(value); } }
        [XmlAttribute] public StampSize Size { get; set; }
        [XmlAttribute] public string UserName { get; set; }

        /// <summary>
        /// The copy is shallow, but every member is a value type or an immutable string, so
        /// changing the clone leaves the original as it was.
        /// </summary>
        public Stamp Clone()
        {
            return (Stamp)MemberwiseClone();
        }
    }
}
