// Stand-in for DevExpress.Utils.Drawing's header painter and its object info: what a column
// header's custom drawing hands the handler to draw the plain header first.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    /// <summary> What a painter draws and where. </summary>
    public class ObjectInfoArgs
    {
        public ObjectInfoArgs(Graphics graphics, Rectangle bounds)
        {
            Graphics = graphics;
            Bounds = bounds;
        }

        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
    }

    /// <summary> Paints a column header's plain background and border. </summary>
    public class HeaderObjectPainter
    {
        public static readonly HeaderObjectPainter Default = new HeaderObjectPainter();

        public void DrawObject(ObjectInfoArgs info)
        {
            info.Graphics.FillRectangle(SystemBrushes.Control, info.Bounds);
            info.Graphics.DrawRectangle(SystemPens.ControlDark, info.Bounds.X, info.Bounds.Y, info.Bounds.Width - 1, info.Bounds.Height - 1);
        }
    }
}
