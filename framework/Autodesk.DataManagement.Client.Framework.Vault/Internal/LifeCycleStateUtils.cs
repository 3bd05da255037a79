/*
 * Builds and caches a small disc image per lifecycle-state colour, so every request for the same
 * ARGB value gets back the same Image instance.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Autodesk.DataManagement.Client.Framework.Vault.Internal
{
    /// <summary> The glyph that stands for a lifecycle state: a 16-pixel disc in the state's colour, one cached image per colour. </summary>
    public static class LifeCycleStateUtils
    {
        /// <summary>
        /// Entries are never removed, so the cache grows with each distinct colour; the bitmaps are
        /// shared and must not be disposed by callers.
        /// </summary>
        private static readonly Dictionary<int, Image> s_glyphs = new Dictionary<int, Image>();

        public static Image GetStateGlyph(int argb)
        {
            // The lock keeps the lookup and the Add as one step, so two threads cannot both miss
            // the cache and then fail on a duplicate Add.
            lock (s_glyphs)
            {
                Image glyph;
                if (!s_glyphs.TryGetValue(argb, out glyph))
                {
                    Bitmap bitmap = new Bitmap(16, 16);
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(argb)))
                    using (Pen pen = new Pen(Color.FromArgb(128, Color.Black)))
                    {
                        graphics.SmoothingMode = SmoothingMode.AntiAlias;
                        // The ellipse at (2,2) with size 11 spans pixels 2 to 13, which leaves a
                        // margin inside the 16-pixel bitmap for the anti-aliased outline.
                        graphics.FillEllipse(brush, 2, 2, 11, 11);
                        graphics.DrawEllipse(pen, 2, 2, 11, 11);
                    }
                    glyph = bitmap;
                    s_glyphs.Add(argb, glyph);
                }
                return glyph;
            }
        }
    }
}
