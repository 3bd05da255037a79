/*
 * Asks the signed-in user to re-enter their password and checks it without replacing the current
 * connection. The constructor shows a read-only user name taken from Windows or the connection,
 * and disables the password box for Autodesk-account connections. On OK, AuthenticateUser checks
 * the credentials in one of two ways. For Windows-authenticated connections it binds to the user's
 * domain over LDAP. Otherwise it opens a separate Vault login whose user id must match the current
 * connection's, then logs that login out. Success closes with OK; failure shows an error and marks
 * both text boxes.
 */
#pragma warning disable 1591
namespace Connectivity.Explorer.ChangeOrderFW
{
    using System;
    using System.Windows.Forms;
    using Autodesk.DataManagement.Client.Framework;
    using Autodesk.DataManagement.Client.Framework.Forms;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
    using Autodesk.DataManagement.Client.Framework.Vault.Results;
    using Connectivity.Application.VaultBase;
    using Connectivity.Common;
    using Connectivity.Explorer.Framework;

    public class AuthenticationDialog : ExplorerDialog
    {
        private System.ComponentModel.IContainer components = null;
        private ExtendedErrorProvider m_errorProvider;
        private Label m_pswLabel;
        private Label m_userNameLabel;
        private TextBox m_userNameTextBox;
        private TextBox m_passwordTextBox;
        private Button m_cancelButton;
        private Button m_okButton;

        public AuthenticationDialog()
        {
            InitializeComponent();
            this.Text = Resource.IDS_AUTHENTICATION_TITLE;

            // Windows-authenticated connections show the OS account name; others show the
            // connection's stored user name.
            if (ConnectionManager.Instance.Connection.IsWindowsAuthenticatedConnection)
            {
                m_userNameTextBox.Text = Environment.UserName;
            }
            else
            {
                m_userNameTextBox.Text = ConnectionManager.Instance.Connection.UserName;
            }
            if (ConnectionManager.Instance.Connection.IsAutodeskAuthenticatedConnection)
            {
                // This is placeholder text only; the Autodesk-account path in AuthenticateUser
                // never reads the password box.
                m_passwordTextBox.Text = "****";
                m_passwordTextBox.Enabled = false;
            }

            // Only the current user can be verified, so the name is never editable.
            m_userNameTextBox.Enabled = false;
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            // Clears markers from a previous failed attempt before retrying.
            SetErrorMessageWithTextBox(null);
            bool authUser = AuthenticateUser();
            if (authUser)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else // otherwise, show the error.
            {
                string errorTitle = Resource.IDS_AUTHENTICATION_TITLE;
                string errorMessage = Resource.IDS_AUTHENTICATION_ERRORMESSAGE;
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(errorMessage, errorTitle);
                m_userNameTextBox.Focus();
                SetErrorMessageWithTextBox(errorMessage);
            }
        }

        /// <summary>
        /// Returns true only when a check succeeds; a failed LDAP bind or any exception in the
        /// Vault path leaves it false.
        /// </summary>
        private bool AuthenticateUser()
        {
            bool success = false;

            if (ConnectionManager.Instance.Connection.IsWindowsAuthenticatedConnection)
            {
                try
                {
                    // Reading NativeObject forces the bind, and bad credentials throw
                    // DirectoryServicesCOMException, which leaves success false. A null password
                    // is sent as an empty string.
                    System.DirectoryServices.DirectoryEntry rootDirEntry = new System.DirectoryServices.DirectoryEntry(@"LDAP://" + Environment.UserDomainName, Environment.UserName, (m_passwordTextBox.Text == null) ? string.Empty : m_passwordTextBox.Text);
                    object dirEntryObj = rootDirEntry.NativeObject;
                    success = true;
                }
                catch (System.DirectoryServices.DirectoryServicesCOMException)
                {
                }
            }
            else
            {
                try
                {
                    // Stays the default instance if the account is still logged in after LogOut,
                    // since no new login is attempted then.
                    LogInResult result = new LogInResult();
                    if (ConnectionManager.Instance.Connection.IsAutodeskAuthenticatedConnection)
                    {
                        // Logs the Autodesk account out; only if that leaves it logged out does it
                        // log in again and open a new connection to the current server and vault.
                        // That connection uses OpenExisting and a callback that always returns
                        // true.
                        var accountResult = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.AutodeskAccount.LogOut(this.Handle);

                        if (!accountResult.IsLoggedIn)
                        {
                            const AuthenticationFlags openExistingFlags = AuthenticationFlags.OpenExisting;

                            accountResult = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.AutodeskAccount.Login(this.Handle);
                            result = Autodesk.DataManagement.Client.Framework.Vault.Library.ConnectionManager.LogIn(ConnectionManager.Instance.Connection.Server, ConnectionManager.Instance.Connection.Vault, accountResult, openExistingFlags, (state, state_enum) => { return true; });
                        }
                    }
                    else
                    {
                        // The user name is trimmed; the password is passed as typed, or as an
                        // empty string when null.
                        result = Autodesk.DataManagement.Client.Framework.Vault.Library.ConnectionManager.LogIn(ConnectionManager.Instance.Connection.Server, ConnectionManager.Instance.Connection.Vault, m_userNameTextBox.Text.Trim(), (m_passwordTextBox.Text == null) ? string.Empty : m_passwordTextBox.Text, AuthenticationFlags.Standard, null);
                    }

                    if (result.Success)
                    {
                        // Valid credentials for a different user still count as failure.
                        if (result.Connection.UserID == ConnectionManager.Instance.Connection.UserID)
                        {
                            success = true;
                        }

                        // The check connection is logged out whether or not the ids matched, so
                        // only the original connection remains.
                        bool logOutSuccess = Autodesk.DataManagement.Client.Framework.Vault.Library.ConnectionManager.LogOut(result.Connection);
                    }
                }
                catch
                {
                }
            }

            return success;
        }

        /// <summary>
        /// Puts the same message on both boxes; passing null clears both.
        /// </summary>
        private void SetErrorMessageWithTextBox(string errorMessage)
        {
            m_errorProvider.SetError(m_userNameTextBox, errorMessage);
            m_errorProvider.SetError(m_passwordTextBox, errorMessage);
        }

        /// <summary>
        /// Left empty so the Help action does nothing in this dialog.
        /// </summary>
        public override void ShowHelp()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthenticationDialog));
            this.m_errorProvider = new Connectivity.Common.ExtendedErrorProvider();
            this.m_userNameLabel = new System.Windows.Forms.Label();
            this.m_pswLabel = new System.Windows.Forms.Label();
            this.m_userNameTextBox = new System.Windows.Forms.TextBox();
            this.m_passwordTextBox = new System.Windows.Forms.TextBox();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            // 
            // m_userNameLabel
            // 
            resources.ApplyResources(this.m_userNameLabel, "m_userNameLabel");
            this.m_userNameLabel.Name = "m_userNameLabel";
            // 
            // m_pswLabel
            // 
            resources.ApplyResources(this.m_pswLabel, "m_pswLabel");
            this.m_pswLabel.Name = "m_pswLabel";
            // 
            // m_userNameTextBox
            // 
            resources.ApplyResources(this.m_userNameTextBox, "m_userNameTextBox");
            this.m_userNameTextBox.Name = "m_userNameTextBox";
            // 
            // m_passwordTextBox
            // 
            resources.ApplyResources(this.m_passwordTextBox, "m_passwordTextBox");
            this.m_passwordTextBox.Name = "m_passwordTextBox";
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // AuthenticationDialog
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_passwordTextBox);
            this.Controls.Add(this.m_userNameTextBox);
            this.Controls.Add(this.m_pswLabel);
            this.Controls.Add(this.m_userNameLabel);
            this.HelpKeyword = "";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AuthenticationDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
