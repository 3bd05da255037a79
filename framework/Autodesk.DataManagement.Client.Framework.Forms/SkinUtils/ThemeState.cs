using System.Drawing;

namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    /// <summary> The colours of the current theme that the client windows draw with. </summary>
    public static partial class ThemeState
    {
        /// <summary> Text that warns: red, lighter on the dark theme. </summary>
        public static Color vRedText
        {
            get { return WinFormsTheme.Instance.CurrentTheme == Theme.Dark ? Color.FromArgb(255, 110, 110) : Color.Red; }
        }
    }
}
