using System.Drawing;

namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    public static partial class ThemeState
    {
        private static bool IsDark
        {
            get { return WinFormsTheme.Instance.CurrentTheme == Theme.Dark; }
        }

        /// <summary> Background of windows and lists. </summary>
        public static Color WindowColor
        {
            get { return IsDark ? Color.FromArgb(45, 45, 45) : SystemColors.Window; }
        }

        /// <summary> Text on window backgrounds. </summary>
        public static Color WindowTextColor
        {
            get { return IsDark ? Color.FromArgb(235, 235, 235) : SystemColors.WindowText; }
        }

        /// <summary> Text of disabled content. </summary>
        public static Color GrayTextColor
        {
            get { return IsDark ? Color.FromArgb(140, 140, 140) : SystemColors.GrayText; }
        }

        /// <summary> Text shown in the browser panes (grids and lists), e.g. their empty-area messages. </summary>
        public static Color BrowserTextColor
        {
            get { return IsDark ? Color.FromArgb(200, 200, 200) : Color.FromArgb(90, 90, 90); }
        }

        /// <summary> Text that stands out: blue, lighter on the dark theme. </summary>
        public static Color vBlueText
        {
            get { return IsDark ? Color.FromArgb(110, 170, 255) : Color.Blue; }
        }
    }
}
