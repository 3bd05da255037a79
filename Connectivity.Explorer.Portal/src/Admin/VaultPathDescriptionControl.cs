/*
 * A WinForms user control for editing one mapping: a Vault folder path picked through the Vault
 * folder dialog, a direction (push, pull or sync) picked with three radio-styled check edits, and
 * two flags for subfolders and hidden files. Callers hand a mapping to Refresh, which stores it,
 * builds a separate MappingDefinition from it and fills the controls from that second instance.
 * User edits change only the second instance, exposed as UpdatedMapping. A new path raises
 * VaultPathDescriptControlPathChanged, and other edits raise OnMappingEdited. SetEditableView
 * turns the inputs on or off and sets a read-only flag that makes every change handler ignore
 * events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Connectivity.Explorer.Framework;
using VaultFormsLibrary = Autodesk.DataManagement.Client.Framework.Vault.Forms.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using Autodesk.DataManagement.Client.Framework.Forms;
using FormsLibrary = Autodesk.DataManagement.Client.Framework.Forms.Library;
using Connectivity.Explorer.Portal.Admin.ViewModel;
using DevExpress.XtraEditors.Repository;

namespace Connectivity.Explorer.Portal.Admin
{
   public class VaultPathDescriptionControl : UserControl
   {
      #region Constructor
      public VaultPathDescriptionControl()
      {
         InitializeComponent();
      }
      #endregion

      #region properties
      public MappingDefinition SelectedMapping
      {
         get
         {
            return m_selectedMapping;
         }
         set
         {
            // A null value is ignored, so the previous mapping and its edits stay in place.
            if (value == null)
               return;

            m_selectedMapping = value;
            // Edits go to this separate instance, so SelectedMapping keeps the value that was
            // passed in.
            m_updatedMapping = new MappingDefinition(value, false);
         }
      }

      public MappingDefinition UpdatedMapping
      {
         get
         {
            return m_updatedMapping;
         }
      }

      public event EventHandler VaultPathDescriptControlPathChanged;
      public event EventHandler OnMappingEdited;
      #endregion properties

      #region Class methods
      internal void Refresh(MappingDefinition mapping)
      {
         SelectedMapping = mapping;
         // Setting the check edits here fires their CheckedChanged handlers. Those handlers return
         // early when the control already matches UpdatedMapping, so a refresh does not raise
         // OnMappingEdited.
         RefreshControls();
      }

      internal void SetEditableView(bool editable, bool readOnly)
      {
         m_button_BrowseForVaultPath.Enabled = editable;
         m_rdbPushFromVault.Enabled = editable;
         m_rdbPullToVault.Enabled = editable;
         m_rdbBiDirect.Enabled = editable;
         m_chbApplySubfolders.Enabled = editable;
         m_chbSyncHiddenFiles.Enabled = editable;

         // This flag is separate from the enabled state. While it is true, the change handlers
         // ignore events even if the controls are enabled.
         m_globalReadOnlyMode = readOnly;
      }

      internal void SetViewModel(AdminPortalViewModel viewModel)
      {
         m_adminPortalViewModel = viewModel;
      }


      #endregion

      #region Events
      private void m_button_BrowseForVaultPath_Click(object sender, EventArgs e)
      {
         // The dialog works against the application's current Vault connection.
         var settings = new SelectVaultFolderSettings(ExplorerApp.Application.GetVdfConnection());

         settings.AllowNewFolderCreation = true;
         settings.InitialLevelsOfTreeExpansion = 1;
         settings.ShowLinkedFolders = true;
         settings.HelpContext = "ID_AdminEditPortalHelp";

         SelectVaultFolderResults result = VaultFormsLibrary.SelectVaultFolder(settings);

         if (result != null)
         {
            // no change
            if (m_updatedMapping.VaultPath == result.SelectedFolder.FullName)
               return;

            // too long
            if (result.SelectedFolder.FullName.Length > 256)
            {
               // A full path longer than 256 characters, such as one of 257, is rejected with an
               // error, and the mapping and text box are left unchanged.
               FormsLibrary.ShowError(Resource.peFolderFullNameToLongErrorMessage, Resource.peFolderFullNameToLongErrorMessageTitle);
               return;
            }

            // update the mapping
            m_updatedMapping.VaultPath = result.SelectedFolder.FullName;
            // The folder id is stored together with the path, so the two stay consistent.
            m_updatedMapping.FolderId = result.SelectedFolder.Id;
            m_txtVaultPath.Text = m_updatedMapping.VaultPath;

            // The text box is passed as sender, not the button.
            VaultPathDescriptControlPathChanged?.Invoke(m_txtVaultPath, e);
         }
      }

      private void m_rdbPushFromVault_CheckedChanged(object sender, EventArgs e)
      {
         if (m_globalReadOnlyMode || m_updatedMapping == null) return;
         var combo = sender as CheckEdit;
         // The three check edits form one radio group. Choosing Push while Pull is checked fires
         // Pull's handler with Checked false, which returns here, and then this handler with
         // Checked true. Only the newly selected option writes the action, and only when it
         // differs from the current one.
         if (!combo.Checked || (combo.Checked && m_updatedMapping.Action == MappingDefinition.ActionType.Push)) return;
         m_updatedMapping.Action = MappingDefinition.ActionType.Push;
         OnMappingEdited?.Invoke(sender, e);
      }

      private void m_rdbPullToVault_CheckedChanged(object sender, EventArgs e)
      {
         if (m_globalReadOnlyMode || m_updatedMapping == null) return;
         var combo = sender as CheckEdit;
         if (!combo.Checked || (combo.Checked && m_updatedMapping.Action == MappingDefinition.ActionType.Pull)) return;
         m_updatedMapping.Action = MappingDefinition.ActionType.Pull;
         OnMappingEdited?.Invoke(sender, e);
      }

      private void m_rdbBiDirect_CheckedChanged(object sender, EventArgs e)
      {
         if (m_globalReadOnlyMode || m_updatedMapping == null) return;
         var combo = sender as CheckEdit;
         if (!combo.Checked || (combo.Checked && m_updatedMapping.Action == MappingDefinition.ActionType.Sync)) return;

         m_updatedMapping.Action = MappingDefinition.ActionType.Sync;
         OnMappingEdited?.Invoke(sender, e);
      }

      private void m_chbApplySubfolders_CheckedChanged(object sender, EventArgs e)
      {
         if (m_globalReadOnlyMode || m_updatedMapping == null) return;

         var checkbox = sender as CheckEdit;

         // Returning when the value already matches means refreshes and repeated events raise no
         // OnMappingEdited.
         if (m_updatedMapping.ApplySubfolders == checkbox.Checked) return;

         m_updatedMapping.ApplySubfolders = checkbox.Checked;
         OnMappingEdited?.Invoke(sender, e);
      }

      private void m_chbSyncHiddenFiles_CheckedChanged(object sender, EventArgs e)
      {
         if (m_globalReadOnlyMode || m_updatedMapping == null) return;

         var CheckEdit = sender as CheckEdit;

         if (m_updatedMapping.SyncHiddenFiles == CheckEdit.Checked) return;

         m_updatedMapping.SyncHiddenFiles = CheckEdit.Checked;
         OnMappingEdited?.Invoke(sender, e);
      }
      #endregion

      #region Private methods
      /// <summary>
      /// With refreshAll false only the path text is updated. Each call in this class uses the
      /// default.
      /// </summary>
      private void RefreshControls(bool refreshAll = true)
      {
         m_txtVaultPath.Text = m_updatedMapping.VaultPath;
         if (refreshAll)
         {
            m_chbApplySubfolders.Checked = m_updatedMapping.ApplySubfolders;
            m_chbSyncHiddenFiles.Checked = m_updatedMapping.SyncHiddenFiles;

            // An action other than these three leaves the radio states as they were.
            switch (m_updatedMapping.Action)
            {
               case MappingDefinition.ActionType.Pull:
                  // Only an unchecked option is set, and the radio group then clears the other
                  // two.
                  if (!m_rdbPullToVault.Checked)
                     m_rdbPullToVault.Checked = true;
                  break;

               case MappingDefinition.ActionType.Push:
                  if (!m_rdbPushFromVault.Checked)
                     m_rdbPushFromVault.Checked = true;
                  break;

               case MappingDefinition.ActionType.Sync:
                  if (!m_rdbBiDirect.Checked)
                     m_rdbBiDirect.Checked = true;
                  break;
            }
         }
      }
      #endregion

      #region Component Designer generated code
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// The path text box is read-only, so the path changes only through the browse dialog. The
      /// three direction check edits share RadioGroupIndex 1, so checking one unchecks the others.
      /// </summary>
      private void InitializeComponent()
      {
         ComponentResourceManager resources = new ComponentResourceManager(typeof(VaultPathDescriptionControl));
         m_button_BrowseForVaultPath = new SimpleButton();
         m_txtVaultPath = new TextEdit();
         m_lblVaultPath = new Label();
         m_gpbRbtnBox = new GroupControl();
         m_rdbBiDirect = new CheckEdit();
         m_rdbPullToVault = new CheckEdit();
         m_rdbPushFromVault = new CheckEdit();
         m_chbApplySubfolders = new CheckEdit();
         m_chbSyncHiddenFiles = new CheckEdit();
         ((ISupportInitialize)m_txtVaultPath.Properties).BeginInit();
         ((ISupportInitialize)m_gpbRbtnBox).BeginInit();
         m_gpbRbtnBox.SuspendLayout();
         ((ISupportInitialize)m_rdbBiDirect.Properties).BeginInit();
         ((ISupportInitialize)m_rdbPullToVault.Properties).BeginInit();
         ((ISupportInitialize)m_rdbPushFromVault.Properties).BeginInit();
         ((ISupportInitialize)m_chbApplySubfolders.Properties).BeginInit();
         ((ISupportInitialize)m_chbSyncHiddenFiles.Properties).BeginInit();
         SuspendLayout();
         // 
         // m_button_BrowseForVaultPath
         // 
         resources.ApplyResources(m_button_BrowseForVaultPath, "m_button_BrowseForVaultPath");
         m_button_BrowseForVaultPath.Name = "m_button_BrowseForVaultPath";
         m_button_BrowseForVaultPath.Click += new EventHandler(m_button_BrowseForVaultPath_Click);
         // 
         // m_txtVaultPath
         // 
         resources.ApplyResources(m_txtVaultPath, "m_txtVaultPath");
         m_txtVaultPath.Name = "m_txtVaultPath";
         m_txtVaultPath.Properties.ReadOnly = true;
         // 
         // m_lblVaultPath
         // 
         resources.ApplyResources(m_lblVaultPath, "m_lblVaultPath");
         m_lblVaultPath.Name = "m_lblVaultPath";
         // 
         // m_gpbRbtnBox
         // 
         resources.ApplyResources(m_gpbRbtnBox, "m_gpbRbtnBox");
         m_gpbRbtnBox.Controls.Add(m_rdbBiDirect);
         m_gpbRbtnBox.Controls.Add(m_rdbPullToVault);
         m_gpbRbtnBox.Controls.Add(m_rdbPushFromVault);
         m_gpbRbtnBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
         m_gpbRbtnBox.Name = "m_gpbRbtnBox";
         // 
         // m_rdbBiDirect
         // 
         resources.ApplyResources(m_rdbBiDirect, "m_rdbBiDirect");
         m_rdbBiDirect.Name = "m_rdbBiDirect";
         m_rdbBiDirect.TabStop = true;
         m_rdbBiDirect.CheckedChanged += new EventHandler(m_rdbBiDirect_CheckedChanged);
         m_rdbBiDirect.Properties.AutoWidth = true;
         m_rdbBiDirect.Properties.Caption = resources.GetString("m_rdbBiDirect.Properties.Caption");
         m_rdbBiDirect.Properties.CheckBoxOptions.Style = CheckBoxStyle.RadioButton;
         m_rdbBiDirect.Properties.RadioGroupIndex = 1;
         // 
         // m_rdbPullToVault
         // 
         resources.ApplyResources(m_rdbPullToVault, "m_rdbPullToVault");
         m_rdbPullToVault.Name = "m_rdbPullToVault";
         m_rdbPullToVault.TabStop = true;
         m_rdbPullToVault.CheckedChanged += new EventHandler(m_rdbPullToVault_CheckedChanged);
         m_rdbPullToVault.Properties.AutoWidth = true;
         m_rdbPullToVault.Properties.Caption = resources.GetString("m_rdbPullToVault.Properties.Caption");
         m_rdbPullToVault.Properties.CheckBoxOptions.Style = CheckBoxStyle.RadioButton;
         m_rdbPullToVault.Properties.RadioGroupIndex = 1;
         // 
         // m_rdbPushFromVault
         // 
         resources.ApplyResources(m_rdbPushFromVault, "m_rdbPushFromVault");
         m_rdbPushFromVault.Name = "m_rdbPushFromVault";
         m_rdbPushFromVault.CheckedChanged += new EventHandler(m_rdbPushFromVault_CheckedChanged);
         m_rdbPushFromVault.Properties.AutoWidth = true;
         m_rdbPushFromVault.Properties.Caption = resources.GetString("m_rdbPushFromVault.Properties.Caption");
         m_rdbPushFromVault.Properties.CheckBoxOptions.Style = CheckBoxStyle.RadioButton;
         m_rdbPushFromVault.Properties.RadioGroupIndex = 1;
         // 
         // m_chbApplySubfolders
         // 
         resources.ApplyResources(m_chbApplySubfolders, "m_chbApplySubfolders");
         m_chbApplySubfolders.Name = "m_chbApplySubfolders";
         m_chbApplySubfolders.CheckedChanged += new EventHandler(m_chbApplySubfolders_CheckedChanged);
         m_chbApplySubfolders.Properties.AutoWidth = true;
         m_chbApplySubfolders.Properties.Caption = resources.GetString("m_chbApplySubfolders.Properties.Caption");
         m_chbApplySubfolders.CheckedChanged += new EventHandler(m_chbApplySubfolders_CheckedChanged);
         // 
         // m_chbSyncHiddenFiles
         // 
         resources.ApplyResources(m_chbSyncHiddenFiles, "m_chbSyncHiddenFiles");
         m_chbSyncHiddenFiles.Name = "m_chbSyncHiddenFiles";
         m_chbSyncHiddenFiles.Properties.AutoWidth = true;
         m_chbSyncHiddenFiles.Properties.Caption = resources.GetString("m_chbSyncHiddenFiles.Properties.Caption");
         m_chbSyncHiddenFiles.CheckedChanged += new EventHandler(m_chbSyncHiddenFiles_CheckedChanged);
         // 
         // VaultPathDescriptionControl
         // 
         resources.ApplyResources(this, "$this");
         AutoScaleMode = AutoScaleMode.Font;
         Controls.Add(m_chbSyncHiddenFiles);
         Controls.Add(m_chbApplySubfolders);
         Controls.Add(m_gpbRbtnBox);
         Controls.Add(m_button_BrowseForVaultPath);
         Controls.Add(m_txtVaultPath);
         Controls.Add(m_lblVaultPath);
         Name = "VaultPathDescriptionControl";
         ((ISupportInitialize)m_txtVaultPath.Properties).EndInit();
         ((ISupportInitialize)m_gpbRbtnBox).EndInit();
         m_gpbRbtnBox.ResumeLayout(false);
         m_gpbRbtnBox.PerformLayout();
         ((ISupportInitialize)m_rdbBiDirect.Properties).EndInit();
         ((ISupportInitialize)m_rdbPullToVault.Properties).EndInit();
         ((ISupportInitialize)m_rdbPushFromVault.Properties).EndInit();
         ((ISupportInitialize)m_chbApplySubfolders.Properties).EndInit();
         ((ISupportInitialize)m_chbSyncHiddenFiles.Properties).EndInit();
         ResumeLayout(false);
         PerformLayout();
      }
      #endregion

      #region Class data

      private AdminPortalViewModel m_adminPortalViewModel;
      /// <summary>
      /// The mapping as given to SelectedMapping. It is never edited by this control.
      /// </summary>
      private MappingDefinition m_selectedMapping;
      /// <summary>
      /// The working instance that all user edits change and that RefreshControls reads from.
      /// </summary>
      private MappingDefinition m_updatedMapping;
      /// <summary>
      /// Set by SetEditableView. When true, the CheckedChanged handlers do nothing.
      /// </summary>
      private bool m_globalReadOnlyMode;

      private IContainer components;
      private SimpleButton m_button_BrowseForVaultPath;
      private TextEdit m_txtVaultPath;
      private Label m_lblVaultPath;
      private GroupControl m_gpbRbtnBox;
      private CheckEdit m_rdbBiDirect;
      private CheckEdit m_rdbPullToVault;
      private CheckEdit m_rdbPushFromVault;
      private CheckEdit m_chbApplySubfolders;
      private CheckEdit m_chbSyncHiddenFiles;

      #endregion

   }
}
