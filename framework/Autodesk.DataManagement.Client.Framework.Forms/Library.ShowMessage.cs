/*
 * Holds the host program's icon, name, version and help provider as settable static properties. It
 * also shows a standard message box whose buttons and icon follow from a ButtonConfiguration.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    public static partial class Library
    {
        /// <summary> The look and name of the program that hosts the client framework's dialogs. </summary>
        public static class ApplicationConfiguration
        {
            /// <summary>
            /// Plain static properties with no defaults set here, so they stay null until the host
            /// assigns them.
            /// </summary>
            public static Icon ApplicationIcon { get; set; }
            public static string ApplicationName { get; set; }
            public static Version ApplicationVersion { get; set; }
            /// <summary> The program's own help for the framework's dialogs, or null. </summary>
            public static Autodesk.DataManagement.Client.Framework.Forms.Interfaces.ICustomHelpProvider CustomHelpProvider { get; set; }
        }

        public static DialogResult ShowMessage(string message, string caption)
        {
            return ShowMessage(message, caption, ButtonConfiguration.Ok);
        }

        public static DialogResult ShowMessage(string message, string caption, ButtonConfiguration buttons)
        {
            // Configurations with no matching case, Ok and Error among them, give an OK button
            // alone.
            MessageBoxButtons boxButtons = buttons == ButtonConfiguration.OkCancel ? MessageBoxButtons.OKCancel
                : buttons == ButtonConfiguration.YesNo ? MessageBoxButtons.YesNo
                : buttons == ButtonConfiguration.YesNoCancel ? MessageBoxButtons.YesNoCancel
                : buttons == ButtonConfiguration.RetryCancel ? MessageBoxButtons.RetryCancel
                : buttons == ButtonConfiguration.AbortRetryIgnore ? MessageBoxButtons.AbortRetryIgnore
                : MessageBoxButtons.OK;
            // Error gives the error icon; any other configuration that ends with OK alone gets the
            // information icon, and every multi-button one the question icon, e.g. YesNo gives
            // Question.
            MessageBoxIcon icon = buttons == ButtonConfiguration.Error ? MessageBoxIcon.Error
                : boxButtons == MessageBoxButtons.OK ? MessageBoxIcon.Information : MessageBoxIcon.Question;
            // Raised before MessageBox.Show blocks, so listeners see the box about to open, not
            // its closing.
            OnMessageBoxShown();
            return MessageBox.Show(Form.ActiveForm, message, caption, boxButtons, icon);
        }
    }
}
