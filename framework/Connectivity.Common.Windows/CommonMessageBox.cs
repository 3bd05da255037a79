using System;
using System.Windows.Forms;

namespace Connectivity.Common.Windows
{
    /// <summary>Shows errors to the user.</summary>
    public static class CommonMessageBox
    {
        /// <summary>Shows the exception's message in an error box.</summary>
        public static void Show(Exception e)
        {
            MessageBox.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
