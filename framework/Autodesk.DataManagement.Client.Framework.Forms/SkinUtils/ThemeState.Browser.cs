using System.Drawing;

namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    public static partial class ThemeState
    {
        /// <summary> Background of the browser panes (grids, lists and their editors). </summary>
        public static Color BrowserBackgroundColor
        {
            get { return IsDark ? Color.FromArgb(37, 37, 37) : SystemColors.Window; }
        }

        /// <summary> Background of grid rows that cannot be chosen or changed. </summary>
        public static Color ReadOnlyGridBackgroundColor
        {
            get { return IsDark ? Color.FromArgb(55, 55, 55) : SystemColors.Control; }
        }

        /// <summary> Text of inactive (not applicable) entries. </summary>
        public static Color InactiveTextColor
        {
            get { return IsDark ? Color.FromArgb(120, 120, 120) : SystemColors.GrayText; }
        }

        /// <summary> Background of the selected entry of a focused list. </summary>
        public static Color FocusedStateSelectionColor
        {
            get { return IsDark ? Color.FromArgb(38, 79, 120) : SystemColors.Highlight; }
        }

        /// <summary> Text of the selected entry of a focused list. </summary>
        public static Color FocusedStateSelectionTextColor
        {
            get { return IsDark ? Color.White : SystemColors.HighlightText; }
        }
    }
}
