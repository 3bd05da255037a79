/*
 * Supplies DevExpress appearance objects for highlighted rows in two background shades, plus a
 * tooltip font. Each appearance is built on first request and cached in a static field. Every
 * later call gets that same instance, so a change made by one caller shows wherever it is used.
 */
using System.Drawing;
using Connectivity.Common;
using DevExpress.Utils;

namespace BulkUpload
{
    /// <summary>
    /// UI resource manager.
    /// </summary>
    public sealed class UILookAndFeel
    {
        private UILookAndFeel() { }

        public static System.Drawing.Font SytemTooltipFont
        {
            get
            {
                // Returns the system status-bar font.
                return System.Drawing.SystemFonts.StatusFont;
            }
        }

        public static AppearanceObject GetHighlightledRowAppearance()
        {
            if (null == s_highlightedRowAppearance)
            {
                // Light blue background, paler than the shade used by
                // GetHighlightledRowAppearance2.
                s_highlightedRowAppearance = CreateHighlightedRowAppearanceObj(Color.FromArgb(205, 220, 255));
            }
            return s_highlightedRowAppearance;
        }

        public static AppearanceObject GetHighlightledRowAppearance2()
        {
            if (null == s_highlightedRowAppearance2)
            {
                s_highlightedRowAppearance2 = CreateHighlightedRowAppearanceObj(Color.FromArgb(128, 192, 254));
            }
            return s_highlightedRowAppearance2;
        }

        private static AppearanceObject CreateHighlightedRowAppearanceObj(Color backgroundColor)
        {
            AppearanceObject result = new AppearanceObject("HighlightedRow");
            result.BackColor = backgroundColor;
            result.ForeColor = SystemColors.WindowText;
            // Each Use flag makes the matching value override the control's defaults. Without
            // these flags, the back color, fore color, font and text options set here would not
            // take effect.
            result.Options.UseFont = true;
            result.Options.UseBackColor = true;
            result.Options.UseForeColor = true;
            result.Font = Connectivity.Common.SystemFonts.IconTitleFont;
            result.Options.UseTextOptions = true;
            // Long text is cut off with an ellipsis and centered vertically, while horizontal
            // alignment comes from DevExpress's default no-wrap options.
            result.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            result.TextOptions.HAlignment = DevExpress.Utils.TextOptions.DefaultOptionsNoWrap.HAlignment;
            result.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            result.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Default;
            return result;
        }

        #region private variables
        private static AppearanceObject s_highlightedRowAppearance = null;
        private static AppearanceObject s_highlightedRowAppearance2 = null;
        #endregion
    }
}
