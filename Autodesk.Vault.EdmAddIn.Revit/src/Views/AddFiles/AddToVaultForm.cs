/*
 * Runs the dialog where the user picks the vault folder and comment for files being added, kept in
 * step with a shared view model. Changes flow both ways: view-model PropertyChanged events rewrite
 * the comment and target boxes, while leaving the target box or pressing OK resolves its text to a
 * vault folder and writes it back. An ErrorProvider marks a bad target, and the target box is
 * narrowed by the icon's width while an error shows, so SetError and ClearError must stay paired.
 * The Load handler hosts the view-switching control and shows the initial target.
 */
using System;
using System.Windows.Forms;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using DWF = Autodesk.Vault.EdmAddIn.Revit.Resources.Resources;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Common;
using RequestWrapper = Autodesk.Vault.EdmAddIn.Revit.Utils.RequestWrapper;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddFiles
{
    /// <summary>
    /// Summary description for AddToVaultForm.
    /// </summary>
    class AddToVaultForm : global::Connectivity.Common.CommonDialog
    {
        /// <summary>
        /// Reached only through this() from the public constructor, so it runs before
        /// m_addFilesViewModel is set; it fetches the vault root once for the folder picker.
        /// </summary>
        private  AddToVaultForm()
        {
            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();

            m_rootFolder = RequestWrapper.GetRootFolderRequest();
            m_targetVaultLocationTextBox.LostFocus += new EventHandler(m_targetVaultLocationTextBox_LostFocus);
            // The icon sits at the box's right edge, inside the space that SetError takes from the
            // box's width.
            m_errorProvider.SetIconAlignment(m_targetVaultLocationTextBox, ErrorIconAlignment.MiddleRight);
        }

		/// <summary>
		/// Copies the comment in and subscribes to the view model; the target box is filled later,
		/// in AddToVaultForm_Load.
		/// </summary>
		public  AddToVaultForm(ViewModel addFilesViewModel):this()
		{
            m_addFilesViewModel = addFilesViewModel;

            m_commentTextBox.Text = m_addFilesViewModel.Comments;

            m_addFilesViewModel.PropertyChanged += m_addFilesViewModel_PropertyChanged;

            m_addFilesViewModel.SelectedFilesCollectionChanged += m_addFilesViewModel_SelectedFilesCollectionChanged;

            UpdateNofMLabel();
		}

        void m_addFilesViewModel_SelectedFilesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateNofMLabel();
        }

        void UpdateNofMLabel()
        {
            // Fills the resource format with the selected and total counts, e.g. 3 of 5 files.
            m_nOfmLabel.Text =  string.Format(DWF.nOfmFiles, this.m_addFilesViewModel.NumSelectedFiles, this.m_addFilesViewModel.NumFiles);
        }

        void m_addFilesViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Comments":
                    // Skips the write when the box already matches, e.g. after m_okButton_Click
                    // copies the box into the view model.
                    if (m_commentTextBox.Text != m_addFilesViewModel.Comments)
                    {
                        m_commentTextBox.Text = m_addFilesViewModel.Comments;
                    }
                    break;
                case "TargetLocationInVault":
                    if (m_addFilesViewModel.TargetLocationInVault != null)
                    {
                        ClearError(m_targetVaultLocationTextBox);
                        m_targetVaultLocationTextBox.Text = m_addFilesViewModel.TargetLocationInVault.FullName;
                    }
                    else
                    {
                        // The box text is left as typed, so a path that failed to resolve stays
                        // visible beside the error icon.
                        SetError(m_targetVaultLocationTextBox, DWF.VaultDirectoryDoesNotExist);
                    }
                    break;
            }
        }

        private void m_settingsButton_Click(object sender, System.EventArgs e)
        {
            using (AddToVaultSettingsForm settings = new AddToVaultSettingsForm(m_addFilesViewModel))
            {
                settings.HelpKeyword = "ID_ADDFILES_REVIT";
                settings.ShowDialog();
            }
        }

        private void m_helpButton_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }
        /// <summary>
        /// The OK button carries DialogResult.OK from the designer, so the dialog closes after this
        /// handler unless it resets the result.
        /// </summary>
        private void m_okButton_Click(object sender, System.EventArgs e)
        {
            CheckTargetVaultLocationTextBoxForErrors();
            if (!string.IsNullOrEmpty(m_errorProvider.GetError(m_targetVaultLocationTextBox)))
            {
                Library.ShowError(DWF.InvalidTargetVaultDirectorySpecified, this.Text);
                // Setting None keeps the dialog open so the user can correct the target; the
                // comment is not saved on this path.
                this.DialogResult = DialogResult.None;
                return;
            }

            m_addFilesViewModel.Comments = m_commentTextBox.Text;
            
        }
        private void AddToVaultForm_Load(object sender, System.EventArgs e)
        {
            // Fills the host panel and is rebuilt from the view model each time the form loads.
            m_viewSwitchingControl = new AddToVaultViewSwitchingControl(m_addFilesViewModel);
            m_viewSwitchingControl.Dock = DockStyle.Fill;
            m_viewHostPanel.Controls.Add(m_viewSwitchingControl);
            if (m_addFilesViewModel.TargetLocationInVault != null)
            {
                ClearError(m_targetVaultLocationTextBox);
                m_targetVaultLocationTextBox.Text = m_addFilesViewModel.TargetLocationInVault.FullName;
            }
            else
            {
                m_targetVaultLocationTextBox.Text = string.Empty;
                SetError(m_targetVaultLocationTextBox, DWF.VaultDirectoryDoesNotExist);
            }
        }
        private void m_selectTargetVaultLocationButton_Click(object sender, System.EventArgs e)
        {
            SelectFolderDialog folderDlg;
            if (m_addFilesViewModel.TargetLocationInVault != null)
            {
                // Opens the picker at the current target if one is set, otherwise at the vault
                // root.
                folderDlg = new SelectFolderDialog(m_rootFolder, m_addFilesViewModel.TargetLocationInVault.FullName);
            }
            else
            {
                folderDlg = new SelectFolderDialog(m_rootFolder);
            }
            folderDlg.EnableNewFolder();
            folderDlg.HelpKeyword = "ID_ADDFILES_REVIT";
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                // The text box is refreshed by the TargetLocationInVault case of
                // m_addFilesViewModel_PropertyChanged when the view model reports the change.
                m_addFilesViewModel.TargetLocationInVault = folderDlg.SelectedFolder;
            }
        }
        private int ErrorProviderWidth(Control control)
        {
            // The space the error icon needs, e.g. a 16-pixel icon with 3 pixels of padding gives
            // 16 + 2*3 = 22 pixels.
            return m_errorProvider.Icon.Width + (2 * m_errorProvider.GetIconPadding(control));
        }
        private void SetError(Control control, string errorString)
        {
            // Clearing first means a repeated SetError widens and then narrows again, so the box
            // shrinks by the icon's width only once.
            ClearError(control);
            if (control == m_targetVaultLocationTextBox)
            {
                m_errorProvider.SetError(this.m_targetVaultLocationTextBox, errorString);
                m_targetVaultLocationTextBox.Width = m_targetVaultLocationTextBox.Width - ErrorProviderWidth(this.m_targetVaultLocationTextBox);
            }
        }

        private void ClearError(Control control)
        {
            // With no error shown, the width was never reduced, so there is nothing to give back.
            if (string.IsNullOrEmpty(m_errorProvider.GetError(control)))
            {
                return;
            }
            if (control == m_targetVaultLocationTextBox)
            {
                m_targetVaultLocationTextBox.Width = m_targetVaultLocationTextBox.Width + ErrorProviderWidth(control);
                m_errorProvider.SetError(this.m_targetVaultLocationTextBox, string.Empty);
            }
        }

        private void CheckTargetVaultLocationTextBoxForErrors()
        {
            // Starts from a clean state; an error is set again below only if the lookup fails.
            ClearError(m_targetVaultLocationTextBox);
            // A vault lookup is made only when the box text differs from the view model's target
            // (a null target counts as differing from any non-empty text).
            bool updateViewModel = false;
            if (m_addFilesViewModel.TargetLocationInVault == null)
            {
                if (!string.IsNullOrEmpty(m_targetVaultLocationTextBox.Text))
                {
                    updateViewModel = true;
                }
            }
            else
            {
                if (m_targetVaultLocationTextBox.Text != m_addFilesViewModel.TargetLocationInVault.FullName)
                {
                    updateViewModel = true;
                }
            }
            if (updateViewModel)
            {
                var folder = RequestWrapper.GetFolderByPath(m_targetVaultLocationTextBox.Text, false);
                if (folder == null)
                {
                    SetError(m_targetVaultLocationTextBox, DWF.VaultDirectoryDoesNotExist);
                    // Clearing the target after setting the error also keeps the error if the view
                    // model's change notification calls SetError again.
                    m_addFilesViewModel.TargetLocationInVault = null;
                    return;
                }
                m_addFilesViewModel.TargetLocationInVault = folder;
            }
        }
        void m_targetVaultLocationTextBox_LostFocus(object sender, EventArgs e)
        {
            // Validates as soon as the user leaves the box, so an error icon can appear before OK
            // is pressed.
            CheckTargetVaultLocationTextBoxForErrors();
        }
        /// <summary>
        /// Static, so callers can report the case without creating the form.
        /// </summary>
        public static void ShowNoValidFilesSelectedDialog()
        {
            Library.ShowError(DWF.NoValidFilesSelectedForOperation);
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer container, which owns the tooltip and the error provider.
            if( disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddToVaultForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_viewHostPanel = new System.Windows.Forms.Panel();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_settingsButton = new System.Windows.Forms.Button();
            this.m_commentTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.m_selectTargetVaultLocationButton = new System.Windows.Forms.Button();
            this.m_targetVaultLocationTextBox = new System.Windows.Forms.TextBox();
            this.m_nOfmLabel = new System.Windows.Forms.Label();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_viewHostPanel);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            resources.ApplyResources(this.m_viewHostPanel, "m_viewHostPanel");
            this.m_viewHostPanel.Name = "m_viewHostPanel";
            resources.ApplyResources(this.m_settingsButton, "m_settingsButton");
            this.m_settingsButton.Name = "m_settingsButton";
            this.m_settingsButton.UseVisualStyleBackColor = true;
            this.m_settingsButton.Click += new System.EventHandler(this.m_settingsButton_Click);
            resources.ApplyResources(this.m_commentTextBox, "m_commentTextBox");
            this.m_commentTextBox.Name = "m_commentTextBox";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.UseVisualStyleBackColor = true;
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this.m_selectTargetVaultLocationButton, "m_selectTargetVaultLocationButton");
            this.m_selectTargetVaultLocationButton.Name = "m_selectTargetVaultLocationButton";
            this.m_selectTargetVaultLocationButton.UseVisualStyleBackColor = true;
            this.m_selectTargetVaultLocationButton.Click += new System.EventHandler(this.m_selectTargetVaultLocationButton_Click);
            resources.ApplyResources(this.m_targetVaultLocationTextBox, "m_targetVaultLocationTextBox");
            this.m_targetVaultLocationTextBox.Name = "m_targetVaultLocationTextBox";
            resources.ApplyResources(this.m_nOfmLabel, "m_nOfmLabel");
            this.m_nOfmLabel.Name = "m_nOfmLabel";
            this.m_errorProvider.ContainerControl = this;
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_nOfmLabel);
            this.Controls.Add(this.m_selectTargetVaultLocationButton);
            this.Controls.Add(this.m_targetVaultLocationTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_commentTextBox);
            this.Controls.Add(this.m_settingsButton);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_ADDFILES_REVIT";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AddToVaultForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.AddToVaultForm_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Data members
        /// <summary>
        /// Fetched once in the constructor and used as the top of every folder picker.
        /// </summary>
        private global::Connectivity.Services.Document.Folder m_rootFolder;
        private AddToVaultViewSwitchingControl m_viewSwitchingControl;
        /// <summary>
        /// Set only by the public constructor; every handler reads it without a null check.
        /// </summary>
        private ViewModel m_addFilesViewModel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolTip m_toolTip;
        private System.Windows.Forms.Button m_settingsButton;
        private System.Windows.Forms.TextBox m_commentTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button m_helpButton;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Panel m_viewHostPanel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button m_selectTargetVaultLocationButton;
        private System.Windows.Forms.TextBox m_targetVaultLocationTextBox;
        private System.Windows.Forms.Label m_nOfmLabel;
        /// <summary>
        /// The error text it holds for the target box is what m_okButton_Click checks to decide
        /// whether OK may close the dialog.
        /// </summary>
        private System.Windows.Forms.ErrorProvider m_errorProvider;
        #endregion
    }
}
