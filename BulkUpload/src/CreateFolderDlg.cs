/*
 * Shows a dialog that asks for a folder name, either for a new folder under a named parent or for
 * an existing server folder, which it pre-fills. Both constructors build the controls, put a name
 * into the caption and fix the library checkbox read-only. The FolderName getter normalizes the
 * typed text. TextChanged and the OK handler both read that normalized value: it enables OK, and
 * OK rejects restricted characters and over-long names while keeping the dialog open. After OK,
 * callers read FolderName and IsLibrary.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using BulkUpload.Forms;
using Connectivity.Common;

using BulkUpload.Server;

namespace BulkUpload
{
    /// <summary>
    /// Summary description for CreateFolderDlg.
    /// </summary>
    public sealed class CreateFolderDlg : CommonForm
    {
        #region Constructor and Destructors

        /// <summary>
        /// A new folder takes the library flag of its parent, and the user cannot change it.
        /// </summary>
        public CreateFolderDlg(string parentFolderName, bool isParentFolderLib)
        {
            InitializeComponent();

            // The parent folder name is formatted into the caption resource string.
            this.Text = String.Format(GeneralUtils.ResourceUtil.GetString("IDS_CREATEFOLDER_CAPTION"), parentFolderName);

            this.isLibraryCheckBox.Checked = isParentFolderLib;
            this.isLibraryCheckBox.Enabled = false;
        }

        /// <summary>
        /// Rename fills in the current name and shows the folder's library flag read-only.
        /// </summary>
        public CreateFolderDlg(SvrFolder svrFolder)
        {
            InitializeComponent();

            this.Text = String.Format(GeneralUtils.ResourceUtil.GetString("IDS_CREATEFOLDE_RENAME"), svrFolder.Name);

            // TextChanged is already wired by InitializeComponent, so a non-empty name here also
            // enables OK.
            this.folderNameTextBox.Text = svrFolder.Name;
            this.folderNameTextBox.Focus();

            this.isLibraryCheckBox.Enabled = false;
            this.isLibraryCheckBox.Checked = svrFolder.IsLib;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Interface

        /// <summary>
        /// Replacing the text runs TextChanged, so OK follows whatever this text normalizes to.
        /// </summary>
        public void SetFocusText(string focusText)
        {
            this.folderNameTextBox.Text = focusText;
            this.folderNameTextBox.Focus();
        }

        #endregion
        #region Event Handlers

        /// <summary>
        /// The button's DialogResult and the form's CancelButton also close on Esc with Cancel.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;

            this.Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // These checks run on the trimmed name without trailing dots, not on the raw text.
            // Setting DialogResult to None keeps the dialog open so the name can be edited.
            char[] svrRestrictedChars = new char[] { '\\', '/', ':', '*', '?', '<', '>', '|', '$', '"' };
            // For example, "Q3$data" contains '$' and is rejected, while "Q3 data" passes this
            // check.
            if (this.FolderName.IndexOfAny(svrRestrictedChars) != -1)
            {
                MessageBox.Show(this,
                    GeneralUtils.ResourceUtil.GetString("IDS_BADFOLDERNAME_ERROR"),
                    GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.DialogResult = DialogResult.None;
                // Returning skips the OK result below, so the dialog stays open.
                return;
            }
            // do  windows filename check length, too.
            if (MAX_FOLDERNAME_LENGTH < this.FolderName.Length)
            {
                MessageBox.Show(this,
                     GeneralUtils.ResourceUtil.GetString("IDS_TOOLONGFOLDERNAME_INFO"),
                     GeneralUtils.ResourceUtil.GetString("IDS_TOOLONGFOLDERNAME_TITLE"),
                     MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Clearing the text also disables OK through TextChanged, whereas a bad character
                // leaves the text in place for editing.
                this.FolderName = string.Empty;
                this.DialogResult = DialogResult.None;
                return;
            }
            // This is reached only when both checks pass. Enter also lands here because okButton
            // is the AcceptButton and has no DialogResult of its own.
            DialogResult = DialogResult.OK;
            
            this.Close();
        }

        private void folderNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Text made only of spaces or dots trims to empty, so "  ..  " leaves OK disabled.
            this.okButton.Enabled = !String.IsNullOrEmpty(FolderName);
        }

        #endregion Event Handlers

        #region Public Properties

        /// Gets/sets FolderName.
        public string FolderName
        {
            // The getter reads the text box on every call, so each read reflects the current text.
            get
            {
                // Spaces are trimmed once, then trailing dots are removed one at a time, so
                // "Docs.." becomes "Docs".
                string folder = this.folderNameTextBox.Text.Trim();
                while (folder.EndsWith("."))
                {
                    // The last dot is the final character here, so each pass removes one. "..."
                    // empties after three passes, and the loop stops because an empty string does
                    // not end with ".".
                    folder = folder.Substring(0, folder.LastIndexOf("."));
                }
                return folder;
            }
            set
            {
                // The raw value is stored and normalized only on read, so setting " a. " reads
                // back as "a".
                this.folderNameTextBox.Text = value;
            }
        }

        /// Gets IsLibrary.
        public bool IsLibrary
        {
            // The constructors disable this checkbox, so this reports the parent's flag for a new
            // folder or the existing folder's own flag.
            get { return this.isLibraryCheckBox.Checked; }
        }
        #endregion Public Properties

        #region private
        /// <summary>
        /// The limit is checked against the trimmed name.
        /// </summary>
        private const int MAX_FOLDERNAME_LENGTH = 255;
        
        #endregion private
        private void CreateFolderDlg_Load(object sender, EventArgs e)
        {
            // The shared application icon is applied at load time, not in the designer code.
            this.Icon = GeneralUtils.ResourceUtil.GetCommonIcon();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox isLibraryCheckBox;
        private System.Windows.Forms.Label folderLabel;
        private System.Windows.Forms.TextBox folderNameTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        /// <summary>
        /// The cancel button carries DialogResult.Cancel and is the form's CancelButton. The OK
        /// button has no DialogResult, so okButton_Click alone decides whether the dialog closes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateFolderDlg));
            this.isLibraryCheckBox = new System.Windows.Forms.CheckBox();
            this.folderLabel = new System.Windows.Forms.Label();
            this.folderNameTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // isLibraryCheckBox
            // 
            resources.ApplyResources(this.isLibraryCheckBox, "isLibraryCheckBox");
            this.isLibraryCheckBox.Name = "isLibraryCheckBox";
            this.isLibraryCheckBox.UseVisualStyleBackColor = true;
            // 
            // folderLabel
            // 
            resources.ApplyResources(this.folderLabel, "folderLabel");
            this.folderLabel.Name = "folderLabel";
            // 
            // folderNameTextBox
            // 
            resources.ApplyResources(this.folderNameTextBox, "folderNameTextBox");
            this.folderNameTextBox.Name = "folderNameTextBox";
            this.folderNameTextBox.TextChanged += new System.EventHandler(this.folderNameTextBox_TextChanged);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // CreateFolderDlg
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.folderNameTextBox);
            this.Controls.Add(this.folderLabel);
            this.Controls.Add(this.isLibraryCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateFolderDlg";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CreateFolderDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
