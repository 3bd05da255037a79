/*
 * Collects the four sign-in fields, prefilled from the settings, and signs in only when OK is
 * pressed. SignIn calls the ConnectionManager; on failure it shows the errors and keeps the dialog
 * open, and on success it stores the connection and closes the dialog with OK. Cancel closes
 * without a connection, so Connection stays null.
 */
using System.Drawing;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using DevExpress.XtraEditors;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms
{
    /// <summary>
    /// The sign-in dialog: user name, password, server and vault. OK signs in through the
    /// ConnectionManager; a refused sign-in shows the server's message and leaves the dialog open.
    /// </summary>
    public class LoginDialog : XtraForm
    {
        private readonly TextEdit m_userName;
        private readonly TextEdit m_password;
        private readonly TextEdit m_server;
        private readonly TextEdit m_vault;

        public LoginDialog(LoginSettings settings)
        {
            Name = "LoginDialog";
            Text = settings.DialogCaption ?? "Sign In";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 190);

            // Rows sit 30 pixels apart, and each label is placed 3 pixels below the top of its
            // edit box.
            m_userName = AddField("UserName", "User Name", settings.UserName, 15);
            m_password = AddField("Password", "Password", null, 45);
            m_password.Properties.PasswordChar = '*';
            // Server and vault fall back to "localhost" and "Vault" when the settings leave them
            // null; the password always starts empty.
            m_server = AddField("Server", "Server", settings.ServerName ?? "localhost", 75);
            m_vault = AddField("Vault", "Vault", settings.VaultName ?? "Vault", 105);

            // OK has no DialogResult, so pressing it or Enter runs SignIn, and the form stays open
            // until SignIn sets the result.
            SimpleButton ok = new SimpleButton { Name = "OK", Text = "OK", Location = new Point(170, 150) };
            SimpleButton cancel = new SimpleButton { Name = "Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(255, 150) };
            ok.Click += (s, e) => SignIn();
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        /// <summary> The signed-in connection, or null. </summary>
        public Connection Connection { get; private set; }

        private TextEdit AddField(string name, string caption, string value, int top)
        {
            Controls.Add(new LabelControl { Text = caption, Location = new Point(15, top + 3) });
            // The name is the key by which Login2 reads the password back through
            // Controls["Password"] after the dialog closes.
            TextEdit edit = new TextEdit { Name = name, Text = value ?? string.Empty, Location = new Point(110, top), Width = 215 };
            Controls.Add(edit);
            return edit;
        }

        private void SignIn()
        {
            LogInResult result = ConnectionManager.LogIn(m_server.Text, m_vault.Text, m_userName.Text, m_password.Text, AuthenticationFlags.Standard, null);
            if (!result.Success)
            {
                // All the server's error messages are shown, one per line, and the password is
                // cleared for another attempt.
                Client.Framework.Forms.Library.ShowError(string.Join("\n", result.ErrorMessages.Values), Text);
                m_password.Text = string.Empty;
                return;
            }
            Connection = result.Connection;
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }
    }
}
