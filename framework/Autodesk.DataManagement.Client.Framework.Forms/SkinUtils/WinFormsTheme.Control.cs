using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    public partial class WinFormsTheme
    {
        /// <summary> Gives a control (a panel or group added at run time) the theme's colours, as ApplyThemeToForm does a form. </summary>
        public void ApplyTheme(Control control)
        {
            if (CurrentTheme == Theme.Dark)
            {
                control.BackColor = Color.FromArgb(60, 60, 60);
                control.ForeColor = Color.WhiteSmoke;
            }
        }
    }
}
