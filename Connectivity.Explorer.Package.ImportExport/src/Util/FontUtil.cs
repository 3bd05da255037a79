/*
 * Rescales a visible control when the system icon-title font differs from the font it was laid out
 * with, and keeps that font in a static field shared by every instance. UpdateControlStyles reads
 * the system font and passes it with the old font to SetFont. SetFont derives horizontal and
 * vertical ratios from the two fonts' auto-scale sizes and hands them to ScaleByStyle. The
 * resulting font is then exposed through the static Font property.
 */
using System.Drawing;
using System.Windows.Forms;

using Connectivity.Common;

namespace Connectivity.Explorer.Package.ImportExport.Util
{
    public class FontUtil
    {
        /// <summary>
        /// Shared across all instances and null until UpdateControlStyles runs on a visible control
        /// while a non-null system font is available.
        /// </summary>
        private static Font m_currentFont = null;
        public static Font Font => m_currentFont;

        public enum ScaleStyle
        {
            /// <summary>
            /// ALL and CORE both scale the control itself, which in Windows Forms also scales its
            /// children; CHILDREN scales each direct child instead.
            /// </summary>
            ALL = 1,
            CORE,
            CHILDREN
        };

        public FontUtil()
        {
        }

        public Font UpdateControlStyles(Font curFont, Control curControl)
        {
            // Font should only be updated if the control is visible.
            // If the control is not visible, return the existing font
            if (!curControl.Visible)
            {
                return curControl.Font;
            }

            float dx;
            float dy;
            Font newfont = Connectivity.Common.SystemFonts.IconTitleFont;
            SetFont(newfont, curFont, curControl, ScaleStyle.ALL, out dx, out dy);

            // The result of SetFont is not used, so the cached font is replaced whenever a system
            // font was found, even when nothing was scaled.
            if (null != newfont)
                m_currentFont = newfont;

            return m_currentFont;
        }

        private static SizeF GetAutoScaleSize(Font f)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            return Form.GetAutoScaleSize(f);
#pragma warning restore CS0618 // Type or member is obsolete
        }

        private static bool SetFont(Font font, Font f, Control control,
          ScaleStyle style, out float dx, out float dy)
        {
            dx = 1;
            dy = 1;
            bool reset = false;

            // When either font is missing or both are equal, nothing is scaled and both ratios
            // stay 1.
            if ((null != f) && (null != font) && (!f.Equals(font)))
            {
                SizeF size = GetAutoScaleSize(f);

                dx = size.ToSize().Width;
                dy = size.ToSize().Height;

                f = font;	// save the new old font

                size = GetAutoScaleSize(font);

                // Both sizes are truncated to whole pixels before dividing, so an old size of 6x13
                // and a new one of 7x15 give dx = 7/6 ≈ 1.17 and dy = 15/13 ≈ 1.15.
                dx = size.ToSize().Width / dx;
                dy = size.ToSize().Height / dy;

                ScaleByStyle(control, style, dx, dy);
                reset = true;
            }

            return reset;
        }

        private static void Scale(Control control, float dx, float dy)
        {
            control.Scale(dx, dy);
        }

        private static void ScaleByStyle(Control control,
          ScaleStyle style, float dx, float dy)
        {
            switch (style)
            {
                case ScaleStyle.CORE:
                    Scale(control, dx, dy);
                    break;
                case ScaleStyle.CHILDREN:
                    foreach (Control ctrl in control.Controls)
                    {
                        Scale(ctrl, dx, dy);
                    }
                    break;
                default:
                    Scale(control, dx, dy);
                    break;
            }
        }
    }
}
