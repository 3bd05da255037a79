using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Results;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms
{
    public static partial class Library
    {
        /// <summary> Shows the sign-in dialog; the result holds the connection and the password it used (a failed result when cancelled). </summary>
        public static LogInResult Login2(LoginSettings settings)
        {
            using (LoginDialog dialog = new LoginDialog(settings ?? new LoginSettings()))
            {
                dialog.ShowDialog(Form.ActiveForm);
                if (dialog.Connection == null)
                    return new LogInResult();
                return new LogInResult(dialog.Connection, dialog.Controls["Password"].Text);
            }
        }

        /// <summary>
        /// Asks whether to sign the connection out (LogOutMessage); when so, signs it out and shows
        /// the sign-in dialog for a new sign-in. Answering no keeps the connection (a successful
        /// result with it).
        /// </summary>
        public static LogInResult Logout2(Connection connection, LogoutSettings logoutSettings, LoginSettings loginSettings)
        {
            if (!string.IsNullOrEmpty(logoutSettings.LogOutMessage)
                && Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(logoutSettings.LogOutMessage, loginSettings.Caption, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo) != DialogResult.Yes)
                return new LogInResult(connection, null);
            Autodesk.DataManagement.Client.Framework.Vault.Library.ConnectionManager.LogOut(connection);
            return Login2(loginSettings);
        }
    }
}
