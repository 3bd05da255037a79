// The program's own font helper (absent): fonts derived from another font with another style or size.
using System.Drawing;

namespace Connectivity.Common
{
    public static class FontUtils
    {
        public static Font CreateDerivativeFont(Font prototype, FontStyle style)
        {
            return new Font(prototype, style);
        }

        public static Font CreateDerivativeFont(Font prototype, float sizeInPoints, FontStyle style)
        {
            return new Font(prototype.FontFamily, sizeInPoints, style, GraphicsUnit.Point, prototype.GdiCharSet, prototype.GdiVerticalFont);
        }
    }
}
