/*
 * Collects a folder mapping through a DevExpress wizard: one local source, either a disk folder or
 * a Revit Server path, and one repository folder. Callers read the result through
 * IsFileSystemMapping, MappedFolder and VaultFolder. The constructors build the controls, seed the
 * text boxes and then sync control state. Radio and text events after that only toggle the Next
 * buttons on blank versus non-blank text. The PageValidating handlers check that folders exist as
 * the user leaves a page, and they fill the summary labels once the repository folder check
 * passes.
 */
using System.Windows.Forms;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Connectivity.Services.Document;
using DevExpress.XtraWizard;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.Options
{
    /// <summary>
    /// This is a four-page wizard: welcome, mapped folder, repository folder, and summary. Each
    /// page's Next button stays disabled until its text box holds non-blank text.
    /// </summary>
    public class MappingWizard : global::Connectivity.Common.CommonDialog
    {
        const string RSNPREFIX = "RSN://";

        /// <summary>
        /// This is assigned once in the private constructor and read only by
        /// RevitServerFolderExists.
        /// </summary>
        private IRevitServerManager _revitServerManager = null;
        /// <summary>
        /// This is passed unchanged to the repository folder picker as its starting root. It is
        /// read only when that picker opens.
        /// </summary>
        private Folder _rootFolder = null;

        /// <summary>
        /// The create-mode constructor leaves every text box empty, so neither folder page allows
        /// Next until the user enters text.
        /// </summary>
        public MappingWizard(Folder rootFolder) : this(Resources.Resources.MappingWizardCreateDialogTitle, Resources.Resources.MappingWizardCreateMappingWelcomePageCaption, Resources.Resources.MappingWizardCreateMappingWelcomePageDetails, Resources.Resources.NewMappingCompleteText, rootFolder)
        {
            // A new mapping starts with the designer default, the file-system option. This enables
            // only that option's controls and disables Next until a path is entered.
            UpdateFolderMappingControlsState();
        }

        /// <summary>
        /// The edit-mode constructor puts mappedFolder into only one of the two source boxes, the
        /// one chosen by fileSystemMapping. The other box stays empty.
        /// </summary>
        public MappingWizard(bool fileSystemMapping, string mappedFolder, string vaultFolder, Folder rootFolder) : this(Resources.Resources.MappingWizardEditDialogTitle, Resources.Resources.MappingWizardEditMappingWelcomePageCaption, Resources.Resources.MappingWizardEditMappingWelcomePageDetails, Resources.Resources.EditedMappingCompleteText, rootFolder)
        {
            // Both radio buttons are set explicitly because the designer checks the file-system
            // option by default. For a server mapping, only the second assignment would change
            // that default.
            _radioButtonFileSystemFolder.Checked = fileSystemMapping;
            _radioButtonRevitServerFolder.Checked = !fileSystemMapping;

            if (fileSystemMapping)
                _textBoxFileSystemFolder.Text = mappedFolder;
            else
                _textBoxRevitServerFolder.Text = mappedFolder;
            _textBoxVaultFolder.Text = vaultFolder;
            // This is called last, after the text boxes are filled, so the enabled states and Next
            // buttons match the loaded mapping.
            UpdateFolderMappingControlsState();
        }

        /// <summary>
        /// Both public constructors chain here first, so the designer controls exist before they
        /// set any control state.
        /// </summary>
        private MappingWizard(string wizardControlText, string welcomePageText, string welcomePageDetails, string mappingCompleteText, Folder rootFolder)
        {
            // The designer checks the file-system radio button before it attaches that button's
            // CheckedChanged handler. So no state update runs here, and the public constructors
            // make the first call.
            InitializeComponent();
            // The server manager is resolved once per dialog and reused for every existence check.
            _revitServerManager = ClassFactory.Resolve<IRevitServerManager>();

            // The same title is shown on the dialog caption and on the wizard control.
            Text = wizardControlText;
            _wizardControl.Text = wizardControlText;
            _labelMappingCompleteInstructions.Text = mappingCompleteText;
            _rootFolder = rootFolder;
        }

        #region Common Properties

        /// <summary>
        /// This is read from the radio button rather than stored, so it always matches the UI.
        /// MappedFolder and UpdateFolderMappingNextButtonState both branch on it.
        /// </summary>
        public bool IsFileSystemMapping
        {
            get { return _radioButtonFileSystemFolder.Checked; }
        }

        public string MappedFolder
        {
            // Only the box for the selected option is read, and it is trimmed. Text left in the
            // other, disabled box is ignored.
            get { return IsFileSystemMapping ? _textBoxFileSystemFolder.Text.Trim() : _textBoxRevitServerFolder.Text.Trim(); }
        }

        /// <summary>
        /// The value is trimmed, so "  Projects/A  " becomes "Projects/A". That trimmed value is
        /// what PageValidating looks up and what the summary page shows.
        /// </summary>
        public string VaultFolder
        {
            get { return _textBoxVaultFolder.Text.Trim(); }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// A switch raises CheckedChanged on both radio buttons, so this update runs twice. It only
        /// recomputes state from the controls, so repeating it has no extra effect.
        /// </summary>
        private void _radioButtonFileSystemFolder_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateFolderMappingControlsState();
        }

        private void _radioButtonRevitServerFolder_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateFolderMappingControlsState();
        }

        private void _buttonSelectFileSystemFolder_Click(object sender, System.EventArgs e)
        {
            // Each click builds a new browser rooted at the desktop, with the new-folder button
            // shown.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = Resources.Resources.MapFileSystemFolderSelectFolderDescriptionText;
            folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Desktop;
            folderBrowserDialog.ShowNewFolderButton = true;
            // The browser starts at the current path only when that path exists. Otherwise it
            // opens at the desktop root.
            if (!string.IsNullOrWhiteSpace(_textBoxFileSystemFolder.Text)
                && System.IO.Directory.Exists(_textBoxFileSystemFolder.Text))
            {
                folderBrowserDialog.SelectedPath = _textBoxFileSystemFolder.Text;
            }

            // Cancelling, or returning an empty selection, leaves the current text unchanged.
            if (System.Windows.Forms.DialogResult.OK == folderBrowserDialog.ShowDialog()
                && !string.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath))
                _textBoxFileSystemFolder.Text = folderBrowserDialog.SelectedPath;
        }

        private void _buttonRevitServerFolder_Click(object sender, System.EventArgs e)
        {
            // Any OK result is copied into the box. Setting Text fires TextChanged, which
            // recomputes the folder page's Next button.
            SelectRevitServerFolder selectRevitServerFolderDialog = new SelectRevitServerFolder();
            if (System.Windows.Forms.DialogResult.OK == selectRevitServerFolderDialog.ShowDialog())
                _textBoxRevitServerFolder.Text = selectRevitServerFolderDialog.SelectedFolder;
        }

        private void _buttonVaultFolder_Click(object sender, System.EventArgs e)
        {
            // SelectVaultFolder returns the picked folder's full name, or null when the picker is
            // not closed with OK.
            var vaultFolder = SelectVaultFolder();
            // A null result from a cancelled selection keeps whatever the user already typed.
            if (!string.IsNullOrWhiteSpace(vaultFolder))
                _textBoxVaultFolder.Text = vaultFolder;
        }

        /// <summary>
        /// The text-changed handlers only toggle AllowNext. No existence check runs while the user
        /// types.
        /// </summary>
        private void _textBoxFileSystemFolder_TextChanged(object sender, System.EventArgs e)
        {
            UpdateFolderMappingNextButtonState();
        }

        private void _textBoxRevitServerFolder_TextChanged(object sender, System.EventArgs e)
        {
            UpdateFolderMappingNextButtonState();
        }

        private void _textBoxVaultFolder_TextChanged(object sender, System.EventArgs e)
        {
            UpdateVaultFolderNextButtonState();
        }

        private void _wizardPageWelcome_PageValidating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
        {
            // The folder page's Next button is re-evaluated on leaving the welcome page, so it
            // reflects whatever text the constructors placed in the boxes.
            UpdateFolderMappingNextButtonState();
        }

        private void _wizardPageFolderLocation_PageValidating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
        {
            // Both branches test the trimmed MappedFolder, so "  C:\Models " is checked as
            // "C:\Models".
            if (IsFileSystemMapping)
            {
                // Directory.Exists returns false for an empty path and for a path that exists as a
                // file, so either of these keeps the user on this page.
                if (!System.IO.Directory.Exists(MappedFolder))
                {
                    e.Valid = false;
                    e.ErrorText = Resources.Resources.MappedFileSystemFolderDoesNotExistErrorMessage;
                }
            }
            else
            {
                // A server path must pass both the prefix test and a subfolder listing, so a
                // non-prefixed path fails before the server is queried.
                if (!RevitServerFolderExists(MappedFolder))
                {
                    e.Valid = false;
                    e.ErrorText = Resources.Resources.MappedRevitServerFolderDoesNotExistErrorMessage;
                }
            }
            // This refreshes the repository page's Next button before it is shown. The edit
            // constructor fills its text box before that page exists in the flow, so without this
            // the button could keep a stale state.
            UpdateVaultFolderNextButtonState();
        }

        private void _wizardPageVaultFolder_PageValidating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
        {
            // Going back skips the repository check, so the user can return to the folder page
            // even when the repository path is empty or wrong.
            if (e.Direction == Direction.Backward)
                return;

            // The true default is always overwritten. Any exception from resolving the service or
            // from GetFolder counts as a missing folder.
            bool folderExists = true;
            try
            {
                var folder = ClassFactory.Resolve<IVaultFolder>().GetFolder(VaultFolder);
                folderExists = null != folder;
            }
            catch
            {
                folderExists = false;
            }

            if (!folderExists)
            {
                e.Valid = false;
                e.ErrorText = Resources.Resources.MappedVaultFolderDoesNotExistErrorMessage;
            }
            else
            {
                // The summary labels are written only after a successful forward check, so the
                // completion page shows exactly the values that were validated.
                _labelMappingCompletedMappedFolderValue.Text = MappedFolder;
                _labelMappingCompletedVaultFolderValue.Text = VaultFolder;
            }
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Each text box and browse button follows its own radio button. Next is then recomputed,
        /// because the box that counts may have changed.
        /// </summary>
        private void UpdateFolderMappingControlsState()
        {
            _textBoxFileSystemFolder.Enabled = _radioButtonFileSystemFolder.Checked;
            _buttonFileSystemFolder.Enabled = _radioButtonFileSystemFolder.Checked;
            _textBoxRevitServerFolder.Enabled = _radioButtonRevitServerFolder.Checked;
            _buttonRevitServerFolder.Enabled = _radioButtonRevitServerFolder.Checked;
            UpdateFolderMappingNextButtonState();
        }

        private void UpdateFolderMappingNextButtonState()
        {
            // This checks the raw, untrimmed text. Whitespace alone is rejected here, and
            // existence is checked later in PageValidating.
            if (IsFileSystemMapping)
                _wizardPageFolderLocation.AllowNext = !string.IsNullOrWhiteSpace(_textBoxFileSystemFolder.Text);
            else
                _wizardPageFolderLocation.AllowNext = !string.IsNullOrWhiteSpace(_textBoxRevitServerFolder.Text);
        }

        /// <summary>
        /// The repository page's Next follows only whether its box is blank. Existence is tested in
        /// _wizardPageVaultFolder_PageValidating.
        /// </summary>
        private void UpdateVaultFolderNextButtonState()
        {
            _wizardPageVaultFolder.AllowNext = !string.IsNullOrWhiteSpace(_textBoxVaultFolder.Text);
        }

        private bool RevitServerFolderExists(string folder)
        {
            if (!folder.StartsWith(RSNPREFIX))
                return false;

            try
            {
                // The folder counts as existing when listing its direct subfolders returns any
                // collection, even an empty one. Only a null result or an exception counts as
                // missing.
                return null != _revitServerManager.GetDirectSubFolders(folder);
            }
            catch { }

            // This is reached only when the listing throws. The empty catch turns that into "does
            // not exist".
            return false;
        }

        private string SelectVaultFolder()
        {
            // The picker is rooted at the folder given to the constructor, and the next line lets
            // the user create a new folder from it.
            global::Connectivity.Explorer.Document.SelectFolderDialog selectFolderDialog = new global::Connectivity.Explorer.Document.SelectFolderDialog(_rootFolder);
            selectFolderDialog.EnableNewFolder();
            string selectedFolder = null;
            if (System.Windows.Forms.DialogResult.OK == selectFolderDialog.ShowDialog())
                selectedFolder = selectFolderDialog.SelectedFolder.FullName;
            return selectedFolder;
        }

        #endregion

        #region Designer Code
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The wizard's page order is welcome, folder location, repository folder, then completion.
        /// It comes from Pages.AddRange in InitializeComponent, not from the order of these
        /// declarations or of Controls.Add.
        /// </summary>
        private DevExpress.XtraWizard.WizardControl _wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage _wizardPageWelcome;
        /// <summary>
        /// The folder page has AllowBack set to false in the designer, so its PageValidating
        /// handler runs when the user moves on from it.
        /// </summary>
        private DevExpress.XtraWizard.WizardPage _wizardPageFolderLocation;
        private DevExpress.XtraWizard.CompletionWizardPage _wizardPageComplete;
        private System.Windows.Forms.Label _labelWelcomeWizardOverview;
        private System.Windows.Forms.Label _labelFolderMappingInstructions;
        private System.Windows.Forms.Button _buttonRevitServerFolder;
        private System.Windows.Forms.TextBox _textBoxRevitServerFolder;
        private System.Windows.Forms.RadioButton _radioButtonRevitServerFolder;
        private System.Windows.Forms.Button _buttonFileSystemFolder;
        private System.Windows.Forms.TextBox _textBoxFileSystemFolder;
        private System.Windows.Forms.RadioButton _radioButtonFileSystemFolder;
        /// <summary>
        /// This page allows Back, which is why its validating handler checks the direction.
        /// </summary>
        private DevExpress.XtraWizard.WizardPage _wizardPageVaultFolder;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanelVaultFolder;
        private System.Windows.Forms.Button _buttonVaultFolder;
        private System.Windows.Forms.Label _labelVaultFolderInstructions;
        private System.Windows.Forms.TextBox _textBoxVaultFolder;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanelMappingComplete;
        private System.Windows.Forms.Label _labelMappingCompleteInstructions;
        private System.Windows.Forms.Label _labelMappingCompletedMappedFolder;
        private System.Windows.Forms.Label _labelMappingCompletedVaultFolder;
        private System.Windows.Forms.Label _labelMappingCompletedMappedFolderValue;
        private System.Windows.Forms.Label _labelMappingCompletedVaultFolderValue;

        /// <summary>
        /// Designer-created components are released only on an explicit dispose. The base dialog
        /// then disposes the wizard and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingWizard));
            this._wizardControl = new DevExpress.XtraWizard.WizardControl();
            this._wizardPageWelcome = new DevExpress.XtraWizard.WelcomeWizardPage();
            this._labelWelcomeWizardOverview = new System.Windows.Forms.Label();
            this._wizardPageFolderLocation = new DevExpress.XtraWizard.WizardPage();
            this._labelFolderMappingInstructions = new System.Windows.Forms.Label();
            this._buttonRevitServerFolder = new System.Windows.Forms.Button();
            this._textBoxRevitServerFolder = new System.Windows.Forms.TextBox();
            this._radioButtonRevitServerFolder = new System.Windows.Forms.RadioButton();
            this._buttonFileSystemFolder = new System.Windows.Forms.Button();
            this._textBoxFileSystemFolder = new System.Windows.Forms.TextBox();
            this._radioButtonFileSystemFolder = new System.Windows.Forms.RadioButton();
            this._wizardPageComplete = new DevExpress.XtraWizard.CompletionWizardPage();
            this._tableLayoutPanelMappingComplete = new System.Windows.Forms.TableLayoutPanel();
            this._labelMappingCompleteInstructions = new System.Windows.Forms.Label();
            this._labelMappingCompletedMappedFolder = new System.Windows.Forms.Label();
            this._labelMappingCompletedVaultFolder = new System.Windows.Forms.Label();
            this._labelMappingCompletedMappedFolderValue = new System.Windows.Forms.Label();
            this._labelMappingCompletedVaultFolderValue = new System.Windows.Forms.Label();
            this._wizardPageVaultFolder = new DevExpress.XtraWizard.WizardPage();
            this._tableLayoutPanelVaultFolder = new System.Windows.Forms.TableLayoutPanel();
            this._buttonVaultFolder = new System.Windows.Forms.Button();
            this._labelVaultFolderInstructions = new System.Windows.Forms.Label();
            this._textBoxVaultFolder = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this._wizardControl)).BeginInit();
            this._wizardControl.SuspendLayout();
            this._wizardPageWelcome.SuspendLayout();
            this._wizardPageFolderLocation.SuspendLayout();
            this._wizardPageComplete.SuspendLayout();
            this._tableLayoutPanelMappingComplete.SuspendLayout();
            this._wizardPageVaultFolder.SuspendLayout();
            this._tableLayoutPanelVaultFolder.SuspendLayout();
            this.SuspendLayout();
            //
            // _wizardControl
            //
            this._wizardControl.Controls.Add(this._wizardPageWelcome);
            this._wizardControl.Controls.Add(this._wizardPageFolderLocation);
            this._wizardControl.Controls.Add(this._wizardPageComplete);
            this._wizardControl.Controls.Add(this._wizardPageVaultFolder);
            resources.ApplyResources(this._wizardControl, "_wizardControl");
            this._wizardControl.ImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._wizardControl.Name = "_wizardControl";
            this._wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this._wizardPageWelcome,
            this._wizardPageFolderLocation,
            this._wizardPageVaultFolder,
            this._wizardPageComplete});
            this._wizardControl.ShowHeaderImage = true;
            //
            // _wizardPageWelcome
            //
            this._wizardPageWelcome.AllowBack = false;
            this._wizardPageWelcome.Controls.Add(this._labelWelcomeWizardOverview);
            resources.ApplyResources(this._wizardPageWelcome, "_wizardPageWelcome");
            this._wizardPageWelcome.Name = "_wizardPageWelcome";
            this._wizardPageWelcome.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this._wizardPageWelcome_PageValidating);
            //
            // _labelWelcomeWizardOverview
            //
            resources.ApplyResources(this._labelWelcomeWizardOverview, "_labelWelcomeWizardOverview");
            this._labelWelcomeWizardOverview.Name = "_labelWelcomeWizardOverview";
            //
            // _wizardPageFolderLocation
            //
            this._wizardPageFolderLocation.AllowBack = false;
            this._wizardPageFolderLocation.Controls.Add(this._labelFolderMappingInstructions);
            this._wizardPageFolderLocation.Controls.Add(this._buttonRevitServerFolder);
            this._wizardPageFolderLocation.Controls.Add(this._textBoxRevitServerFolder);
            this._wizardPageFolderLocation.Controls.Add(this._radioButtonRevitServerFolder);
            this._wizardPageFolderLocation.Controls.Add(this._buttonFileSystemFolder);
            this._wizardPageFolderLocation.Controls.Add(this._textBoxFileSystemFolder);
            this._wizardPageFolderLocation.Controls.Add(this._radioButtonFileSystemFolder);
            resources.ApplyResources(this._wizardPageFolderLocation, "_wizardPageFolderLocation");
            this._wizardPageFolderLocation.Name = "_wizardPageFolderLocation";
            this._wizardPageFolderLocation.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this._wizardPageFolderLocation_PageValidating);
            //
            // _labelFolderMappingInstructions
            //
            resources.ApplyResources(this._labelFolderMappingInstructions, "_labelFolderMappingInstructions");
            this._labelFolderMappingInstructions.Name = "_labelFolderMappingInstructions";
            //
            // _buttonRevitServerFolder
            //
            resources.ApplyResources(this._buttonRevitServerFolder, "_buttonRevitServerFolder");
            this._buttonRevitServerFolder.Name = "_buttonRevitServerFolder";
            this.m_helpProviderDialog.SetShowHelp(this._buttonRevitServerFolder, ((bool)(resources.GetObject("_buttonRevitServerFolder.ShowHelp"))));
            this._buttonRevitServerFolder.UseVisualStyleBackColor = true;
            this._buttonRevitServerFolder.Click += new System.EventHandler(this._buttonRevitServerFolder_Click);
            //
            // _textBoxRevitServerFolder
            //
            resources.ApplyResources(this._textBoxRevitServerFolder, "_textBoxRevitServerFolder");
            this._textBoxRevitServerFolder.Name = "_textBoxRevitServerFolder";
            this.m_helpProviderDialog.SetShowHelp(this._textBoxRevitServerFolder, ((bool)(resources.GetObject("_textBoxRevitServerFolder.ShowHelp"))));
            this._textBoxRevitServerFolder.TextChanged += new System.EventHandler(this._textBoxRevitServerFolder_TextChanged);
            //
            // _radioButtonRevitServerFolder
            //
            resources.ApplyResources(this._radioButtonRevitServerFolder, "_radioButtonRevitServerFolder");
            this._radioButtonRevitServerFolder.Name = "_radioButtonRevitServerFolder";
            this.m_helpProviderDialog.SetShowHelp(this._radioButtonRevitServerFolder, ((bool)(resources.GetObject("_radioButtonRevitServerFolder.ShowHelp"))));
            this._radioButtonRevitServerFolder.UseVisualStyleBackColor = true;
            this._radioButtonRevitServerFolder.CheckedChanged += new System.EventHandler(this._radioButtonRevitServerFolder_CheckedChanged);
            //
            // _buttonFileSystemFolder
            //
            resources.ApplyResources(this._buttonFileSystemFolder, "_buttonFileSystemFolder");
            this._buttonFileSystemFolder.Name = "_buttonFileSystemFolder";
            this._buttonFileSystemFolder.UseVisualStyleBackColor = true;
            this._buttonFileSystemFolder.Click += new System.EventHandler(this._buttonSelectFileSystemFolder_Click);
            //
            // _textBoxFileSystemFolder
            //
            resources.ApplyResources(this._textBoxFileSystemFolder, "_textBoxFileSystemFolder");
            this._textBoxFileSystemFolder.Name = "_textBoxFileSystemFolder";
            this._textBoxFileSystemFolder.TextChanged += new System.EventHandler(this._textBoxFileSystemFolder_TextChanged);
            //
            // _radioButtonFileSystemFolder
            //
            resources.ApplyResources(this._radioButtonFileSystemFolder, "_radioButtonFileSystemFolder");
            this._radioButtonFileSystemFolder.Checked = true;
            this._radioButtonFileSystemFolder.Name = "_radioButtonFileSystemFolder";
            this._radioButtonFileSystemFolder.TabStop = true;
            this._radioButtonFileSystemFolder.UseVisualStyleBackColor = true;
            this._radioButtonFileSystemFolder.CheckedChanged += new System.EventHandler(this._radioButtonFileSystemFolder_CheckedChanged);
            //
            // _wizardPageComplete
            //
            this._wizardPageComplete.Controls.Add(this._tableLayoutPanelMappingComplete);
            resources.ApplyResources(this._wizardPageComplete, "_wizardPageComplete");
            this._wizardPageComplete.Name = "_wizardPageComplete";
            //
            // _tableLayoutPanelMappingComplete
            //
            resources.ApplyResources(this._tableLayoutPanelMappingComplete, "_tableLayoutPanelMappingComplete");
            this._tableLayoutPanelMappingComplete.Controls.Add(this._labelMappingCompleteInstructions, 0, 0);
            this._tableLayoutPanelMappingComplete.Controls.Add(this._labelMappingCompletedMappedFolder, 0, 1);
            this._tableLayoutPanelMappingComplete.Controls.Add(this._labelMappingCompletedVaultFolder, 0, 2);
            this._tableLayoutPanelMappingComplete.Controls.Add(this._labelMappingCompletedMappedFolderValue, 1, 1);
            this._tableLayoutPanelMappingComplete.Controls.Add(this._labelMappingCompletedVaultFolderValue, 1, 2);
            this._tableLayoutPanelMappingComplete.Name = "_tableLayoutPanelMappingComplete";
            //
            // _labelMappingCompleteInstructions
            //
            resources.ApplyResources(this._labelMappingCompleteInstructions, "_labelMappingCompleteInstructions");
            this._tableLayoutPanelMappingComplete.SetColumnSpan(this._labelMappingCompleteInstructions, 2);
            this._labelMappingCompleteInstructions.Name = "_labelMappingCompleteInstructions";
            //
            // _labelMappingCompletedMappedFolder
            //
            resources.ApplyResources(this._labelMappingCompletedMappedFolder, "_labelMappingCompletedMappedFolder");
            this._labelMappingCompletedMappedFolder.Name = "_labelMappingCompletedMappedFolder";
            //
            // _labelMappingCompletedVaultFolder
            //
            resources.ApplyResources(this._labelMappingCompletedVaultFolder, "_labelMappingCompletedVaultFolder");
            this._labelMappingCompletedVaultFolder.Name = "_labelMappingCompletedVaultFolder";
            this.m_helpProviderDialog.SetShowHelp(this._labelMappingCompletedVaultFolder, ((bool)(resources.GetObject("_labelMappingCompletedVaultFolder.ShowHelp"))));
            //
            // _labelMappingCompletedMappedFolderValue
            //
            resources.ApplyResources(this._labelMappingCompletedMappedFolderValue, "_labelMappingCompletedMappedFolderValue");
            this._labelMappingCompletedMappedFolderValue.Name = "_labelMappingCompletedMappedFolderValue";
            //
            // _labelMappingCompletedVaultFolderValue
            //
            resources.ApplyResources(this._labelMappingCompletedVaultFolderValue, "_labelMappingCompletedVaultFolderValue");
            this._labelMappingCompletedVaultFolderValue.Name = "_labelMappingCompletedVaultFolderValue";
            //
            // _wizardPageVaultFolder
            //
            this._wizardPageVaultFolder.Controls.Add(this._tableLayoutPanelVaultFolder);
            resources.ApplyResources(this._wizardPageVaultFolder, "_wizardPageVaultFolder");
            this._wizardPageVaultFolder.Name = "_wizardPageVaultFolder";
            this._wizardPageVaultFolder.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this._wizardPageVaultFolder_PageValidating);
            //
            // _tableLayoutPanelVaultFolder
            //
            resources.ApplyResources(this._tableLayoutPanelVaultFolder, "_tableLayoutPanelVaultFolder");
            this._tableLayoutPanelVaultFolder.Controls.Add(this._buttonVaultFolder, 1, 1);
            this._tableLayoutPanelVaultFolder.Controls.Add(this._labelVaultFolderInstructions, 0, 0);
            this._tableLayoutPanelVaultFolder.Controls.Add(this._textBoxVaultFolder, 0, 1);
            this._tableLayoutPanelVaultFolder.Name = "_tableLayoutPanelVaultFolder";
            //
            // _buttonVaultFolder
            //
            resources.ApplyResources(this._buttonVaultFolder, "_buttonVaultFolder");
            this._buttonVaultFolder.Name = "_buttonVaultFolder";
            this.m_helpProviderDialog.SetShowHelp(this._buttonVaultFolder, ((bool)(resources.GetObject("_buttonVaultFolder.ShowHelp"))));
            this._buttonVaultFolder.UseVisualStyleBackColor = true;
            this._buttonVaultFolder.Click += new System.EventHandler(this._buttonVaultFolder_Click);
            //
            // _labelVaultFolderInstructions
            //
            resources.ApplyResources(this._labelVaultFolderInstructions, "_labelVaultFolderInstructions");
            this._tableLayoutPanelVaultFolder.SetColumnSpan(this._labelVaultFolderInstructions, 2);
            this._labelVaultFolderInstructions.Name = "_labelVaultFolderInstructions";
            //
            // _textBoxVaultFolder
            //
            resources.ApplyResources(this._textBoxVaultFolder, "_textBoxVaultFolder");
            this._textBoxVaultFolder.Name = "_textBoxVaultFolder";
            this._textBoxVaultFolder.TextChanged += new System.EventHandler(this._textBoxVaultFolder_TextChanged);
            //
            // MappingWizard
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._wizardControl);
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "MappingWizard";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this._wizardControl)).EndInit();
            this._wizardControl.ResumeLayout(false);
            this._wizardPageWelcome.ResumeLayout(false);
            this._wizardPageFolderLocation.ResumeLayout(false);
            this._wizardPageFolderLocation.PerformLayout();
            this._wizardPageComplete.ResumeLayout(false);
            this._tableLayoutPanelMappingComplete.ResumeLayout(false);
            this._tableLayoutPanelMappingComplete.PerformLayout();
            this._wizardPageVaultFolder.ResumeLayout(false);
            this._tableLayoutPanelVaultFolder.ResumeLayout(false);
            this._tableLayoutPanelVaultFolder.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
