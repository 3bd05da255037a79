using DevExpress.XtraBars;

namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    public partial class WinFormsTheme
    {
        /// <summary>
        /// Gives the bars of a bar-and-docking controller the theme's look. The DevExpress
        /// stand-in's controller draws its bars as plain Windows Forms strips and has no look of
        /// its own to set, so there is nothing to apply beyond keeping the call.
        /// </summary>
        public void ApplyThemeToLookAndFeel(BarAndDockingController controller)
        {
        }
    }
}
