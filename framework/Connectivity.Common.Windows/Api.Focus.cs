using System.Windows.Forms;

namespace Connectivity.Common.Windows
{
    public static partial class Api
    {
        /// <summary> Gives the control the keyboard focus; returns whether it took it. </summary>
        public static bool SetFocus(Control control)
        {
            return control != null && control.Focus();
        }
    }
}
