using System.Drawing;

namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    public static partial class ThemeState
    {
        /// <summary> Background of a highlighted (selected) entry. </summary>
        public static Color HighlightColor
        {
            get { return IsDark ? Color.FromArgb(38, 79, 120) : SystemColors.Highlight; }
        }
    }
}
