/*
 * Edits a portal definition that pairs a Vault folder with a shared drive location, several flags
 * and a set of mappings, in New, Copy or Edit mode. The constructor stores the view model,
 * definition, drive item and mode, Initialize wires the mappings control and error provider, and
 * FillFields loads the values into the controls. Every change handler turns Apply on. OK and Apply
 * both run DoUpdate, which validates the name and paths, copies the control values into the
 * definition, rejects a duplicate name and then saves through the view model. Cancel discards
 * mapping changes through the view model and still reports OK once an Apply has succeeded.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Connectivity.Explorer.ConnectedDrive;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Portal.Admin.ViewModel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace Connectivity.Explorer.Portal.Admin
{
    /// <summary>
    /// The PortalDefinition passed to the constructor is written to directly, so the caller's
    /// object carries the dialog's values after any OK or Apply that passes field validation.
    /// </summary>
    public class EditPortalDialog : XtraExplorerDialog
    {
        /// <summary>
        /// Copy creates a new definition from an existing one's values, as New does.
        /// </summary>
        public enum Mode
        {
            New,
            Edit,
            Copy
        };

        /// <summary>
        /// Passed to the mappings control through SetViewModel; every create, update and mapping
        /// submit in this dialog goes through it.
        /// </summary>
        private AdminPortalViewModel m_viewModel;
        private PortalDefinition m_selectedPortal;
        private readonly Mode m_mode;
        /// <summary>
        /// Starts as the definition's drive item and is replaced only when the drive browser
        /// returns a path of at most 256 characters; SetSelectedPortalFields copies it back and
        /// derives ConnectorName from it.
        /// </summary>
        private ConnectedDrive.Item m_sharedPathItem;
        private Common.ExtendedErrorProvider m_errorProvider;
        /// <summary>
        /// Set by a successful Apply and never cleared, so any later Cancel returns OK.
        /// </summary>
        private bool m_isApplied;

        private IContainer components;
        /// <summary>
        /// Turned on by every change handler, and turned off after loading an existing definition
        /// and after a successful Apply.
        /// </summary>
        private SimpleButton m_applyButon;
        private SimpleButton m_helpButton;
        private TableLayoutPanel tableLayoutPanel1;
        private GridColumn m_descriptionColumn;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panel1;
        private Label label1;
        private TextEdit m_nameTextBox;
        private Panel panel3;
        private Label label3;
        private TextEdit m_sharedPathTextBox;
        private Panel panel2;
        private Label label2;
        private TextEdit m_vaultPathTextBox;
        private Panel panel4;
        private CheckEdit m_stateCheckBox;
        private SimpleButton m_cancelButton;
        private SimpleButton m_okButton;
        /// <summary>
        /// ShownMappings on this control is the list that CreateSelectedPortal and
        /// UpdateSelectedPortal rename and submit.
        /// </summary>
        private MappingsDetailControl m_mappingsDetailControl;
        private SimpleButton m_openADSKBrowserButton;
        private SimpleButton m_browseForVaultPathButton;
        private CheckEdit m_releaseBiasedCheckBox;
        private CheckEdit m_stateManualOpsCheckBox;
        private CheckEdit m_IncludeDesignDocsCheckBox;

        /// <summary>
        /// selectedPortal must not be null, even in New mode, because FillFields reads its flags
        /// and mappings.
        /// </summary>
        public EditPortalDialog(AdminPortalViewModel viewModel, Mode mode, PortalDefinition selectedPortal)
        {
            // Creates the controls and attaches their change handlers, which is why filling them
            // later already turns Apply on.
            InitializeComponent();

            m_viewModel = viewModel;
            m_selectedPortal = selectedPortal;
            m_sharedPathItem = selectedPortal?.SharedPathItem;
            m_mode = mode;

            // Initialize must run before FillFields because setting the name text fires
            // m_nameTextBox_TextChanged, which uses the error provider created in Initialize.
            Initialize();
            FillFields();

            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        private void FillFields()
        {
            m_stateCheckBox.Checked = m_selectedPortal.Enabled;
            // CheckedChanged fires only when the value changes, and the box starts unchecked, so a
            // disabled definition never raises the handler that greys out the dependent options;
            // they are disabled here instead.
            if (!m_selectedPortal.Enabled)
            {
                m_stateManualOpsCheckBox.Enabled = false;
                m_releaseBiasedCheckBox.Enabled = false;
                m_IncludeDesignDocsCheckBox.Enabled = false;
            }
            // These are set after the enabled state above, so a disabled definition still shows
            // its stored sub-flags, only greyed out.
            m_stateManualOpsCheckBox.Checked = m_selectedPortal.ManualOpsEnabled;
            m_IncludeDesignDocsCheckBox.Checked = m_selectedPortal.IncludeDesignDocs;
            m_releaseBiasedCheckBox.Checked = m_selectedPortal.ReleaseBiased;

            // Copy mode takes the else branch, so it starts with the source's name and paths and a
            // disabled Apply, just like Edit.
            if (m_mode == Mode.New)
            {
                // The window caption for a new definition uses the generated default name.
                m_nameTextBox.Text = m_viewModel.GenerateDefaultPortalName();
                Text = string.Format(Resource.peFormCaption, m_nameTextBox.Text);
            }
            else
            {
                m_nameTextBox.Text = m_selectedPortal.Name;
                m_vaultPathTextBox.Text = m_selectedPortal.VaultPath;
                m_sharedPathTextBox.Text = m_selectedPortal.SharedFullPath;
                // Filling the fields and checkboxes above fires their change handlers, which turn
                // Apply on; turning it off here means an untouched existing definition starts with
                // nothing to apply.
                SetApplyButtonEnabled(enabled: false);
                // Resets IsSyncSettingsChanged on every mapping of the definition, so loading the
                // dialog counts as no mapping change.
                SetChangeToFalseForAllMappings();
            }
        }

        private void SetChangeToFalseForAllMappings()
        {
            foreach (var mapping in m_selectedPortal.Mappings)
            {
                mapping.IsSyncSettingsChanged = false;
            }
        }

        /// <summary>
        /// Runs before FillFields. In New mode the caption is set later by FillFields from the
        /// generated name, so only Edit and Copy set it here.
        /// </summary>
        private void Initialize()
        {
            m_errorProvider = new Common.ExtendedErrorProvider();

            // Mappings
            m_mappingsDetailControl.OnMappingEdited += m_mappingsDetailControl_OnMappingEdited;
            m_mappingsDetailControl.SetViewModel(m_viewModel);
            if (m_mode != Mode.New)
            {
                Text = string.Format(Resource.peFormCaption, m_selectedPortal.Name);
            }
            m_mappingsDetailControl.SelectPortal(m_selectedPortal);

            // Lets Cancel close the dialog while a field still fails validation.
            m_cancelButton.CausesValidation = false;

            // The name field takes at most 255 characters, one fewer than the 256 that
            // SetValueToTextBox allows for paths.
            m_nameTextBox.Properties.MaxLength = 255;
        }

        private void SetApplyButtonEnabled(bool enabled)
        {
            m_applyButon.Enabled = enabled;
        }

        private void m_helpButton_Click(object sender, EventArgs e)
        {
            ExplorerApp.Application.ShowHelp("ID_AdminEditPortalHelp.htm", ExplorerApp.Application.HelpProductName);
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            // The OK button has DialogResult.OK set in the designer, so the form would close on
            // every click; resetting to None when DoUpdate fails keeps the dialog open so the user
            // can correct the input.
            DialogResult = DoUpdate() ? DialogResult.OK : DialogResult.None;
        }

        private void m_applyButon_Click(object sender, EventArgs e)
        {
            if (DoUpdate())
            {
                SetApplyButtonEnabled(false);
                // Apply saves but keeps the dialog open; m_isApplied remembers the save for the
                // Cancel handler.
                DialogResult = DialogResult.None;
                m_isApplied = true;
            }
        }

        /// <summary>
        /// Returns true only when validation, the duplicate check and every view-model call
        /// succeed. Each failure path has already shown its own message, so callers only decide
        /// whether to keep the dialog open.
        /// </summary>
        private bool DoUpdate()
        {
            if (!AreFieldsValid())
            {
                return false;
            }

            // Copies the dialog values into m_selectedPortal before the duplicate check, so the
            // portal object holds the edited values even when the save is refused.
            SetSelectedPortalFields();

            // The definition's own Id is excluded, so saving an existing definition under its
            // current name is not a duplicate.
            if (ShowErrorIfDuplicatePortal(NameTextBoxTrimmedText(), m_selectedPortal.Id))
            {
                return false;
            }

            // An exception from any view-model call below is shown and turned into false, which
            // leaves the dialog open; steps that finished before the throw are not undone here.
            try
            {
                m_viewModel.RefreshPortalState(m_selectedPortal);
                // New and Copy both create a new definition; the job and update steps below then
                // run in every mode.
                if (m_mode == Mode.New || m_mode == Mode.Copy)
                {
                    // For a new definition, UpdateScheduledJob and UpdateSelectedPortal still run
                    // afterwards, so UpdatePortalNameInMappings and SubmitMappingChanges each run
                    // twice.
                    CreateSelectedPortal();
                }
                m_viewModel.UpdateScheduledJob(m_selectedPortal);
                UpdateSelectedPortal();
            }
            catch (Exception ex)
            {
                ConnectedDriveUtils.ShowErrorMessage(ex);
                return false;
            }

            return true;
        }

        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            // This runs on every Cancel, including after a successful Apply.
            m_viewModel.CancelMapppingChanges();
            // After a successful Apply the definition is already saved, so Cancel still reports OK
            // and the caller knows to refresh.
            DialogResult = m_isApplied ? DialogResult.OK : DialogResult.Cancel;
        }

        /// <summary>
        /// This only marks the field with an error icon. The blocking check with a message box is
        /// IsPortalNameValid, which uses the same test; for example, "   " trims to empty and is
        /// flagged.
        /// </summary>
        private void m_nameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(NameTextBoxTrimmedText()) || ContainsInvalidSymbols())
            {
                DisplayErrorInfo(m_nameTextBox, Resource.peInvalidCharactersErrorMessage);
            }
            else
            {
                m_errorProvider.SetError(m_nameTextBox, null);
            }

            // Apply is enabled even while the name is invalid; DoUpdate validates it again and
            // refuses the save.
            SetApplyButtonEnabled(enabled: true);
        }

        private void m_vaultPathTextBox_TextChanged(object sender, EventArgs e)
        {
            SetApplyButtonEnabled(enabled: true);
        }

        /// <summary>
        /// Unchecking greys out the three dependent options but keeps their checked values, which
        /// SetSelectedPortalFields still saves.
        /// </summary>
        private void m_stateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            var enabled = m_stateCheckBox.Checked;
            m_stateManualOpsCheckBox.Enabled = enabled;
            m_releaseBiasedCheckBox.Enabled = enabled;
            m_IncludeDesignDocsCheckBox.Enabled = enabled;
            SetApplyButtonEnabled(enabled: true);
        }

        private void m_stateManualOpsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetApplyButtonEnabled(enabled: true);
        }

        private void m_IncludeDesignDocsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetApplyButtonEnabled(enabled: true);
        }

        private void m_releaseBiasedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetApplyButtonEnabled(enabled: true);
        }

        /// <summary>
        /// Both path boxes are read-only, so their text changes only through FillFields or the two
        /// browse buttons.
        /// </summary>
        private void m_sharedPathTextBox_TextChanged(object sender, EventArgs e)
        {
            SetApplyButtonEnabled(enabled: true);
        }

        /// <summary>
        /// Raised by the mappings control when a mapping is edited; it is the only way a mapping
        /// edit turns Apply on.
        /// </summary>
        private void m_mappingsDetailControl_OnMappingEdited(object sender, EventArgs args)
        {
            SetApplyButtonEnabled(enabled: true);
        }

        private void m_button_BrowseForVaultPath_Click(object sender, EventArgs e)
        {   
            // The folder picker uses the application's current Vault connection; a null result
            // leaves the vault path unchanged.
            var browseResults = Autodesk.DataManagement.Client.Framework.Vault.Forms.Library.SelectVaultFolder(new SelectVaultFolderSettings(ExplorerApp.Application.GetVdfConnection())
            {
                AllowNewFolderCreation = true,
                InitialLevelsOfTreeExpansion = 1,
                ShowLinkedFolders = true,
                HelpContext = "ID_AdminEditPortalHelp"
            });

            if (browseResults != null)
            {
                // The folder's FullName goes through the same 256-character limit as the drive
                // path; no drive item is involved, so only the text changes.
                SetValueToTextBox(m_vaultPathTextBox, browseResults.SelectedFolder.FullName);
            }
        }

        private void m_OpenAdskDriveBrowser_Click(object sender, EventArgs e)
        {
            try
            {
                AutodeskDriveUtils.ShowConnectedDriveSignInWindowIfSignedOut();
                // The drive browser offers only shared spaces.
                WhiteListType whitelistType = WhiteListType.SharedData;
                var selectorDlg = new AutodeskDriveBrowserDialog(new ConnectedDrive.DialogInfo(), whitelistType);
                selectorDlg.ShowDialog();
                // When several items are returned, only the first is used.
                if (selectorDlg.DialogResult == DialogResult.OK
                    && selectorDlg.SelectedItems != null
                    && selectorDlg.SelectedItems.Count() > 0)
                {
                    string selectedPath = selectorDlg.SelectedItems[0].FullPath;
                    // The drive item is kept only when its path was accepted, so m_sharedPathItem
                    // always matches the text box.
                    if (SetValueToTextBox(m_sharedPathTextBox, selectedPath))
                    {
                        m_sharedPathItem = selectorDlg.SelectedItems[0];
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from sign-in or the browser are shown rather than thrown, so the dialog
                // stays open with its current path.
                ConnectedDriveUtils.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// The name is checked first, and &amp;&amp; stops there on a bad name, so one attempt
        /// shows at most one error message.
        /// </summary>
        private bool AreFieldsValid()
        {
            return IsPortalNameValid() && IsVaultAndDrivePathValid();
        }

        /// <summary>
        /// Both paths are required; a missing one shows a single combined warning that does not say
        /// which field is empty.
        /// </summary>
        private bool IsVaultAndDrivePathValid()
        {
            // The "no drive location" placeholder text counts as an empty shared path.
            if (string.IsNullOrEmpty(m_sharedPathTextBox.Text) ||
                m_sharedPathTextBox.Text == Resource.peNoDriveLocationAvailable ||
                string.IsNullOrEmpty(m_vaultPathTextBox.Text))
            {
                ShowIncompleteWarning();
                return false;
            }

            return true;
        }

        private bool IsPortalNameValid()
        {
            if (string.IsNullOrEmpty(NameTextBoxTrimmedText()) || ContainsInvalidSymbols())
            {
                Library.ShowError(Resource.peInvalidCharactersErrorMessage, Resource.peInvalidCharactersErrorMessageTitle);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The name is stored trimmed while the vault path is stored exactly as shown, so "  Docs "
        /// is saved as "Docs".
        /// </summary>
        private void SetSelectedPortalFields()
        {
            // Pushes pending edits in the mappings control into its mappings before they are read.
            m_mappingsDetailControl.UpdateSelectedMapping();

            m_selectedPortal.Name = NameTextBoxTrimmedText();
            m_selectedPortal.VaultPath = m_vaultPathTextBox.Text;
            m_selectedPortal.SharedPathItem = m_sharedPathItem;
            m_selectedPortal.Enabled = m_stateCheckBox.Checked;
            // ConnectorName is recomputed from the drive item on every save, whether or not the
            // shared path changed.
            m_selectedPortal.ConnectorName = AutodeskDriveUtils.GetDriveName(m_sharedPathItem);
            m_selectedPortal.ManualOpsEnabled = m_stateManualOpsCheckBox.Checked;
            m_selectedPortal.IncludeDesignDocs = m_IncludeDesignDocsCheckBox.Checked;
            m_selectedPortal.ReleaseBiased = m_releaseBiasedCheckBox.Checked;
        }

        /// <summary>
        /// Mapping changes are submitted before CreatePortal, so the mappings are stored ahead of
        /// the definition they belong to.
        /// </summary>
        private void CreateSelectedPortal()
        {
            // The name is written into the mappings before they are submitted, so they carry the
            // name as saved.
            m_viewModel.UpdatePortalNameInMappings(m_mappingsDetailControl.ShownMappings, m_selectedPortal.Name);
            m_viewModel.SubmitMappingChanges();
            m_viewModel.CreatePortal(m_selectedPortal);
        }

        /// <summary>
        /// Each shown mapping is first tied to the definition through UpdateMapping, then renamed
        /// and submitted, and the definition itself is updated last.
        /// </summary>
        private void UpdateSelectedPortal()
        {
            m_mappingsDetailControl.ShownMappings.ForEach(m =>
                m_viewModel.UpdateMapping(m, m_selectedPortal));
            m_viewModel.UpdatePortalNameInMappings(m_mappingsDetailControl.ShownMappings, m_selectedPortal.Name);
            m_viewModel.SubmitMappingChanges();
            m_viewModel.UpdatePortal(m_selectedPortal);
        }

        /// <summary>
        /// Returns true when the view model reports another definition with this name, after
        /// showing an error that includes the name; ignoredPortal is passed through unchanged.
        /// </summary>
        private bool ShowErrorIfDuplicatePortal(string text, Guid? ignoredPortal = null)
        {
            var exists = m_viewModel.ExistsPortalWithName(text, ignoredPortal);
            if (exists)
            {
                Library.ShowError(string.Format(Resource.peDuplicatePortalErrorMessage, text),
                    Resource.peDuplicatePortalErrorTitle);
            }

            return exists;
        }

        /// <summary>
        /// For example, a 256-character path is set and returns true, while a 257-character path
        /// shows the error and returns false, which also keeps the old drive item in the
        /// drive-browser handler.
        /// </summary>
        private bool SetValueToTextBox(TextEdit textbox, string selectedPath)
        {
            // Paths up to 256 characters are accepted; a longer path shows an error and leaves the
            // text box unchanged.
            if (selectedPath.Length <= 256)
            {
                textbox.Text = selectedPath;
                return true;
            }
            else
            {
                Library.ShowError(Resource.peFolderFullNameToLongErrorMessage, 
                    Resource.peFolderFullNameToLongErrorMessageTitle);
                return false;
            }
        }

        /// <summary>
        /// The raw text is tested, not the trimmed one; for example, "Docs/2" is rejected because
        /// of the slash.
        /// </summary>
        private bool ContainsInvalidSymbols()
        {
            // These are the characters Windows does not allow in file names.
            var invalidChars = "\\/:*?\"<>|".ToCharArray();
            return m_nameTextBox.Text.IndexOfAny(invalidChars) != -1;
        }

        private void ShowIncompleteWarning()
        {
            Library.ShowError(Resource.peIncompleteSharedSpaceDefinitionMessage,
                Resource.peIncompleteSharedSpaceDefinitionTitle);
        }

        private void DisplayErrorInfo(DevExpress.XtraEditors.TextEdit textEdit, string errorHint)
        {
            // Clearing first makes the next SetError count as a different error, so with
            // BlinkIfDifferentError the icon blinks again on each failing edit.
            m_errorProvider.SetError(textEdit, null);
            m_errorProvider.SetIconAlignment(textEdit, ErrorIconAlignment.MiddleRight);
            // Negative padding pulls the icon back over the right edge of the text box.
            m_errorProvider.SetIconPadding(textEdit, -20);
            // Blinks every 250 milliseconds.
            m_errorProvider.BlinkRate = 250;
            m_errorProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            m_errorProvider.SetError(textEdit, errorHint);
        }

        /// <summary>
        /// A null Text gives null, which the callers' IsNullOrEmpty checks treat as an empty name.
        /// </summary>
        private string NameTextBoxTrimmedText()
        {
            return m_nameTextBox.Text?.Trim();
        }

        /// <summary>
        /// InitializeComponent never assigns components, so the null check keeps this from
        /// throwing.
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
        /// Two table panels stack the field grid above the mappings control. OK and Cancel carry
        /// DialogResult OK and Cancel and are the form's Accept and Cancel buttons, so Enter and
        /// Escape go through their Click handlers. Apply has no DialogResult of its own.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(EditPortalDialog));
            m_applyButon = new SimpleButton();
            m_helpButton = new SimpleButton();
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            panel3 = new Panel();
            m_openADSKBrowserButton = new SimpleButton();
            label3 = new Label();
            m_sharedPathTextBox = new TextEdit();
            panel2 = new Panel();
            m_browseForVaultPathButton = new SimpleButton();
            label2 = new Label();
            m_vaultPathTextBox = new TextEdit();
            panel1 = new Panel();
            label1 = new Label();
            m_nameTextBox = new TextEdit();
            panel4 = new Panel();
            m_releaseBiasedCheckBox = new CheckEdit();
            m_IncludeDesignDocsCheckBox = new CheckEdit();
            m_stateManualOpsCheckBox = new CheckEdit();
            m_stateCheckBox = new CheckEdit();
            m_mappingsDetailControl = new MappingsDetailControl();
            m_descriptionColumn = new GridColumn();
            m_cancelButton = new SimpleButton();
            m_okButton = new SimpleButton();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            panel3.SuspendLayout();
            ((ISupportInitialize)m_sharedPathTextBox.Properties).BeginInit();
            panel2.SuspendLayout();
            ((ISupportInitialize)m_vaultPathTextBox.Properties).BeginInit();
            panel1.SuspendLayout();
            ((ISupportInitialize)m_nameTextBox.Properties).BeginInit();
            panel4.SuspendLayout();
            ((ISupportInitialize)m_releaseBiasedCheckBox.Properties).BeginInit();
            ((ISupportInitialize)m_IncludeDesignDocsCheckBox.Properties).BeginInit();
            ((ISupportInitialize)m_stateManualOpsCheckBox.Properties).BeginInit();
            ((ISupportInitialize)m_stateCheckBox.Properties).BeginInit();
            SuspendLayout();
            // 
            // m_applyButon
            // 
            resources.ApplyResources(m_applyButon, "m_applyButon");
            m_applyButon.Name = "m_applyButon";
            m_helpProviderDialog.SetShowHelp(m_applyButon, (bool)resources.GetObject("m_applyButon.ShowHelp"));
            m_applyButon.Click += m_applyButon_Click;
            // 
            // m_helpButton
            // 
            resources.ApplyResources(m_helpButton, "m_helpButton");
            m_helpButton.Name = "m_helpButton";
            m_helpProviderDialog.SetShowHelp(m_helpButton, (bool)resources.GetObject("m_helpButton.ShowHelp"));
            m_helpButton.Click += m_helpButton_Click;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 0);
            tableLayoutPanel1.Controls.Add(m_mappingsDetailControl, 0, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            m_helpProviderDialog.SetShowHelp(tableLayoutPanel1, (bool)resources.GetObject("tableLayoutPanel1.ShowHelp"));
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(panel3, 1, 1);
            tableLayoutPanel2.Controls.Add(panel2, 1, 0);
            tableLayoutPanel2.Controls.Add(panel1, 0, 0);
            tableLayoutPanel2.Controls.Add(panel4, 0, 1);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            m_helpProviderDialog.SetShowHelp(tableLayoutPanel2, (bool)resources.GetObject("tableLayoutPanel2.ShowHelp"));
            // 
            // panel3
            // 
            panel3.Controls.Add(m_openADSKBrowserButton);
            panel3.Controls.Add(label3);
            panel3.Controls.Add(m_sharedPathTextBox);
            resources.ApplyResources(panel3, "panel3");
            panel3.Name = "panel3";
            m_helpProviderDialog.SetShowHelp(panel3, (bool)resources.GetObject("panel3.ShowHelp"));
            // 
            // m_openADSKBrowserButton
            // 
            resources.ApplyResources(m_openADSKBrowserButton, "m_openADSKBrowserButton");
            m_openADSKBrowserButton.Name = "m_openADSKBrowserButton";
            m_helpProviderDialog.SetShowHelp(m_openADSKBrowserButton, (bool)resources.GetObject("m_openADSKBrowserButton.ShowHelp"));
            m_openADSKBrowserButton.Click += m_OpenAdskDriveBrowser_Click;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            m_helpProviderDialog.SetShowHelp(label3, (bool)resources.GetObject("label3.ShowHelp"));
            // 
            // m_sharedPathTextBox
            // 
            resources.ApplyResources(m_sharedPathTextBox, "m_sharedPathTextBox");
            m_sharedPathTextBox.Name = "m_sharedPathTextBox";
            m_sharedPathTextBox.Properties.ReadOnly = true;
            m_helpProviderDialog.SetShowHelp(m_sharedPathTextBox, (bool)resources.GetObject("m_sharedPathTextBox.ShowHelp"));
            m_sharedPathTextBox.TextChanged += m_sharedPathTextBox_TextChanged;
            // 
            // panel2
            // 
            panel2.Controls.Add(m_browseForVaultPathButton);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(m_vaultPathTextBox);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            m_helpProviderDialog.SetShowHelp(panel2, (bool)resources.GetObject("panel2.ShowHelp"));
            // 
            // m_browseForVaultPathButton
            // 
            resources.ApplyResources(m_browseForVaultPathButton, "m_browseForVaultPathButton");
            m_browseForVaultPathButton.Name = "m_browseForVaultPathButton";
            m_helpProviderDialog.SetShowHelp(m_browseForVaultPathButton, (bool)resources.GetObject("m_browseForVaultPathButton.ShowHelp"));
            m_browseForVaultPathButton.Click += m_button_BrowseForVaultPath_Click;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            m_helpProviderDialog.SetShowHelp(label2, (bool)resources.GetObject("label2.ShowHelp"));
            // 
            // m_vaultPathTextBox
            // 
            resources.ApplyResources(m_vaultPathTextBox, "m_vaultPathTextBox");
            m_vaultPathTextBox.Name = "m_vaultPathTextBox";
            m_vaultPathTextBox.Properties.ReadOnly = true;
            m_helpProviderDialog.SetShowHelp(m_vaultPathTextBox, (bool)resources.GetObject("m_vaultPathTextBox.ShowHelp"));
            m_vaultPathTextBox.TextChanged += m_vaultPathTextBox_TextChanged;
            // 
            // panel1
            // 
            panel1.Controls.Add(label1);
            panel1.Controls.Add(m_nameTextBox);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            m_helpProviderDialog.SetShowHelp(panel1, (bool)resources.GetObject("panel1.ShowHelp"));
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            m_helpProviderDialog.SetShowHelp(label1, (bool)resources.GetObject("label1.ShowHelp"));
            // 
            // m_nameTextBox
            // 
            resources.ApplyResources(m_nameTextBox, "m_nameTextBox");
            m_nameTextBox.Name = "m_nameTextBox";
            m_helpProviderDialog.SetShowHelp(m_nameTextBox, (bool)resources.GetObject("m_nameTextBox.ShowHelp"));
            m_nameTextBox.TextChanged += m_nameTextBox_TextChanged;
            // 
            // panel4
            // 
            panel4.Controls.Add(m_releaseBiasedCheckBox);
            panel4.Controls.Add(m_IncludeDesignDocsCheckBox);
            panel4.Controls.Add(m_stateManualOpsCheckBox);
            panel4.Controls.Add(m_stateCheckBox);
            resources.ApplyResources(panel4, "panel4");
            panel4.Name = "panel4";
            m_helpProviderDialog.SetShowHelp(panel4, (bool)resources.GetObject("panel4.ShowHelp"));
            // 
            // m_releaseBiasedCheckBox
            // 
            resources.ApplyResources(m_releaseBiasedCheckBox, "m_releaseBiasedCheckBox");
            m_releaseBiasedCheckBox.Name = "m_releaseBiasedCheckBox";
            m_releaseBiasedCheckBox.Properties.AutoWidth = true;
            m_releaseBiasedCheckBox.Properties.Caption = resources.GetString("m_releaseBiasedCheckBox.Properties.Caption");
            m_helpProviderDialog.SetShowHelp(m_releaseBiasedCheckBox, (bool)resources.GetObject("m_releaseBiasedCheckBox.ShowHelp"));
            m_releaseBiasedCheckBox.CheckedChanged += m_releaseBiasedCheckBox_CheckedChanged;
            // 
            // m_IncludeDesignDocsCheckBox
            // 
            resources.ApplyResources(m_IncludeDesignDocsCheckBox, "m_IncludeDesignDocsCheckBox");
            m_IncludeDesignDocsCheckBox.Name = "m_IncludeDesignDocsCheckBox";
            m_IncludeDesignDocsCheckBox.Properties.AutoWidth = true;
            m_IncludeDesignDocsCheckBox.Properties.Caption = resources.GetString("m_IncludeDesignDocsCheckBox.Properties.Caption");
            m_helpProviderDialog.SetShowHelp(m_IncludeDesignDocsCheckBox, (bool)resources.GetObject("m_IncludeDesignDocsCheckBox.ShowHelp"));
            m_IncludeDesignDocsCheckBox.CheckedChanged += m_IncludeDesignDocsCheckBox_CheckedChanged;
            // 
            // m_stateManualOpsCheckBox
            // 
            resources.ApplyResources(m_stateManualOpsCheckBox, "m_stateManualOpsCheckBox");
            m_stateManualOpsCheckBox.Name = "m_stateManualOpsCheckBox";
            m_stateManualOpsCheckBox.Properties.AutoWidth = true;
            m_stateManualOpsCheckBox.Properties.Caption = resources.GetString("m_stateManualOpsCheckBox.Properties.Caption");
            m_helpProviderDialog.SetShowHelp(m_stateManualOpsCheckBox, (bool)resources.GetObject("m_stateManualOpsCheckBox.ShowHelp"));
            m_stateManualOpsCheckBox.CheckedChanged += m_stateManualOpsCheckBox_CheckedChanged;
            // 
            // m_stateCheckBox
            // 
            resources.ApplyResources(m_stateCheckBox, "m_stateCheckBox");
            m_stateCheckBox.Name = "m_stateCheckBox";
            m_stateCheckBox.Properties.AutoWidth = true;
            m_stateCheckBox.Properties.Caption = resources.GetString("m_stateCheckBox.Properties.Caption");
            m_helpProviderDialog.SetShowHelp(m_stateCheckBox, (bool)resources.GetObject("m_stateCheckBox.ShowHelp"));
            m_stateCheckBox.CheckedChanged += m_stateCheckBox_CheckedChanged;
            // 
            // m_mappingsDetailControl
            // 
            resources.ApplyResources(m_mappingsDetailControl, "m_mappingsDetailControl");
            m_mappingsDetailControl.Name = "m_mappingsDetailControl";
            m_helpProviderDialog.SetShowHelp(m_mappingsDetailControl, (bool)resources.GetObject("m_mappingsDetailControl.ShowHelp"));
            // 
            // m_descriptionColumn
            // 
            resources.ApplyResources(m_descriptionColumn, "m_descriptionColumn");
            m_descriptionColumn.Name = "m_descriptionColumn";
            m_descriptionColumn.OptionsColumn.AllowEdit = false;
            m_descriptionColumn.OptionsColumn.AllowFocus = false;
            m_descriptionColumn.OptionsColumn.AllowMove = false;
            m_descriptionColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(m_cancelButton, "m_cancelButton");
            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_cancelButton.Name = "m_cancelButton";
            m_helpProviderDialog.SetShowHelp(m_cancelButton, (bool)resources.GetObject("m_cancelButton.ShowHelp"));
            m_cancelButton.Click += m_cancelButton_Click;
            // 
            // m_okButton
            // 
            resources.ApplyResources(m_okButton, "m_okButton");
            m_okButton.DialogResult = DialogResult.OK;
            m_okButton.Name = "m_okButton";
            m_helpProviderDialog.SetShowHelp(m_okButton, (bool)resources.GetObject("m_okButton.ShowHelp"));
            m_okButton.Click += m_okButton_Click;
            // 
            // EditPortalDialog
            // 
            AcceptButton = m_okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_cancelButton;
            Controls.Add(m_okButton);
            Controls.Add(m_cancelButton);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(m_helpButton);
            Controls.Add(m_applyButon);
            FormBorderStyle = FormBorderStyle.Sizable;
            m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            HelpKeyword = "ID_life_adminLifecycleDefinition.htm";
            m_helpProviderDialog.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            Name = "EditPortalDialog";
            PersistLocation = true;
            m_helpProviderDialog.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            ((ISupportInitialize)m_sharedPathTextBox.Properties).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((ISupportInitialize)m_vaultPathTextBox.Properties).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)m_nameTextBox.Properties).EndInit();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            ((ISupportInitialize)m_releaseBiasedCheckBox.Properties).EndInit();
            ((ISupportInitialize)m_IncludeDesignDocsCheckBox.Properties).EndInit();
            ((ISupportInitialize)m_stateManualOpsCheckBox.Properties).EndInit();
            ((ISupportInitialize)m_stateCheckBox.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
