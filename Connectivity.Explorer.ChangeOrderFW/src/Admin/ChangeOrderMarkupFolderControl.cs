/*
 * An administration page for choosing one of three change order markup folder modes, which are
 * stored on the server through COServices, and, in the configure mode, for picking the folder
 * itself. Initialize reads the stored mode into m_lastSavedState and ticks the matching radio box.
 * Each CheckedChanged handler then writes the new mode straight to the server and records it.
 * m_bIgnoreCheck is raised whenever code, not the user, changes the radio boxes, so those changes
 * are not written back. If a write fails, SetRadioButtonStates rolls the boxes back to
 * m_lastSavedState.
 */
using System;
using System.Windows.Forms;

using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Admin;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    /// <summary>
    /// Summary description for ChangeOrderMarkupFolderControl.
    /// </summary>
    public class ChangeOrderMarkupFolderControl : System.Windows.Forms.UserControl, IAdminInitializer
    {
        private System.ComponentModel.IContainer components;
        private Connectivity.Common.HeaderLabelControl m_headerLabelControl;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label m_markupFolderLabel;
        private DevExpress.XtraEditors.SimpleButton m_configureButton;

        /// <summary>
        /// True while code is setting the radio boxes; the CheckedChanged handlers skip their
        /// server writes while it is set.
        /// </summary>
        private bool m_bIgnoreCheck = false;
        /// <summary>
        /// Holds the mode last read from or written to the server; the rollback after a failed
        /// write and the configure button both rely on it.
        /// </summary>
        private ChangeOrderMarkupFolderConfig m_lastSavedState = ChangeOrderMarkupFolderConfig.UserSelected;
        private DevExpress.XtraEditors.CheckEdit m_userSelectedMarkupFolder;
        private DevExpress.XtraEditors.CheckEdit m_sourceFileMarkupFolder;
        private DevExpress.XtraEditors.CheckEdit m_configureMarkupFolder;

        public ChangeOrderMarkupFolderControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            pictureBox1.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds32.Folder32);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeOrderMarkupFolderControl));
            this.m_headerLabelControl = new Connectivity.Common.HeaderLabelControl();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_markupFolderLabel = new System.Windows.Forms.Label();
            this.m_configureButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_userSelectedMarkupFolder = new DevExpress.XtraEditors.CheckEdit();
            this.m_sourceFileMarkupFolder = new DevExpress.XtraEditors.CheckEdit();
            this.m_configureMarkupFolder = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_userSelectedMarkupFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sourceFileMarkupFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_configureMarkupFolder.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_headerLabelControl
            // 
            resources.ApplyResources(this.m_headerLabelControl, "m_headerLabelControl");
            this.m_headerLabelControl.Name = "m_headerLabelControl";
            this.m_headerLabelControl.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // m_configureButton
            // 
            resources.ApplyResources(this.m_configureButton, "m_configureButton");
            this.m_configureButton.Name = "m_configureButton";
            this.m_configureButton.Click += new System.EventHandler(this.m_configureButton_Click);
            // 
            // m_markupFolderLabel
            // 
            resources.ApplyResources(this.m_markupFolderLabel, "m_markupFolderLabel");
            this.m_markupFolderLabel.Name = "m_markupFolderLabel";
            // 
            // m_userSelectedMarkupFolder
            // 
            this.m_userSelectedMarkupFolder.Checked = true;
            resources.ApplyResources(this.m_userSelectedMarkupFolder, "m_userSelectedMarkupFolder");
            this.m_userSelectedMarkupFolder.Name = "m_userSelectedMarkupFolder";
            this.m_userSelectedMarkupFolder.TabStop = true;
            this.m_userSelectedMarkupFolder.Properties.Appearance.Options.UseTextOptions = true;
            this.m_userSelectedMarkupFolder.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.m_userSelectedMarkupFolder.Properties.Caption = resources.GetString("m_userSelectedMarkupFolder.Properties.Caption");
            this.m_userSelectedMarkupFolder.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.m_userSelectedMarkupFolder.Properties.RadioGroupIndex = 1;
            this.m_userSelectedMarkupFolder.CheckedChanged += new System.EventHandler(this.m_userSelectedMarkupFolder_CheckedChanged);
            // 
            // m_sourceFileMarkupFolder
            // 
            resources.ApplyResources(this.m_sourceFileMarkupFolder, "m_sourceFileMarkupFolder");
            this.m_sourceFileMarkupFolder.Name = "m_sourceFileMarkupFolder";
            this.m_sourceFileMarkupFolder.Properties.Appearance.Options.UseTextOptions = true;
            this.m_sourceFileMarkupFolder.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.m_sourceFileMarkupFolder.Properties.Caption = resources.GetString("m_sourceFileMarkupFolder.Properties.Caption");
            this.m_sourceFileMarkupFolder.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.m_sourceFileMarkupFolder.Properties.RadioGroupIndex = 1;
            this.m_sourceFileMarkupFolder.CheckedChanged += new System.EventHandler(this.m_sourceFileMarkupFolder_CheckedChanged);
            // 
            // m_configureMarkupFolder
            // 
            resources.ApplyResources(this.m_configureMarkupFolder, "m_configureMarkupFolder");
            this.m_configureMarkupFolder.Name = "m_configureMarkupFolder";
            this.m_configureMarkupFolder.Properties.Appearance.Options.UseTextOptions = true;
            this.m_configureMarkupFolder.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.m_configureMarkupFolder.Properties.Caption = resources.GetString("m_configureMarkupFolder.Properties.Caption");
            this.m_configureMarkupFolder.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.m_configureMarkupFolder.Properties.RadioGroupIndex = 1;
            this.m_configureMarkupFolder.CheckedChanged += new System.EventHandler(this.m_configureMarkupFolder_CheckedChanged);
            // 
            // ChangeOrderMarkupFolderControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_userSelectedMarkupFolder);
            this.Controls.Add(this.m_sourceFileMarkupFolder);
            this.Controls.Add(this.m_configureMarkupFolder);
            this.Controls.Add(this.m_configureButton);
            this.Controls.Add(this.m_markupFolderLabel);
            this.Controls.Add(this.m_headerLabelControl);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ChangeOrderMarkupFolderControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_userSelectedMarkupFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sourceFileMarkupFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_configureMarkupFolder.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region IAdminInitializer Members
        /// <summary>
        /// Called by the administration host before the page is used; when reading the
        /// configuration fails, it shows the error and returns false so the host can tell that the
        /// page did not load.
        /// </summary>
        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            try
            {
                m_bIgnoreCheck = true;
                // The read and the radio update are bracketed by m_bIgnoreCheck so that ticking
                // the stored mode does not echo a write back to the server.
                m_lastSavedState = COServices.Instance.GetChangeOrderMarkupFolderConfiguration(ConnectionManager.Instance.Connection);
                SetRadioButtonStates();
                m_bIgnoreCheck = false;
                // The folder button is usable only when the stored mode is Configure; for example,
                // a stored SourceFile leaves it disabled.
                m_configureButton.Enabled = m_configureMarkupFolder.Checked;
            }
            catch (Exception e)
            {
                Library.ShowError(e);
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Writes the current mode again, reads the configured folder id, opens a folder picker at
        /// that folder or at the root, and saves the picked folder if it changed.
        /// </summary>
        private void m_configureButton_Click(object sender, System.EventArgs e)
        {
            // -1 means no folder is known, which makes the picker start at the root.
            long markupFolderId = -1;
            SelectFolderDialog selectFolderDialog = null;

            try
            {
                // If this write fails, the error is shown and the method returns before any folder
                // is read or picked.
                COServices.Instance.SetChangeOrderMarkupFolderConfiguration(ConnectionManager.Instance.Connection, m_lastSavedState);
            }
            catch (VaultServiceErrorException vse)
            {
                Library.ShowError(vse);
                return;
            }

            try
            {
                markupFolderId = COServices.Instance.GetChangeOrderMarkupFolderId(ConnectionManager.Instance.Connection);
            }
            catch (VaultServiceErrorException vse)
            {
                // An error with code 1024 is passed over silently and markupFolderId keeps -1; any
                // other error is shown. In both cases the picker still opens at the root.
                if (vse.ErrorCode != 1024)
                {
                    Library.ShowError(vse);
                }
            }

            try
            {
                if (markupFolderId != -1)
                {
                    // The known folder id is turned into its full path so the picker opens there;
                    // a failure in this lookup lands in the catch below.
                    selectFolderDialog = new SelectFolderDialog(RequestWrapper.GetRootFolderRequestWrapper(), FolderServices.Instance.GetFolder(ConnectionManager.Instance.Connection, markupFolderId).FullName, string.Empty);
                }
                else
                {
                    selectFolderDialog = new SelectFolderDialog(RequestWrapper.GetRootFolderRequestWrapper());
                }

                // Lets the user create a folder from inside the picker.
                selectFolderDialog.EnableNewFolder();

                // Nothing is saved on Cancel, or when the chosen path equals the one the picker
                // opened on, such as opening on a folder and pressing OK without moving.
                if (selectFolderDialog.ShowDialog() == DialogResult.OK && !selectFolderDialog.SelectedFolderPath.Equals(selectFolderDialog.InitialFolderPath))
                {
                    COServices.Instance.SetChangeOrderMarkupFolderId(ConnectionManager.Instance.Connection, selectFolderDialog.SelectedFolder.Id);
                }

                // A folder created in the picker appears in the main navigation only after it is
                // refreshed; the refresh is skipped when the navigation control is absent.
                if (selectFolderDialog.NewFolderCreated && ExplorerApp.Application.ExplorerForm.NavigationControl != null)
                {
                    ExplorerApp.Application.ExplorerForm.NavigationControl.RefreshControl();
                }

                selectFolderDialog.Dispose();
            }
            catch (VaultServiceErrorException vse)
            {
                Library.ShowError(vse);
                // The dialog may still be null if the failure came from the folder lookup before
                // it was built, hence the check before disposing.
                if (selectFolderDialog != null)
                {
                    selectFolderDialog.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs both when this box is ticked and when ticking another box in radio group 1 clears
        /// it; only the ticked case writes, so each switch causes one server write.
        /// </summary>
        private void m_userSelectedMarkupFolder_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (!m_bIgnoreCheck)
                {
                    if (m_userSelectedMarkupFolder.Checked)
                    {
                        COServices.Instance.SetChangeOrderMarkupFolderConfiguration(ConnectionManager.Instance.Connection, ChangeOrderMarkupFolderConfig.UserSelected);
                        m_lastSavedState = ChangeOrderMarkupFolderConfig.UserSelected;
                        // The folder button applies only to the configure mode.
                        m_configureButton.Enabled = false;
                    }
                }
            }
            catch (VaultServiceErrorException vse)
            {
                // After a failed write, the boxes are reset to m_lastSavedState with writes
                // suppressed, so the screen again matches the server.
                Library.ShowError(vse);
                m_bIgnoreCheck = true;
                SetRadioButtonStates();
                m_bIgnoreCheck = false;
            }
        }

        /// <summary>
        /// Follows the same pattern as the user-selected handler, for the source file mode.
        /// </summary>
        private void m_sourceFileMarkupFolder_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (!m_bIgnoreCheck)
                {
                    if (m_sourceFileMarkupFolder.Checked)
                    {
                        COServices.Instance.SetChangeOrderMarkupFolderConfiguration(ConnectionManager.Instance.Connection, ChangeOrderMarkupFolderConfig.SourceFile);
                        m_lastSavedState = ChangeOrderMarkupFolderConfig.SourceFile;
                        m_configureButton.Enabled = false;
                    }
                }
            }
            catch (VaultServiceErrorException vse)
            {
                Library.ShowError(vse);
                m_bIgnoreCheck = true;
                SetRadioButtonStates();
                m_bIgnoreCheck = false;
            }
        }

        /// <summary>
        /// Follows the same pattern, but ticking this mode enables the folder button.
        /// </summary>
        private void m_configureMarkupFolder_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (!m_bIgnoreCheck)
                {
                    if (m_configureMarkupFolder.Checked)
                    {
                        COServices.Instance.SetChangeOrderMarkupFolderConfiguration(ConnectionManager.Instance.Connection, ChangeOrderMarkupFolderConfig.Configure);
                        m_lastSavedState = ChangeOrderMarkupFolderConfig.Configure;
                        m_configureButton.Enabled = true;
                    }
                }
            }
            catch (VaultServiceErrorException vse)
            {
                Library.ShowError(vse);
                m_bIgnoreCheck = true;
                SetRadioButtonStates();
                m_bIgnoreCheck = false;
            }
        }

        /// <summary>
        /// Ticks the box for m_lastSavedState, and the radio group clears the others. Callers set
        /// m_bIgnoreCheck first, because ticking raises CheckedChanged.
        /// </summary>
        private void SetRadioButtonStates()
        {
            switch (m_lastSavedState)
            {
                case ChangeOrderMarkupFolderConfig.UserSelected:
                    {
                        m_userSelectedMarkupFolder.Checked = true;
                        break;
                    }
                case ChangeOrderMarkupFolderConfig.Configure:
                    {
                        m_configureMarkupFolder.Checked = true;
                        break;
                    }
                case ChangeOrderMarkupFolderConfig.SourceFile:
                    {
                        m_sourceFileMarkupFolder.Checked = true;
                        break;
                    }
                // An unknown mode falls back to UserSelected in both the field and the screen, but
                // nothing is written to the server here.
                default:
                    {
                        m_lastSavedState = ChangeOrderMarkupFolderConfig.UserSelected;
                        m_userSelectedMarkupFolder.Checked = true;
                        break;
                    }
            }
        }
    }
}
