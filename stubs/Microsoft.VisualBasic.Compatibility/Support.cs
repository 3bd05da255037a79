// Stand-in for .NET Framework's VB6 compatibility library (Microsoft.VisualBasic.Compatibility),
// which Mono lacks: the icon-to-picture conversion that COM hosts take images in.
using System;
using System.Drawing;

namespace Microsoft.VisualBasic.Compatibility.VB6
{
    public static class Support
    {
        /// <summary> The icon as an OLE picture; null gives null. </summary>
        public static stdole.IPictureDisp IconToIPicture(Icon icon)
        {
            return icon == null ? null : new IconPicture(icon);
        }
    }

    /// <summary> An OLE picture (stdole.IPictureDisp) holding an icon. </summary>
    public class IconPicture : stdole.IPictureDisp
    {
        private const short PictureTypeIcon = 3;

        public IconPicture(Icon icon)
        {
            Icon = icon;
        }

        public Icon Icon { get; private set; }

        public int Handle
        {
            get { return Icon.Handle.ToInt32(); }
        }

        public int hPal
        {
            get { return 0; }
            set { }
        }

        public short Type
        {
            get { return PictureTypeIcon; }
        }

        public int Width
        {
            get { return Icon.Width; }
        }

        public int Height
        {
            get { return Icon.Height; }
        }

        /// <summary> Nothing is drawn: no COM host draws here. </summary>
        public void Render(int hdc, int x, int y, int cx, int cy, int xSrc, int ySrc, int cxSrc, int cySrc, IntPtr prcWBounds)
        {
        }
    }
}
