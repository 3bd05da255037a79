using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using System.IO;

using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common;
using Connectivity.Common.Utils;

namespace Connectivity.Explorer.SharePoint.Admin
{
    /// <summary>
    /// Description of SPSignInForm.
    /// </summary>
    public class SharePointSignInDialog : Connectivity.Common.CommonDialog
    {
        #region Declaration
        private System.ComponentModel.IContainer components;

        private Label label_UserName;
        private TextBox m_userTextBox;
        private Label label_Password;
        private TextBox m_pwdTextBox;
        private CheckBox m_useCredentialsCheckBox;
        private Button m_helpButton;
        private Button m_cancelButton;
        private Button m_okButton;

        private ErrorProvider m_errorProvider;

        /// <summary>
        /// Assigned only after validation succeeds, so it stays null if the dialog is cancelled or
        /// closed after a failure.
        /// </summary>
        private ICredentials m_currentCredetials;

        /// <summary>
        /// The URL passed to validation; the parameterless constructor leaves it empty.
        /// </summary>
        private string m_sharePointFolder = string.Empty;

        private const char DOMAIN_SPLITER = '\\';
        /// <summary>
        /// These codes are matched as substrings of WebException.Message, not read from the HTTP
        /// response.
        /// </summary>
        private const string LOGIN_ERRORCODE = "401";
        private const string PATH_ERRORCODE = "404";
        private const string METHOD_ERRORCODE = "405";
        private const string TIMEOUT_ERRORCODE = "408";
        private const string NETWORK_ERRORCDODE = "4";
        private const string SERVER_ERRORCDODE = "5";
        private const int DEFAULT_ERRORPROVIDER_BLINKRATE = 50;
        #endregion

        /// <summary>
        /// Constructor of SPSignInForm.
        /// </summary>
        public SharePointSignInDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor with participant to check the account.
        /// </summary>
        /// <param name="sharePointFolder"></param>
        public SharePointSignInDialog(string sharePointFolder)
        {
            m_sharePointFolder = sharePointFolder;

            InitializeComponent();

            //Default selected "Windows Authentication"
            m_useCredentialsCheckBox.Checked = true;
            // The designer already sets Checked to true before it attaches the handler, so setting
            // it again raises no CheckedChanged event; the explicit call fills the boxes.
            WAChecked();
        }

        #region Public Properties
        /// <summary>
        /// Get the current credential of Login.
        /// </summary>
        public ICredentials UsedCredentials
        {
            get { return m_currentCredetials; }
        }
        #endregion

        #region Event
        private void m_okButton_Click(object sender, System.EventArgs e)
        {
            if (CheckError())
            {
                // The designer gives the OK button DialogResult.OK, so None is needed here to keep
                // the form open.
                this.DialogResult = DialogResult.None;
                return;
            }

            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
                Cursor.Show();
                ICredentials cred = GetCredentials();
                try
                {
                    // Throws on failure, so the credentials are stored only if this call returns.
                    Connectivity.Explorer.SharePoint.Util.SharePointHelper.ValidateCredentialsAndWebFolder(m_sharePointFolder, cred);
                    m_currentCredetials = cred;

                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    return;
                }
                catch (DirectoryNotFoundException ex)
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(
                        string.Format(Resource.IDS_SPSIGNINDIALOG_PATH_ERRTIP, ex.Message),
                        Resource.IDS_SPLOGINDIALOG_LOGIN_FAIL_TITLE);

                    // A missing folder cannot be fixed by other credentials, so the dialog closes
                    // with Cancel.
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    return;
                }
                catch (WebException ex)
                {
                    string title = Resource.IDS_SPLOGINDIALOG_LOGIN_FAIL_TITLE;
                    string error = string.Empty;
                    // A message containing "404" gets the server-failure title; one containing
                    // only "405" keeps the login-failure title. Both show the folder URL and close
                    // with Cancel.
                    if (ex.Message.Contains(PATH_ERRORCODE) || ex.Message.Contains(METHOD_ERRORCODE))
                    {
                        if (ex.Message.Contains(PATH_ERRORCODE))
                        {
                            title = Resource.IDS_SPLOGINDIALOG_SERVER_FAIL_TITLE;
                        }

                        error = string.Format(Resource.IDS_SPSIGNINDIALOG_PATH_ERRTIP, m_sharePointFolder);
                        Library.ShowError(error, title);

                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                        return;
                    }
                    else if (ex.Status == WebExceptionStatus.NameResolutionFailure)
                    {
                        Library.ShowError(ex.Message, title);
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                        return;
                    }
                    else if (ex.Message.Contains(LOGIN_ERRORCODE))
                    {
                        error = Resource.IDS_SPSIGNINDIALOG_LOGIN_FAIL_ERRTIP;
                        Library.ShowError(error, title);
                        m_userTextBox.Focus();
                        SetErrorMessageWithTextBox(error);
                    }
                    else
                    {
                        error = ex.Message;
                        Library.ShowError(error, title);
                    }
                }
            }

            // Reached after a 401 or an unrecognised WebException, so the user can retry.
            // Exceptions of any other type are not caught here.
            this.DialogResult = DialogResult.None;
        }

        private void m_cancelButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void m_helpButton_Click(object sender, System.EventArgs e)
        {
            this.ShowHelp();
        }

        private void m_useCredentialsCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_useCredentialsCheckBox.Checked)
            {
                WAChecked();
            }
            else
            {
                WAUnchecked();
            }
        }

        /// <summary>
        /// Both boxes are cleared because the 401 path marks both of them.
        /// </summary>
        private void m_userTextBox_TextChanged(object sender, System.EventArgs e)
        {
            m_errorProvider.SetError(m_userTextBox, null);
            m_userTextBox.ForeColor = Color.Black;

            m_errorProvider.SetError(m_pwdTextBox, null);
            m_pwdTextBox.ForeColor = Color.Black;
        }

        private void m_pwdTextBox_TextChanged(object sender, System.EventArgs e)
        {
            m_errorProvider.SetError(m_userTextBox, null);
            m_userTextBox.ForeColor = Color.Black;

            m_errorProvider.SetError(m_pwdTextBox, null);
            m_pwdTextBox.ForeColor = Color.Black;
        }
        #endregion

        #region private function
        /// <summary>
        /// The mask text is never sent, because GetCredentials uses DefaultNetworkCredentials while
        /// the box is checked. Setting Text also fires the TextChanged handlers, which clear old
        /// errors.
        /// </summary>
        private void WAChecked()
        {
            m_userTextBox.Text = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            m_pwdTextBox.Text = "********";

            m_userTextBox.ReadOnly = true;
            m_pwdTextBox.ReadOnly = true;
        }

        /// <summary>
        /// Keeps the Windows user name as a starting value but clears the mask, so the placeholder
        /// is not taken as a password.
        /// </summary>
        private void WAUnchecked()
        {
            m_userTextBox.ReadOnly = false;
            m_pwdTextBox.ReadOnly = false;

            m_pwdTextBox.Text = string.Empty;
        }

        /// <summary>
        /// Get Credentials.
        /// </summary>
        /// <returns></returns>
        private ICredentials GetCredentials()
        {
            ICredentials crentials = null;
            if (m_useCredentialsCheckBox.Checked)
            {
                crentials = CredentialCache.DefaultNetworkCredentials;
            }
            else
            {
                string username = m_userTextBox.Text.Trim();
                string password = m_pwdTextBox.Text;
                int index = username.IndexOf(DOMAIN_SPLITER);
                if (index < 0)
                {
                    crentials = new NetworkCredential(username, password);
                }
                else
                {
                    crentials = new NetworkCredential(username.Substring(index + 1), password,
                        username.Substring(0, index));
                }
            }

            return crentials;
        }

        private void SetErrorMessageWithTextBox(string errorMessage)
        {
            m_errorProvider.SetError(m_userTextBox, errorMessage);
            m_errorProvider.SetError(m_pwdTextBox, errorMessage);
        }

        /// <summary>
        /// Only the user name is required, so an empty password is passed on to validation; when
        /// the box is checked, the name is already filled from the Windows identity.
        /// </summary>
        private bool CheckError()
        {
            string name = m_userTextBox.Text.Trim();
            string errTip = string.Empty;
            if (Connectivity.Common.StringUtils.IsNullOrEmpty(name))
            {
                errTip = Resource.IDS_SIGNIN_NAME_EMPTY_ERRTIP;
                SetErrorProperties(m_userTextBox, errTip);
                m_userTextBox.ForeColor = Color.Red;
                m_userTextBox.Focus();
                return true;
            }

            return false;
        }

        /// <summary>
        /// The icon sits middle-right and blinks only when the message changes.
        /// </summary>
        private void SetErrorProperties(TextBox textEdit, string errTip)
        {
            m_errorProvider.SetError(textEdit, errTip);
            m_errorProvider.SetIconAlignment(textEdit, ErrorIconAlignment.MiddleRight);
            m_errorProvider.SetIconPadding(textEdit, 1);
            m_errorProvider.BlinkRate = DEFAULT_ERRORPROVIDER_BLINKRATE;
            m_errorProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
        }
        #endregion

        #region Windows Form Designer Code
        /// <summary>
        /// Dispose the resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components owns m_errorProvider, so disposing it also releases the error provider.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Form Designer
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SharePointSignInDialog));
            this.label_UserName = new System.Windows.Forms.Label();
            this.m_userTextBox = new System.Windows.Forms.TextBox();
            this.label_Password = new System.Windows.Forms.Label();
            this.m_pwdTextBox = new System.Windows.Forms.TextBox();
            this.m_useCredentialsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label_UserName
            // 
            resources.ApplyResources(this.label_UserName, "label_UserName");
            this.label_UserName.Name = "label_UserName";
            // 
            // m_userTextBox
            // 
            resources.ApplyResources(this.m_userTextBox, "m_userTextBox");
            this.m_userTextBox.Name = "m_userTextBox";
            this.m_userTextBox.TextChanged += new System.EventHandler(this.m_userTextBox_TextChanged);
            // 
            // label_Password
            // 
            resources.ApplyResources(this.label_Password, "label_Password");
            this.label_Password.Name = "label_Password";
            // 
            // m_pwdTextBox
            // 
            resources.ApplyResources(this.m_pwdTextBox, "m_pwdTextBox");
            this.m_pwdTextBox.Name = "m_pwdTextBox";
            this.m_pwdTextBox.TextChanged += new System.EventHandler(this.m_pwdTextBox_TextChanged);
            // 
            // m_useCredentialsCheckBox
            // 
            resources.ApplyResources(this.m_useCredentialsCheckBox, "m_useCredentialsCheckBox");
            this.m_useCredentialsCheckBox.Checked = true;
            this.m_useCredentialsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_useCredentialsCheckBox.Name = "m_useCredentialsCheckBox";
            this.m_useCredentialsCheckBox.UseVisualStyleBackColor = true;
            this.m_useCredentialsCheckBox.CheckedChanged += new System.EventHandler(this.m_useCredentialsCheckBox_CheckedChanged);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
            // 
            // SharePointSignInDialog
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_useCredentialsCheckBox);
            this.Controls.Add(this.m_pwdTextBox);
            this.Controls.Add(this.label_Password);
            this.Controls.Add(this.m_userTextBox);
            this.Controls.Add(this.label_UserName);
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_SPLOGIN.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "SharePointSignInDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
