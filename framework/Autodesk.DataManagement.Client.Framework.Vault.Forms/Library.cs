using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms
{
    public static partial class Library
    {
        /// <summary> Shows the sign-in dialog; the signed-in connection, or null when the user cancels. </summary>
        public static Connection Login(LoginSettings settings)
        {
            using (LoginDialog dialog = new LoginDialog(settings ?? new LoginSettings()))
            {
                dialog.ShowDialog(System.Windows.Forms.Form.ActiveForm);
                return dialog.Connection;
            }
        }
    }
}
