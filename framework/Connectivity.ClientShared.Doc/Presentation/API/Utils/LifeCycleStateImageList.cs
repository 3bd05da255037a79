using System.Collections.Generic;
using System.Drawing;

namespace Connectivity.ClientShared.Doc.Presentation.API.Utils
{
    /// <summary>
    /// The lifecycle-state glyphs of the grids' state icon columns: one small round image per state
    /// colour, looked up by the colour's integer value as a string and made on first use.
    /// </summary>
    public class LifeCycleStateImageList : Connectivity.Explorer.Framework.ExplorerImageList
    {
        private static LifeCycleStateImageList s_instance;
        private readonly Dictionary<string, Image> m_glyphs = new Dictionary<string, Image>();

        public static LifeCycleStateImageList Instance()
        {
            return s_instance ?? (s_instance = new LifeCycleStateImageList());
        }

        /// <summary> The glyph of a colour key ("ARGB as an integer"). </summary>
        public override Image GetImage(string key)
        {
            int argb;
            if (key == null || !int.TryParse(key, out argb))
                return DefaultImage;
            Image glyph;
            if (!m_glyphs.TryGetValue(key, out glyph))
            {
                Bitmap bitmap = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bitmap))
                using (Brush brush = new SolidBrush(Color.FromArgb(argb)))
                {
                    g.FillEllipse(brush, 2, 2, 12, 12);
                    g.DrawEllipse(Pens.Gray, 2, 2, 11, 11);
                }
                m_glyphs[key] = glyph = bitmap;
            }
            return glyph;
        }
    }
}
