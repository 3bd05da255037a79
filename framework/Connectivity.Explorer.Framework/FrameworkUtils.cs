using System;
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Drawing and measuring helpers that the explorer's controls share. </summary>
    public static partial class FrameworkUtils
    {
        /// <summary> Width in pixels of the text drawn in the font, plus the indent. </summary>
        public static int MeasureDisplayStringWidth(Graphics graphics, string text, Font font, int indent)
        {
            if (string.IsNullOrEmpty(text))
                return indent;
            return TextRenderer.MeasureText(graphics, text, font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding).Width + indent;
        }

        /// <summary> Draws the image centred in the bounds; with scale, an image larger than the bounds is shrunk to fit. </summary>
        public static void DrawCenteredImage(Graphics graphics, Rectangle bounds, Image image, bool scale)
        {
            if (graphics == null || image == null)
                return;
            int width = image.Width;
            int height = image.Height;
            if (scale && (width > bounds.Width || height > bounds.Height))
            {
                double ratio = Math.Min((double)bounds.Width / width, (double)bounds.Height / height);
                width = (int)(width * ratio);
                height = (int)(height * ratio);
            }
            int x = bounds.Left + (bounds.Width - width) / 2;
            int y = bounds.Top + (bounds.Height - height) / 2;
            graphics.DrawImage(image, new Rectangle(x, y, width, height));
        }
    }
}
