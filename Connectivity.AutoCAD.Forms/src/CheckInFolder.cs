using System;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common;
using PopupMenu = System.Windows.Forms.ContextMenu;
using Connectivity.AutoCAD;

namespace Connectivity.AutoCAD.Forms
{
	/// <summary>
	/// Summary description for Checkin.
	/// </summary>
	public class CheckInFolder : Connectivity.Common.CommonDialog
	{
		#region Events
        /// <summary>
        /// Occurs when interactive check changed.
        /// </summary>
        public event EventHandler InteractiveCheckChanged;
        /// <summary>
        /// Occurs when folder location validating.
        /// </summary>
        public event CancelEventHandler FolderLocationValidating;
        /// <summary>
        /// Occurs when folder location click.
        /// </summary>
        public event EventHandler FolderLocationClick;
        /// <summary>
        /// Occurs when vault location validating.
        /// </summary>
        public event CancelEventHandler VaultLocationValidating;
        /// <summary>
        /// Occurs when vault location click.
        /// </summary>
        public event EventHandler VaultLocationClick;
        /// <summary>
        /// Occurs when settings button click.
        /// </summary>
        public event EventHandler SettingsButtonClick;
        #endregion Events
		#region Fields
        /// <summary>
        /// Shared by all instances. The base name must match the embedded resource in this assembly
        /// for GetString to find the strings.
        /// </summary>
        private static ResourceUtil m_resourceUtil = new ResourceUtil("Connectivity.AutoCAD.Forms.Resource", Assembly.GetExecutingAssembly());
        private Label label1;
        private GroupBox groupBox1;
        private CheckInLocation vaultCheckInLocation;
        private CheckBox interactiveCheckBox;
        private Button settingsButton;
        private Label label2;
        private TextBox commentsTextBox;
        private Button okButton;
        private Button cancelButton;
        private Button helpButton;
        private static string CheckInFolderTopic = "DLG_HELP_VAULT_CHECKIN_FOLDER";
        private CheckInLocation folderCheckInLocation;
        private System.ComponentModel.Container components = null;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckInFolder"/> class.
        /// </summary>
        public CheckInFolder()
		{
            Util.FixFPU();

            InitializeComponent();

            // Set after InitializeComponent, which writes the designer's fixed label text;
            // assigning earlier would be overwritten.
            this.vaultCheckInLocation.LabelText = m_resourceUtil.GetString("labelTaragetLocation");
            this.folderCheckInLocation.LabelText = m_resourceUtil.GetString("labelFolderToCheckIn");
			Util.SetFlatStyleSystem(this);
			
            // Runs the handler once so the settings button starts in step with the checkbox state
            // loaded from resources. No one can have subscribed yet, so InteractiveCheckChanged
            // reaches no handler from here.
            this.interactiveCheckBox_CheckedChanged(this, System.EventArgs.Empty);
            this.HelpKeyword = CheckInFolderTopic;
		}
        #endregion Constructors
		#region Windows Form Designer generated code
        /// <summary>
        /// Method Dispose
        /// </summary>
        /// <param name="disposing">bool</param>
        protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckInFolder));
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.vaultCheckInLocation = new Connectivity.AutoCAD.Forms.CheckInLocation();
            this.folderCheckInLocation = new Connectivity.AutoCAD.Forms.CheckInLocation();
            this.interactiveCheckBox = new System.Windows.Forms.CheckBox();
            this.settingsButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.commentsTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.vaultCheckInLocation);
            this.groupBox1.Controls.Add(this.folderCheckInLocation);
            this.groupBox1.Name = "groupBox1";
            this.m_helpProviderDialog.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
            this.groupBox1.TabStop = false;
            // 
            // vaultCheckInLocation
            // 
            resources.ApplyResources(this.vaultCheckInLocation, "vaultCheckInLocation");
            this.vaultCheckInLocation.EditText = "";
            this.vaultCheckInLocation.LabelText = "Target Location in Vault:";
            this.vaultCheckInLocation.Name = "vaultCheckInLocation";
            this.m_helpProviderDialog.SetShowHelp(this.vaultCheckInLocation, ((bool)(resources.GetObject("vaultCheckInLocation.ShowHelp"))));
            this.vaultCheckInLocation.Click += new System.EventHandler(this.vaultCheckInLocation_Click);
            this.vaultCheckInLocation.EditTextChanged += new System.EventHandler(this.vaultCheckInLocation_EditTextChanged);
            this.vaultCheckInLocation.Validating += new System.ComponentModel.CancelEventHandler(this.vaultCheckInLocation_Validating);
            // 
            // folderCheckInLocation
            // 
            resources.ApplyResources(this.folderCheckInLocation, "folderCheckInLocation");
            this.folderCheckInLocation.EditText = "";
            this.folderCheckInLocation.LabelText = "Folder to Check In:";
            this.folderCheckInLocation.Name = "folderCheckInLocation";
            this.m_helpProviderDialog.SetShowHelp(this.folderCheckInLocation, ((bool)(resources.GetObject("folderCheckInLocation.ShowHelp"))));
            this.folderCheckInLocation.Click += new System.EventHandler(this.folderCheckInLocation_Click);
            this.folderCheckInLocation.EditTextChanged += new System.EventHandler(this.folderCheckInLocation_EditTextChanged);
            this.folderCheckInLocation.Validating += new System.ComponentModel.CancelEventHandler(this.folderCheckInLocation_Validating);
            // 
            // interactiveCheckBox
            // 
            resources.ApplyResources(this.interactiveCheckBox, "interactiveCheckBox");
            this.interactiveCheckBox.Name = "interactiveCheckBox";
            this.m_helpProviderDialog.SetShowHelp(this.interactiveCheckBox, ((bool)(resources.GetObject("interactiveCheckBox.ShowHelp"))));
            this.interactiveCheckBox.CheckedChanged += new System.EventHandler(this.interactiveCheckBox_CheckedChanged);
            // 
            // settingsButton
            // 
            resources.ApplyResources(this.settingsButton, "settingsButton");
            this.settingsButton.Name = "settingsButton";
            this.m_helpProviderDialog.SetShowHelp(this.settingsButton, ((bool)(resources.GetObject("settingsButton.ShowHelp"))));
            this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.m_helpProviderDialog.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // commentsTextBox
            // 
            this.commentsTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.commentsTextBox, "commentsTextBox");
            this.commentsTextBox.Name = "commentsTextBox";
            this.m_helpProviderDialog.SetShowHelp(this.commentsTextBox, ((bool)(resources.GetObject("commentsTextBox.ShowHelp"))));
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.m_helpProviderDialog.SetShowHelp(this.okButton, ((bool)(resources.GetObject("okButton.ShowHelp"))));
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.cancelButton, ((bool)(resources.GetObject("cancelButton.ShowHelp"))));
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.helpButton, ((bool)(resources.GetObject("helpButton.ShowHelp"))));
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // CheckInFolder
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.commentsTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.settingsButton);
            this.Controls.Add(this.interactiveCheckBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "CheckInFolder";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		#region Event Handlers
        /// <summary>
        /// Handles the CheckedChanged event of the interactiveCheckBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void interactiveCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// The settings button is usable only in interactive mode.
			settingsButton.Enabled = interactiveCheckBox.Checked;

			if (this.InteractiveCheckChanged != null)
				this.InteractiveCheckChanged(this, e);
		}

        /// <summary>
        /// Does the location validating.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="checkInLocation">The check in location.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void DoLocationValidating(System.ComponentModel.CancelEventHandler d, CheckInLocation checkInLocation, object sender, System.ComponentModel.CancelEventArgs e)
		{
			// With no subscriber the location is accepted as it is, and neither the error nor the
			// OK button changes.
			if(d == null)
				return;
			// The old error is cleared before the handler runs, so only this check's outcome is
			// shown. The handler signals an invalid path by throwing; e.Cancel is passed on but
			// not read here, so focus is not held in the control.
			checkInLocation.Error = null;
			try
			{
				d(sender, e);
				checkInLocation.Error = null;
                // OK needs both paths non-empty. For example, a folder of "C:\Drawings" with an
                // empty vault path keeps it disabled.
                this.okButton.Enabled = this.FolderLocationText.Length > 0 && this.VaultLocationText.Length > 0;
			}
			catch (System.Exception)
			{
                // Any exception counts as an invalid path. OK stays disabled until the text is
                // edited or validated again.
                this.okButton.Enabled = false;
				checkInLocation.Error = m_resourceUtil.GetString("errInvalidPath");
			}
		}

        /// <summary>
        /// Handles the Validating event of the folderCheckInLocation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void folderCheckInLocation_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.DoLocationValidating(this.FolderLocationValidating, this.folderCheckInLocation, sender, e);
		}

        /// <summary>
        /// Handles the Click event of the folderCheckInLocation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void folderCheckInLocation_Click(object sender, System.EventArgs e)
		{
			if (this.FolderLocationClick != null)
				this.FolderLocationClick(this, e);
		}

        /// <summary>
        /// Gets or sets the folder location text.
        /// </summary>
        /// <value>The folder location text.</value>
        public string FolderLocationText
		{
            get { return (this.folderCheckInLocation.EditText); }
            set { this.folderCheckInLocation.EditText = value; }
        }

        /// <summary>
        /// Handles the Validating event of the vaultCheckInLocation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void vaultCheckInLocation_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.DoLocationValidating(this.VaultLocationValidating, this.vaultCheckInLocation, sender, e);
		}

        /// <summary>
        /// Handles the Click event of the vaultCheckInLocation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void vaultCheckInLocation_Click(object sender, System.EventArgs e)
		{
            if (this.VaultLocationClick != null)
				this.VaultLocationClick(this, e);
		}

        /// <summary>
        /// Handles the Click event of the settingsButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void settingsButton_Click(object sender, System.EventArgs e)
		{
            if (this.SettingsButtonClick != null)
				this.SettingsButtonClick(this, e);
		}

        /// <summary>
        /// Handles the EditTextChanged event of the folderCheckInLocation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void folderCheckInLocation_EditTextChanged(object sender, System.EventArgs e)
		{
            this.okButton.Enabled = this.FolderLocationText.Length > 0 && this.VaultLocationText.Length > 0;
			// Editing drops the previous validation error. The new text is only checked again on
			// Validating or on OK.
			this.folderCheckInLocation.Error = null;
        }

        /// <summary>
        /// Handles the EditTextChanged event of the vaultCheckInLocation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void vaultCheckInLocation_EditTextChanged(object sender, System.EventArgs e)
		{
            this.okButton.Enabled = this.FolderLocationText.Length > 0 && this.VaultLocationText.Length > 0;
			this.vaultCheckInLocation.Error = null;
        }

        /// <summary>
        /// Handles the Click event of the okButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void okButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.folderCheckInLocation.Error = null;
				if(this.FolderLocationValidating == null)
					return;
                // Handlers get null instead of CancelEventArgs, so they can only reject a path by
                // throwing. With no folder handler the method returns above, and the vault
                // location is not checked either.
                this.FolderLocationValidating(sender, null);
				this.folderCheckInLocation.Error = null;
				this.okButton.Enabled = this.FolderLocationText.Length > 0 && this.VaultLocationText.Length > 0;
			}
			catch(System.Exception ex)
			{
                // The exception text is put into the localized message so the user sees why the
                // folder was rejected.
                string msg = String.Format(m_resourceUtil.GetString("InvalidFolderToCheckin"), ex.Message);

				Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(msg,m_resourceUtil.GetString("CaptionInvalidPath"));
				this.okButton.Enabled = false;
				this.folderCheckInLocation.Error = m_resourceUtil.GetString("errInvalidPath");
				this.Focus();
				// okButton carries DialogResult.OK, which would close the dialog after this
				// handler. Resetting to None keeps it open so the user can correct the folder.
				this.DialogResult = DialogResult.None;
				return;
			}

            //Check for vault location
            if (VaultLocationEnabled == true)
            {
                try
                {
                    this.vaultCheckInLocation.Error = null;
                    if (this.VaultLocationValidating == null)
                        return;
                    this.VaultLocationValidating(sender, null);
                    this.vaultCheckInLocation.Error = null;
                    this.okButton.Enabled = this.FolderLocationText.Length > 0 && this.VaultLocationText.Length > 0;
                }
                catch (System.Exception ex)
                {
                    string msg = String.Format(m_resourceUtil.GetString("InvalidTargetLocation"),ex.Message);
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(msg, m_resourceUtil.GetString("CaptionInvalidPath"));
                    this.okButton.Enabled = false;
                    this.vaultCheckInLocation.Error = m_resourceUtil.GetString("errInvalidPath");
                    this.Focus();
                    // As for the folder, None keeps the dialog open after the error message so the
                    // target location can be corrected.
                    this.DialogResult = DialogResult.None;
                }
            }
		}

        /// <summary>
        /// Handles the Click event of the helpButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void helpButton_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }
        #endregion Event Handlers

        #region Properties
        /// <summary>
        /// Gets or sets the vault location text.
        /// </summary>
        /// <value>The vault location text.</value>
        public string VaultLocationText
		{
            get { return (this.vaultCheckInLocation.EditText); }
            set
            {
                this.vaultCheckInLocation.EditText = value;
                // Setting the path from code clears any error shown for the earlier value and
                // re-evaluates the OK button against the new text.
                this.vaultCheckInLocation.Error = null;
                this.okButton.Enabled = this.FolderLocationText.Length > 0 && this.VaultLocationText.Length > 0;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [vault location enabled].
        /// </summary>
        /// <value><c>true</c> if [vault location enabled]; otherwise, <c>false</c>.</value>
        public bool VaultLocationEnabled
        {
            get { return vaultCheckInLocation.Enabled; }
            set { vaultCheckInLocation.Enabled = value; }
        }

        /// <summary>
        /// Gets a value indicating whether [vault in active mode].
        /// </summary>
        /// <value><c>true</c> if [vault in active mode]; otherwise, <c>false</c>.</value>
        public bool VaultInterActiveMode
        {
            get { return (this.interactiveCheckBox.Checked); }
        }

        /// <summary>
        /// Gets or sets the comments text.
        /// </summary>
        /// <value>The comments text.</value>
        public string CommentsText
        {
            get { return (this.commentsTextBox.Text); }
            set { this.commentsTextBox.Text = value; }
        }
        #endregion Properties
	}
}
