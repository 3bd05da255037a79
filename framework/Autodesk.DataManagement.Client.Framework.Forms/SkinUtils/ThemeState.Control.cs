using System.Drawing;

namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    public static partial class ThemeState
    {
        /// <summary> Background of panels and other controls that hold the editors. </summary>
        public static Color ControlBackgroundColor
        {
            get { return IsDark ? Color.FromArgb(59, 68, 83) : SystemColors.Control; }
        }
    }
}
