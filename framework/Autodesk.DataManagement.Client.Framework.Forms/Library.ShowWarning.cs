using System;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    public static partial class Library
    {
        /// <summary> Raised as a message box of the library is about to show (for performance logging). </summary>
        public static event EventHandler MessageBox_Shown;

        /// <summary> A warning with the given buttons. </summary>
        public static DialogResult ShowWarning(string message, string caption, ButtonConfiguration buttons)
        {
            MessageBoxButtons boxButtons = buttons == ButtonConfiguration.OkCancel ? MessageBoxButtons.OKCancel
                : buttons == ButtonConfiguration.YesNo ? MessageBoxButtons.YesNo
                : buttons == ButtonConfiguration.YesNoCancel ? MessageBoxButtons.YesNoCancel
                : MessageBoxButtons.OK;
            OnMessageBoxShown();
            return MessageBox.Show(Form.ActiveForm, message, caption, boxButtons, MessageBoxIcon.Warning);
        }

        private static void OnMessageBoxShown()
        {
            EventHandler handler = MessageBox_Shown;
            if (handler != null)
                handler(null, EventArgs.Empty);
        }
    }
}
