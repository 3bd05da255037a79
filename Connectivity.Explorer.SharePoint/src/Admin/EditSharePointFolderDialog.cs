/*
 * Lets the user enter a name and an HTTP or HTTPS URL for the SharePointFolder passed to the
 * constructor, and writes them into that same object only once everything has been accepted. Usage
 * decides the behaviour: in Edit mode the name is prefilled and locked, and in New mode it must
 * not match any folder in the supplied list. On OK, CheckError validates both fields, the URL is
 * trimmed of a trailing Forms page and normalised, and SharePointSignInDialog must then accept
 * credentials for that URL. A clone taken at construction lets Cancel in Edit mode put the URL
 * back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Connectivity.Services.SharePoint;

namespace Connectivity.Explorer.SharePoint.Admin
{
    /// <summary>
    /// Dialog for creating or editing a SharePoint folder.
    /// </summary>
    public class EditSharePointFolderDialog : Connectivity.Common.CommonDialog
    {
        #region Declarations

        /// <summary>
        /// New enables the duplicate-name check and an editable name; Edit prefills the fields,
        /// disables the name box and restores the URL on cancel.
        /// </summary>
        public enum FormUsage
        {
            New,
            Edit
        }

        private System.ComponentModel.IContainer components;

        private ErrorProvider m_errorProvider;

        private TextBox m_pathTextEdit;
        private Label m_pathLabel;
        private TextBox m_nameTextEdit;
        private Label m_nameLabel;
        private Button m_helpButton;
        private Button m_cancelButton;
        private Button m_okButton;

        /// <summary>
        /// The caller's own object, changed in place when OK succeeds.
        /// </summary>
        private SharePointFolder m_currentSPFolder;
        /// <summary>
        /// A clone taken in the constructor, before any edit, so Cancel can restore the URL.
        /// </summary>
        private SharePointFolder m_backupSPFolder;
        /// <summary>
        /// Searched only in New mode, by IsDuplicateName.
        /// </summary>
        private List<SharePointFolder> m_allSPFolders;
        private FormUsage m_usage = FormUsage.New;

        /// <summary>
        /// These three constants are used only by DealWithFolderPath to recognise a Forms view
        /// page.
        /// </summary>
        private const string SP_FORMS = "/Forms/";
        private const string PATH_SEPARATOR = "/";
        private const string PAGE_EXTENSION = ".aspx";

        /// <summary>
        /// In milliseconds, as ErrorProvider.BlinkRate expects.
        /// </summary>
        private const int DEFAULT_ERRORPROVIDER_BLINKRATE = 50;
        #endregion

        public EditSharePointFolderDialog()
        {
            InitializeComponent();
        }

        public EditSharePointFolderDialog(SharePointFolder currSPfolder, List<SharePointFolder> allSPFolders, FormUsage usage)
        {
            InitializeComponent();

            m_currentSPFolder = currSPfolder;
            // Clone is called on the argument directly, so currSPfolder must not be null.
            m_backupSPFolder = (SharePointFolder)m_currentSPFolder.Clone();
            m_allSPFolders = allSPFolders;

            this.Usage = usage;
            if (usage == FormUsage.New)
            {
                this.HelpKeyword = "ID_NEWSPDIR.htm";
            }
            else
            {
                this.HelpKeyword = "ID_EDITSPDIR.htm";
            }
        }

        #region Public Properties
        public SharePointFolder CurrentSharePointFolder
        {
            get
            {
                return m_currentSPFolder;
            }
        }

        public FormUsage Usage
        {
            get { return m_usage; }
            set { m_usage = value; }
        }
        #endregion

        #region EVENT

        /// <summary>
        /// Runs after the constructor has set Usage, so Edit mode can fill the boxes from
        /// m_currentSPFolder and put its name in the caption.
        /// </summary>
        private void EditSharePointDirectoryDialog_Load(object sender, EventArgs e)
        {
            //Show the current sharepoint folder information
            if (m_usage == FormUsage.Edit)
            {
                m_nameTextEdit.Text = m_currentSPFolder.Name;
                m_nameTextEdit.Enabled = false;

                m_pathTextEdit.Text = m_currentSPFolder.FolderHTTPUrl;

                this.Text = string.Format(Resource.IDS_EDITSPDIALOG_EDIT_CAPTION, m_currentSPFolder.Name);
            }
            else
            {
                this.Text = Resource.IDS_EDITSPDIALOG_NEW_CAPTION;
            }
        }

        private void m_okButton_Click(object sender, System.EventArgs e)
        {
            //Check error
            if (CheckError())
            {
                // Keeps the dialog open so the user can correct the field that CheckError flagged.
                this.DialogResult = DialogResult.None;
                return;
            }

            string name = m_nameTextEdit.Text.Trim();

            string pathURL = m_pathTextEdit.Text.Trim();
            pathURL = DealWithFolderPath(pathURL);
            // AbsoluteUri gives the canonical escaped form, so a space in the path is stored as
            // "%20".
            pathURL = (new Uri(pathURL)).AbsoluteUri;

            //Using the source sharepoint credential.
            using(SharePointSignInDialog dlg = new SharePointSignInDialog(pathURL))
            {
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    //Build the directory
                    m_currentSPFolder.Name = name;
                    m_currentSPFolder.FolderHTTPUrl = pathURL;

                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    this.DialogResult = DialogResult.None;
                }
            }
        }

        private void m_cancelButton_Click(object sender, System.EventArgs e)
        {
            // Only the URL is restored; in Edit mode the name box is disabled, so the name cannot
            // have changed here.
            if (m_usage == FormUsage.Edit)
            {
                m_currentSPFolder.FolderHTTPUrl = m_backupSPFolder.FolderHTTPUrl;
            }

            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void m_helpButton_Click(object sender, System.EventArgs e)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// Runs on every keystroke and only shows or clears the icon; it does not block input, and
        /// CheckError repeats the test when OK is pressed.
        /// </summary>
        private void m_nameTextEdit_TextChanged(object sender, System.EventArgs e)
        {
            if (ContainsInvalidChars(m_nameTextEdit.Text))
            {
                string message = string.Format(Resource.invalidCharactersError, Resource.SharePoint_Directory_Name, Resource.invalidChars);
                m_errorProvider.SetError(m_nameTextEdit, message);
            }
            else
            {
                m_errorProvider.SetError(m_nameTextEdit, null);
                m_nameTextEdit.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Any edit clears the error and the red text that CheckError left on the path box.
        /// </summary>
        private void m_pathTextEdit_TextChanged(object sender, System.EventArgs e)
        {
            m_errorProvider.SetError(m_pathTextEdit, null);
            m_pathTextEdit.ForeColor = Color.Black;
        }
        #endregion

        #region Private function
        /// <summary>
        /// Returns true at the first failure, checked in this order: empty name, duplicate name,
        /// invalid characters, empty path, bad URL. The empty and duplicate tests use the trimmed
        /// name, while the character test uses the raw text. The invalid-character case adds no
        /// message because the TextChanged handler is already showing one.
        /// </summary>
        private bool CheckError()
        {
            string name = m_nameTextEdit.Text.Trim();
            string errTip = string.Empty;
            if(Connectivity.Common.StringUtils.IsNullOrEmpty(name))
            {
                errTip = Resource.IDS_SPFOLDER_NAME_EMPTY_ERRTIP;
                SetErrorProperties(m_nameTextEdit, errTip);
                m_nameTextEdit.ForeColor = Color.Red;
                m_nameTextEdit.Focus();
                return true;
            }
            else if (IsDuplicateName(name))
            {
                errTip = Resource.IDS_SPFOLDER_NAME_DUPLICATE_ERRTIP;
                SetErrorProperties(m_nameTextEdit, errTip);
                m_nameTextEdit.ForeColor = Color.Red;
                m_nameTextEdit.Focus();
                return true;
            }
            else if (ContainsInvalidChars(m_nameTextEdit.Text))
            {
                return true;
            }

            string pathURL = m_pathTextEdit.Text.Trim();
            if (Connectivity.Common.StringUtils.IsNullOrEmpty(pathURL))
            {
                errTip = Resource.IDS_SPFOLDER_PATH_EMPTY_ERRTIP;
                SetErrorProperties(m_pathTextEdit, errTip);
                m_pathTextEdit.ForeColor = Color.Red;
                m_pathTextEdit.Focus();
                return true;
            }

            try
            {
                //Check the URL format
                Uri uri = new Uri(pathURL);
                if (Uri.UriSchemeHttp != uri.Scheme && Uri.UriSchemeHttps != uri.Scheme)
                {
                    errTip = Resource.IDS_SPFOLDER_PATH_FORMAT_ERRTIP;
                    SetErrorProperties(m_pathTextEdit, errTip);
                    m_pathTextEdit.ForeColor = Color.Red;
                    m_pathTextEdit.Focus();
                    return true;
                }
            }
            catch
            {
                errTip = Resource.IDS_SPFOLDER_PATH_FORMAT_ERRTIP;
                SetErrorProperties(m_pathTextEdit, errTip);
                m_pathTextEdit.ForeColor = Color.Red;
                m_pathTextEdit.Focus();
                return true;
            }

            return false;
        }

        /// <summary>
        /// The comparison ignores case, so "Docs" clashes with an existing "docs". An empty list
        /// yields false.
        /// </summary>
        private bool IsDuplicateName(string name)
        {
            bool bRet = false;
            if (m_usage == FormUsage.Edit)
            {
                return false;
            }

            foreach (SharePointFolder sp in m_allSPFolders)
            {
                if (string.Compare(sp.Name, name, true) == 0)
                {
                    bRet = true;
                    break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Each character of Resource.invalidChars is treated as forbidden wherever it appears.
        /// </summary>
        private bool ContainsInvalidChars(string strToCheck)
        {
            char[] invalidCharArray = Resource.invalidChars.ToCharArray();

            //Check that the characters within strToCheck are not contained in invalidCharArray
            if (strToCheck.IndexOfAny(invalidCharArray) != -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Used for the errors CheckError raises; the icon sits middle-right and blinks only when
        /// the message changes.
        /// </summary>
        private void SetErrorProperties(TextBox textEdit, string errTip)
        {
            m_errorProvider.SetError(textEdit, errTip);
            m_errorProvider.SetIconAlignment(textEdit, ErrorIconAlignment.MiddleRight);
            m_errorProvider.SetIconPadding(textEdit, 1);
            m_errorProvider.BlinkRate = DEFAULT_ERRORPROVIDER_BLINKRATE;
            m_errorProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
        }

        /// <summary>
        /// Removes "/Forms/&lt;page&gt;.aspx" only when the page sits directly under the last
        /// "/Forms/". Example: "…/Lib/Forms/AllItems.aspx" gives tmpPath "AllItems.aspx", extIndex
        /// 8 and no slash in the first 8 characters, so the result is "…/Lib".
        /// "…/Forms/Sub/View.aspx" has a slash before ".aspx" and is returned unchanged. A
        /// "/Forms/" found at index 0 is ignored.
        /// </summary>
        private static string DealWithFolderPath(string url)
        {
            //SP extension bug:The path of SP site can't contain "Forms" folder.
            int index = url.LastIndexOf(SP_FORMS, StringComparison.CurrentCultureIgnoreCase);
            if (index >= 1)
            {
                string tmpPath = url.Substring(index + SP_FORMS.Length);
                int extIndex = tmpPath.IndexOf(PAGE_EXTENSION, StringComparison.CurrentCultureIgnoreCase);
                if (extIndex > 0)
                {
                    int slashIndex = tmpPath.IndexOf(PATH_SEPARATOR, 0, extIndex, StringComparison.CurrentCultureIgnoreCase);
                    if (slashIndex < 0)
                    {
                        url = url.Substring(0, index);
                    }
                }
            }

            return url;
        }
        #endregion

        #region Windows Form Designer Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// m_helpProviderDialog is not declared here and is inherited from CommonDialog. This
        /// method also attaches the TextChanged, Click and Load handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSharePointFolderDialog));
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_nameTextEdit = new System.Windows.Forms.TextBox();
            this.m_nameLabel = new System.Windows.Forms.Label();
            this.m_pathLabel = new System.Windows.Forms.Label();
            this.m_pathTextEdit = new System.Windows.Forms.TextBox();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
            // 
            // m_nameTextEdit
            // 
            resources.ApplyResources(this.m_nameTextEdit, "m_nameTextEdit");
            this.m_nameTextEdit.Name = "m_nameTextEdit";
            this.m_helpProviderDialog.SetShowHelp(this.m_nameTextEdit, ((bool)(resources.GetObject("m_nameTextEdit.ShowHelp"))));
            this.m_nameTextEdit.TextChanged += new System.EventHandler(this.m_nameTextEdit_TextChanged);
            // 
            // m_nameLabel
            // 
            resources.ApplyResources(this.m_nameLabel, "m_nameLabel");
            this.m_nameLabel.Name = "m_nameLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_nameLabel, ((bool)(resources.GetObject("m_nameLabel.ShowHelp"))));
            // 
            // m_pathLabel
            // 
            resources.ApplyResources(this.m_pathLabel, "m_pathLabel");
            this.m_pathLabel.Name = "m_pathLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_pathLabel, ((bool)(resources.GetObject("m_pathLabel.ShowHelp"))));
            // 
            // m_pathTextEdit
            // 
            resources.ApplyResources(this.m_pathTextEdit, "m_pathTextEdit");
            this.m_pathTextEdit.Name = "m_pathTextEdit";
            this.m_helpProviderDialog.SetShowHelp(this.m_pathTextEdit, ((bool)(resources.GetObject("m_pathTextEdit.ShowHelp"))));
            this.m_pathTextEdit.TextChanged += new System.EventHandler(this.m_pathTextEdit_TextChanged);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelButton, ((bool)(resources.GetObject("m_cancelButton.ShowHelp"))));
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // EditSharePointFolderDialog
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_pathTextEdit);
            this.Controls.Add(this.m_pathLabel);
            this.Controls.Add(this.m_nameTextEdit);
            this.Controls.Add(this.m_nameLabel);
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "EditSharePointFolderDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.EditSharePointDirectoryDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
