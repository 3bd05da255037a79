// Stand-in for DevExpress.XtraBars link options: the user-defined settings a bar link carries
// (paint style, group start, width, alignment) and the item alignment in a bar.
using System.Drawing;

namespace DevExpress.XtraBars
{
    [System.Flags]
    public enum BarLinkUserDefines { None = 0, PaintStyle = 1, Width = 2, Caption = 4, KeyTip = 8, Glyph = 16 }

    public enum BarItemLinkAlignment { Default, Left, Right }

    public partial class LinkPersistInfo
    {
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle)
            : this(item, false)
        {
            UserDefine = userDefine;
            PaintStyle = paintStyle;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width)
            : this(item, beginGroup)
        {
            UserDefine = userDefine;
            Caption = caption;
            Visible = visible;
            Width = width;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, Image glyph, BarItemPaintStyle paintStyle)
            : this(userDefine, item, caption, beginGroup, visible, mostRecentlyUsed, width)
        {
            Glyph = glyph;
            PaintStyle = paintStyle;
        }

        public BarLinkUserDefines UserDefine { get; private set; }
        public BarItemPaintStyle PaintStyle { get; private set; }
        public string Caption { get; private set; }
        public bool Visible { get; private set; } = true;
        public int Width { get; private set; }
        public Image Glyph { get; private set; }
    }

    public partial class BarButtonItem
    {
        public BarItemLinkAlignment Alignment { get; set; }
    }

    public partial class BarManager
    {
        public bool DockingEnabled { get; set; } = true;
    }
}
