/*
 * A modal options dialog that shows the stored add-in options as check boxes and writes them back
 * when the user presses OK. The two-argument constructor runs InitializeComponent, records the
 * base-vault and job-server flags, and hides the base-vault-only controls. It also seeds the
 * check-out suppression flag from application preferences. Load then copies the option stores into
 * the check boxes. The option buttons open sub-dialogs, and the suppression buttons pass both
 * flags on to them. OK writes the check boxes back and saves the preferences, while Cancel reloads
 * them; callers can read IsExcludePathChanged after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using Autodesk.DataManagement.Addin.Framework;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Forms.Internal;



using Connectivity.ClientShared.Doc.Presentation.API.Dialogs;
using Autodesk.DataManagement.Addin.Vault;
using Connectivity.ClientShared.Doc.API.RevisionBlock;

namespace Connectivity.Inventor.Forms
{
    using Connectivity.Common;
    using Connectivity.ClientShared.Doc.API.ExcludePaths;
    using Connectivity.ClientShared.Doc.Presentation.API.Dialogs;
    using Connectivity.Explorer.Framework;

    /// <summary>
    /// Summary description for OptionDlg.
    /// </summary>
    public class OptionDlg : XtraCommonDialog
    {
        /// <summary>
        /// The form's AcceptButton, so pressing Enter raises its Click handler and takes the
        /// save-and-close path.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton m_okBtn;
        /// <summary>
        /// The form's CancelButton with DialogResult.Cancel, so Escape runs the same handler and
        /// reloads the preferences.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton m_cancelBtn;
        /// <summary>
        /// Its designer image is replaced in the constructor by one from the shared image
        /// resources.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton m_helpBtn;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Holds five pairs, each a check box and its Options button; a pair's button is enabled
        /// only while its check box is checked.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl m_suppressionGroupBox;
        private DevExpress.XtraEditors.SimpleButton m_undoCheckOutBtn;
        private DevExpress.XtraEditors.SimpleButton m_checkOutOpenBtn;
        private DevExpress.XtraEditors.SimpleButton m_checkOutBtn;
        private DevExpress.XtraEditors.SimpleButton m_checkInCloseBtn;
        private DevExpress.XtraEditors.SimpleButton m_checkInBtn;
        /// <summary>
        /// Each suppression check box is loaded from its own option store in Load and written back
        /// only in SaveOptionSettings.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit m_undoCheckOutCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_checkOutOpenCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_checkOutCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_checkInCloseCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_checkInCheckBox;
        /// <summary>
        /// Mirrors GeneralOptions.UseLargeStatusIcons; on save, the value is also copied to the
        /// Vault add-in entry options.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit m_largeIconsCheckBox;
        private DevExpress.XtraEditors.GroupControl m_optionsGroupBox;
        private System.Windows.Forms.Label m_promptsLabel;
        private DevExpress.XtraEditors.SimpleButton m_promptsBtn;
        /// <summary>
        /// Mirrors GeneralOptions.GFN4SpecialFiles and is hidden for a base vault. It is still
        /// saved in that case; since the hidden box cannot change, the stored value is written back
        /// unchanged.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit m_schemeForSpecialFileCheckBox;
        /// <summary>
        /// Hidden, together with its settings button, when the dialog is built for a base vault.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl m_revisionTableGroupBox;
        private DevExpress.XtraEditors.SimpleButton m_revisionTableSettings;
        private System.Windows.Forms.Label m_configRevisionTableLabel;
        /// <summary>
        /// Set only by the two-argument constructor; with the parameterless constructor it stays
        /// false. It is passed to every OptionSettingsDlg opened from this form.
        /// </summary>
        private bool m_bIsJobServerEnabled;
        /// <summary>
        /// Also set only by the two-argument constructor. It controls which controls are hidden and
        /// is passed to each OptionSettingsDlg.
        /// </summary>
        private bool m_bIsBaseVault;
        /// <summary>
        /// Unlike the revision table group, this group stays visible for every vault type.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl m_excludePathsGroupBox;
        private DevExpress.XtraEditors.SimpleButton m_excludePathsSettings;
        private System.Windows.Forms.Label m_excludePathsLabel;
        /// <summary>
        /// Load turns off this provider's help for the form, because F1 is routed to
        /// OptionDlg_HelpRequested instead.
        /// </summary>
        private HelpProvider m_helpProvider;
        /// <summary>
        /// Shared by the large-icons and special-file check boxes to show their tooltips.
        /// </summary>
        private DevExpress.Utils.ToolTipController m_toolTipController;

        /// <summary>
        /// Builds the controls only. It hides nothing, reads no preferences and leaves both vault
        /// flags false; the two-argument constructor chains to it.
        /// </summary>
        public OptionDlg()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Scale picture for high dpi resolution.
            m_helpBtn.ImageOptions.Image = ImageResources.GetImage(ImageResources.ImageIds16.Help);
            WindowUtilities.ScaleButtonImage(m_helpBtn);
        }

        /// <summary>
        /// Initialize option dialog with
        /// </summary>
        /// <param name="isBaseVault">is base vault</param>
        /// <param name="isJobServerEnabled">job server enable</param>
        public OptionDlg(bool isBaseVault, bool isJobServerEnabled)
            : this()
        {
            // The chained constructor has already run InitializeComponent, so the controls exist
            // and have their designer positions before HideControl moves them.
            m_bIsJobServerEnabled = isJobServerEnabled;
            m_bIsBaseVault = isBaseVault;
            // Base vaults hide the special-file naming option and the revision table group, and
            // the layout above them closes up.
            if (m_bIsBaseVault)
            {
                // The check box sits inside the options group box, so its gap closes inside that
                // box and in the form. The group box and the form each shrink by the same amount.
                HideControl(m_schemeForSpecialFileCheckBox);
                // This call measures positions after the first call has moved things, so the two
                // shifts add up. Example: if the first call moved the revision group up by 25
                // pixels, this call starts from that new Top.
                HideControl(m_revisionTableGroupBox);
            }
            // The check-out suppression flag lives in application preferences under
            // "CheckOutDialogOptions"/"Suppressed". It is copied into SuppressCheckOutDialog here
            // so the Load handler shows the stored value; a missing entry reads as false.
            bool checkOutSuppressed = false;
            // Reads a bool with a default of false. The other four suppression flags are read from
            // their own stores in Load instead.
            checkOutSuppressed = ApplicationPreferences.Get<bool>(
                "CheckOutDialogOptions",
                "Suppressed",
                false);
            SuppressCheckOutDialog.SuppressSetting = checkOutSuppressed;
            // Large icons become the default for every vault except a base vault.
            GeneralOptions.UseLargeIconByDefault = !isBaseVault;
        }

        /// <summary>
        /// Hides a control and shifts every later, non-bottom-anchored sibling up by its height
        /// plus top margin, at each level from its parent up to the form. It only works on the
        /// pixel positions set by InitializeComponent. Here it runs before Load, so the form is
        /// never shown with the gap.
        /// </summary>
        private void HideControl(System.Windows.Forms.Control hideCtrl)
        {
            // This function automatic arrange the following UI Controls' vertical position if the given control doesn't 
            // visible.
            hideCtrl.Visible = false;
            // The shift is the hidden control's height plus its top margin. Example: a 60-pixel
            // group box with a 3-pixel top margin moves every later sibling up by 63 pixels and
            // shrinks each enclosing container by 63.
            int currentTopOfCtrl = hideCtrl.Top;
            int ctrlMoveDistance = hideCtrl.Height + hideCtrl.Margin.Top;
            System.Windows.Forms.Control currContainer;
            // Walks from the hidden control's parent up to the top-level form, so each enclosing
            // container shrinks by the same distance and no empty gap is left at any level.
            for (currContainer = hideCtrl.Parent; currContainer != null; currContainer = currContainer.Parent)
            {
                // The hidden control is itself among its parent's controls; the explicit identity
                // test keeps it from being moved.
                foreach (System.Windows.Forms.Control currItem in currContainer.Controls)
                {
                    // Bottom-anchored controls are skipped because they already follow their
                    // container's bottom edge; moving them as well would shift them twice when the
                    // container shrinks.
                    bool bMoveAlongWithContainer = ((currItem.Anchor & System.Windows.Forms.AnchorStyles.Bottom) == System.Windows.Forms.AnchorStyles.Bottom);
                    // The control to be hide should not check.
                    if (currItem != hideCtrl
                        && currItem.Top > currentTopOfCtrl
                        && !bMoveAlongWithContainer)
                    {
                        // Only controls lying strictly below the hidden control move; controls
                        // above it or level with it keep their position.
                        currItem.Top -= ctrlMoveDistance;
                    }
                }
                // Converts the reference top into the next container's coordinates, so the "below"
                // test at the next level measures from the right place.
                currentTopOfCtrl += currContainer.Top;
                // The loop ends after the outermost container, the form, has been shrunk. Example:
                // a 22-pixel check box with a 3-pixel margin at Top 40, inside a group box at Top
                // 100. Siblings below 40 move up 25; the reference becomes 140, so form children
                // below 140 also move up 25. The group box and the form each shrink by 25.
                currContainer.Height -= ctrlMoveDistance;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on an explicit Dispose is the designer container released; in the finalizer
            // path only the base class cleans up.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs in both paths so the base form and its controls are released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each Options button is enabled only while its suppression box is checked. The same rule
        /// is applied again in the CheckedChanged handlers so the buttons follow later clicks.
        /// </summary>
        private void OptionDlg_Load(object sender, System.EventArgs e)
        {
            // Read the use large state check box work mode
            m_largeIconsCheckBox.Checked = GeneralOptions.UseLargeStatusIcons;
            // Loaded even when the check box is hidden for a base vault.
            m_schemeForSpecialFileCheckBox.Checked = GeneralOptions.GFN4SpecialFiles;
            // Read the check in suppression setting
            m_checkInCheckBox.Checked = SuppressCheckInDialog.SuppressSetting;
            // Control the Options button status
            if (m_checkInCheckBox.Checked == true)
            {
                m_checkInBtn.Enabled = true;
            }
            else
            {
                m_checkInBtn.Enabled = false;
            }

            // Read the check in close suppression setting
            m_checkInCloseCheckBox.Checked = SuppressCheckInDialogOnFileClose.SuppressSetting;
            // Control the Options button status
            if (m_checkInCloseCheckBox.Checked == true)
            {
                // The same Enabled-follows-Checked rule that the CheckedChanged handlers keep
                // after load.
                m_checkInCloseBtn.Enabled = true;
            }
            else
            {
                m_checkInCloseBtn.Enabled = false;
            }

            // Read the check out suppression setting
            m_checkOutCheckBox.Checked = SuppressCheckOutDialog.SuppressSetting;
            // Control the Options button status

            m_checkOutBtn.Enabled = m_checkOutCheckBox.Checked;

            // Read the check out in open suppression setting
            m_checkOutOpenCheckBox.Checked = SuppressCheckOutDialogOnFileOpen.SuppressSetting;
            // Control the Options button status
            if (m_checkOutOpenCheckBox.Checked == true)
            {
                m_checkOutOpenBtn.Enabled = true;
            }
            else
            {
                m_checkOutOpenBtn.Enabled = false;
            }

            // Read the undo check out suppression setting
            m_undoCheckOutCheckBox.Checked = SuppressUndoCheckOutDialog.SuppressSetting;
            // Control the Options button status
            if (m_undoCheckOutCheckBox.Checked == true)
            {
                m_undoCheckOutBtn.Enabled = true;
            }
            else
            {
                m_undoCheckOutBtn.Enabled = false;
            }

            // set thie help provider in order to support F1 help
            HelpNamespace = OptionHelpProvider.HelpNamespace;
            // The namespace, help type and keyword come from OptionHelpProvider and replace the
            // designer's empty HelpKeyword.
            this.HelpType = OptionHelpProvider.HelpType;
            this.HelpKeyword = OptionHelpProvider.OptionDlgHelpKeyword;
            // F1 is handled by OptionDlg_HelpRequested, which marks the request as handled, so the
            // help provider is told not to show help for the form as well.
            m_helpProvider.SetShowHelp(this, false);
            // Load runs once per form instance, before it is first shown, so the handler is
            // attached only once.
            this.HelpRequested += OptionDlg_HelpRequested;

            // The theme is applied last, after all control states are set.
            WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        /// <summary>
        /// Copies the checkbox states into the option stores. Only the OK handler calls this, so
        /// changes stay in the controls until OK is pressed.
        /// </summary>
        private void SaveOptionSettings()
        {
            // save user specified UI work mode
            GeneralOptions.UseLargeStatusIcons = m_largeIconsCheckBox.Checked;
            // The large-icon choice is also pushed to the Vault add-in entry options so both
            // places hold the same value.
            Autodesk.DataManagement.Addin.Vault.Entry.Options.UseLargeStatusIcons = GeneralOptions.UseLargeStatusIcons;
            // Written back even when the check box was hidden, which keeps the loaded value.
            GeneralOptions.GFN4SpecialFiles = m_schemeForSpecialFileCheckBox.Checked;

            // save user specified suppression setting
            SuppressCheckInDialog.SuppressSetting = m_checkInCheckBox.Checked;
            // Each suppression store gets its box's state directly; only the check-out flag goes
            // through application preferences.
            SuppressCheckInDialogOnFileClose.SuppressSetting = m_checkInCloseCheckBox.Checked;
            // Check-out suppression is written to application preferences rather than to
            // SuppressCheckOutDialog, matching where the constructor reads it.
            ApplicationPreferences.Set("CheckOutDialogOptions",
                "Suppressed"
                , m_checkOutCheckBox.Checked);

            // These writes happen before ApplicationPreferences.Save in the OK handler.
            SuppressCheckOutDialogOnFileOpen.SuppressSetting = m_checkOutOpenCheckBox.Checked;
            SuppressUndoCheckOutDialog.SuppressSetting = m_undoCheckOutCheckBox.Checked;
        }
        /// <summary>
        /// Designer-generated setup. Sizes, positions, captions and help flags come from the form's
        /// resource file, and HideControl later works from the positions applied here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionDlg));
            this.m_okBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_suppressionGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_undoCheckOutBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_checkOutOpenBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_checkOutBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_checkInCloseBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_checkInBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_undoCheckOutCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_checkOutOpenCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_checkOutCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_checkInCloseCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_checkInCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_largeIconsCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_optionsGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_promptsBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_promptsLabel = new System.Windows.Forms.Label();
            this.m_schemeForSpecialFileCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_helpProvider = new System.Windows.Forms.HelpProvider();
            this.m_revisionTableGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_revisionTableSettings = new DevExpress.XtraEditors.SimpleButton();
            this.m_configRevisionTableLabel = new System.Windows.Forms.Label();
            this.m_excludePathsGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_excludePathsSettings = new DevExpress.XtraEditors.SimpleButton();
            this.m_excludePathsLabel = new System.Windows.Forms.Label();
            this.m_suppressionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_undoCheckOutCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkOutOpenCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkOutCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkInCloseCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkInCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_largeIconsCheckBox.Properties)).BeginInit();
            this.m_optionsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeForSpecialFileCheckBox.Properties)).BeginInit();
            this.m_revisionTableGroupBox.SuspendLayout();
            this.m_excludePathsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_okBtn
            // 
            resources.ApplyResources(this.m_okBtn, "m_okBtn");
            this.m_okBtn.Name = "m_okBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_okBtn, ((bool)(resources.GetObject("m_okBtn.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_okBtn, ((bool)(resources.GetObject("m_okBtn.ShowHelp1"))));
            this.m_okBtn.Click += new System.EventHandler(this.m_okBtn_Click);
            // 
            // m_cancelBtn
            // 
            resources.ApplyResources(this.m_cancelBtn, "m_cancelBtn");
            this.m_cancelBtn.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelBtn.Name = "m_cancelBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelBtn, ((bool)(resources.GetObject("m_cancelBtn.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_cancelBtn, ((bool)(resources.GetObject("m_cancelBtn.ShowHelp1"))));
            this.m_cancelBtn.Click += new System.EventHandler(this.m_cancelBtn_Click);
            // 
            // m_helpBtn
            // 
            resources.ApplyResources(this.m_helpBtn, "m_helpBtn");
            this.m_helpBtn.ImageOptions.Image = global::Connectivity.Inventor.Forms.Resource.Help_16;
            this.m_helpBtn.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpBtn, ((bool)(resources.GetObject("m_helpBtn.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_helpBtn, ((bool)(resources.GetObject("m_helpBtn.ShowHelp1"))));
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // m_suppressionGroupBox
            // 
            this.m_suppressionGroupBox.Controls.Add(this.m_undoCheckOutBtn);
            this.m_suppressionGroupBox.Controls.Add(this.m_checkOutOpenBtn);
            this.m_suppressionGroupBox.Controls.Add(this.m_checkOutBtn);
            this.m_suppressionGroupBox.Controls.Add(this.m_checkInCloseBtn);
            this.m_suppressionGroupBox.Controls.Add(this.m_checkInBtn);
            this.m_suppressionGroupBox.Controls.Add(this.m_undoCheckOutCheckBox);
            this.m_suppressionGroupBox.Controls.Add(this.m_checkOutOpenCheckBox);
            this.m_suppressionGroupBox.Controls.Add(this.m_checkOutCheckBox);
            this.m_suppressionGroupBox.Controls.Add(this.m_checkInCloseCheckBox);
            this.m_suppressionGroupBox.Controls.Add(this.m_checkInCheckBox);
            this.m_suppressionGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Card;
            resources.ApplyResources(this.m_suppressionGroupBox, "m_suppressionGroupBox");
            this.m_suppressionGroupBox.Name = "m_suppressionGroupBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_suppressionGroupBox, ((bool)(resources.GetObject("m_suppressionGroupBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_suppressionGroupBox, ((bool)(resources.GetObject("m_suppressionGroupBox.ShowHelp1"))));
            this.m_suppressionGroupBox.TabStop = false;
            // 
            // m_undoCheckOutBtn
            // 
            resources.ApplyResources(this.m_undoCheckOutBtn, "m_undoCheckOutBtn");
            this.m_undoCheckOutBtn.Name = "m_undoCheckOutBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_undoCheckOutBtn, ((bool)(resources.GetObject("m_undoCheckOutBtn.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_undoCheckOutBtn, ((bool)(resources.GetObject("m_undoCheckOutBtn.ShowHelp1"))));
            this.m_undoCheckOutBtn.Click += new System.EventHandler(this.m_undoCheckOutBtn_Click);
            // 
            // m_checkOutOpenBtn
            // 
            resources.ApplyResources(this.m_checkOutOpenBtn, "m_checkOutOpenBtn");
            this.m_checkOutOpenBtn.Name = "m_checkOutOpenBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_checkOutOpenBtn, ((bool)(resources.GetObject("m_checkOutOpenBtn.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_checkOutOpenBtn, ((bool)(resources.GetObject("m_checkOutOpenBtn.ShowHelp1"))));
            this.m_checkOutOpenBtn.Click += new System.EventHandler(this.m_checkOutOpenBtn_Click);
            // 
            // m_checkOutBtn
            // 
            resources.ApplyResources(this.m_checkOutBtn, "m_checkOutBtn");
            this.m_checkOutBtn.Name = "m_checkOutBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_checkOutBtn, ((bool)(resources.GetObject("m_checkOutBtn.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_checkOutBtn, ((bool)(resources.GetObject("m_checkOutBtn.ShowHelp1"))));
            this.m_checkOutBtn.Click += new System.EventHandler(this.m_checkOutBtn_Click);
            // 
            // m_checkInCloseBtn
            // 
            resources.ApplyResources(this.m_checkInCloseBtn, "m_checkInCloseBtn");
            this.m_checkInCloseBtn.Name = "m_checkInCloseBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_checkInCloseBtn, ((bool)(resources.GetObject("m_checkInCloseBtn.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_checkInCloseBtn, ((bool)(resources.GetObject("m_checkInCloseBtn.ShowHelp1"))));
            this.m_checkInCloseBtn.Click += new System.EventHandler(this.m_checkInCloseBtn_Click);
            // 
            // m_checkInBtn
            // 
            resources.ApplyResources(this.m_checkInBtn, "m_checkInBtn");
            this.m_checkInBtn.Name = "m_checkInBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_checkInBtn, ((bool)(resources.GetObject("m_checkInBtn.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_checkInBtn, ((bool)(resources.GetObject("m_checkInBtn.ShowHelp1"))));
            this.m_checkInBtn.Click += new System.EventHandler(this.m_checkInBtn_Click);
            // 
            // m_undoCheckOutCheckBox
            // 
            resources.ApplyResources(this.m_undoCheckOutCheckBox, "m_undoCheckOutCheckBox");
            this.m_undoCheckOutCheckBox.Name = "m_undoCheckOutCheckBox";
            this.m_undoCheckOutCheckBox.Properties.AutoWidth = true;
            this.m_undoCheckOutCheckBox.Properties.Caption = resources.GetString("m_undoCheckOutCheckBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_undoCheckOutCheckBox, ((bool)(resources.GetObject("m_undoCheckOutCheckBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_undoCheckOutCheckBox, ((bool)(resources.GetObject("m_undoCheckOutCheckBox.ShowHelp1"))));
            this.m_undoCheckOutCheckBox.CheckedChanged += new System.EventHandler(this.m_undoCheckOutCheckBox_CheckedChanged);
            // 
            // m_checkOutOpenCheckBox
            // 
            resources.ApplyResources(this.m_checkOutOpenCheckBox, "m_checkOutOpenCheckBox");
            this.m_checkOutOpenCheckBox.Name = "m_checkOutOpenCheckBox";
            this.m_checkOutOpenCheckBox.Properties.AutoWidth = true;
            this.m_checkOutOpenCheckBox.Properties.Caption = resources.GetString("m_checkOutOpenCheckBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_checkOutOpenCheckBox, ((bool)(resources.GetObject("m_checkOutOpenCheckBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_checkOutOpenCheckBox, ((bool)(resources.GetObject("m_checkOutOpenCheckBox.ShowHelp1"))));
            this.m_checkOutOpenCheckBox.CheckedChanged += new System.EventHandler(this.m_checkOutOpenCheckBox_CheckedChanged);
            // 
            // m_checkOutCheckBox
            // 
            resources.ApplyResources(this.m_checkOutCheckBox, "m_checkOutCheckBox");
            this.m_checkOutCheckBox.Name = "m_checkOutCheckBox";
            this.m_checkOutCheckBox.Properties.AutoWidth = true;
            this.m_checkOutCheckBox.Properties.Caption = resources.GetString("m_checkOutCheckBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_checkOutCheckBox, ((bool)(resources.GetObject("m_checkOutCheckBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_checkOutCheckBox, ((bool)(resources.GetObject("m_checkOutCheckBox.ShowHelp1"))));
            this.m_checkOutCheckBox.CheckedChanged += new System.EventHandler(this.m_checkOutCheckBox_CheckedChanged);
            // 
            // m_checkInCloseCheckBox
            // 
            resources.ApplyResources(this.m_checkInCloseCheckBox, "m_checkInCloseCheckBox");
            this.m_checkInCloseCheckBox.Name = "m_checkInCloseCheckBox";
            this.m_checkInCloseCheckBox.Properties.AutoWidth = true;
            this.m_checkInCloseCheckBox.Properties.Caption = resources.GetString("m_checkInCloseCheckBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_checkInCloseCheckBox, ((bool)(resources.GetObject("m_checkInCloseCheckBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_checkInCloseCheckBox, ((bool)(resources.GetObject("m_checkInCloseCheckBox.ShowHelp1"))));
            this.m_checkInCloseCheckBox.CheckedChanged += new System.EventHandler(this.m_checkInCloseCheckBox_CheckedChanged);
            // 
            // m_checkInCheckBox
            // 
            resources.ApplyResources(this.m_checkInCheckBox, "m_checkInCheckBox");
            this.m_checkInCheckBox.Name = "m_checkInCheckBox";
            this.m_checkInCheckBox.Properties.AutoWidth = true;
            this.m_checkInCheckBox.Properties.Caption = resources.GetString("m_checkInCheckBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_checkInCheckBox, ((bool)(resources.GetObject("m_checkInCheckBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_checkInCheckBox, ((bool)(resources.GetObject("m_checkInCheckBox.ShowHelp1"))));
            this.m_checkInCheckBox.CheckedChanged += new System.EventHandler(this.m_checkInCheckBox_CheckedChanged);
            // 
            // m_largeIconsCheckBox
            // 
            resources.ApplyResources(this.m_largeIconsCheckBox, "m_largeIconsCheckBox");
            this.m_largeIconsCheckBox.Name = "m_largeIconsCheckBox";
            this.m_largeIconsCheckBox.Properties.AutoWidth = true;
            this.m_largeIconsCheckBox.Properties.Caption = resources.GetString("m_largeIconsCheckBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_largeIconsCheckBox, ((bool)(resources.GetObject("m_largeIconsCheckBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_largeIconsCheckBox, ((bool)(resources.GetObject("m_largeIconsCheckBox.ShowHelp1"))));
            this.m_largeIconsCheckBox.ToolTip = resources.GetString("m_largeIconsCheckBox.ToolTip");
            this.m_largeIconsCheckBox.ToolTipController = this.m_toolTipController;
            // 
            // m_optionsGroupBox
            // 
            this.m_optionsGroupBox.Controls.Add(this.m_promptsBtn);
            this.m_optionsGroupBox.Controls.Add(this.m_promptsLabel);
            this.m_optionsGroupBox.Controls.Add(this.m_schemeForSpecialFileCheckBox);
            this.m_optionsGroupBox.Controls.Add(this.m_largeIconsCheckBox);
            this.m_optionsGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Card;
            resources.ApplyResources(this.m_optionsGroupBox, "m_optionsGroupBox");
            this.m_optionsGroupBox.Name = "m_optionsGroupBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_optionsGroupBox, ((bool)(resources.GetObject("m_optionsGroupBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_optionsGroupBox, ((bool)(resources.GetObject("m_optionsGroupBox.ShowHelp1"))));
            this.m_optionsGroupBox.TabStop = false;
            // 
            // m_promptsBtn
            // 
            resources.ApplyResources(this.m_promptsBtn, "m_promptsBtn");
            this.m_promptsBtn.Name = "m_promptsBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_promptsBtn, ((bool)(resources.GetObject("m_promptsBtn.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_promptsBtn, ((bool)(resources.GetObject("m_promptsBtn.ShowHelp1"))));
            this.m_promptsBtn.Click += new System.EventHandler(this.m_promptsBtn_Click);
            // 
            // m_promptsLabel
            // 
            resources.ApplyResources(this.m_promptsLabel, "m_promptsLabel");
            this.m_promptsLabel.Name = "m_promptsLabel";
            this.m_helpProvider.SetShowHelp(this.m_promptsLabel, ((bool)(resources.GetObject("m_promptsLabel.ShowHelp"))));
            this.m_helpProviderDialog.SetShowHelp(this.m_promptsLabel, ((bool)(resources.GetObject("m_promptsLabel.ShowHelp1"))));
            // 
            // m_schemeForSpecialFileCheckBox
            // 
            resources.ApplyResources(this.m_schemeForSpecialFileCheckBox, "m_schemeForSpecialFileCheckBox");
            this.m_schemeForSpecialFileCheckBox.Name = "m_schemeForSpecialFileCheckBox";
            this.m_schemeForSpecialFileCheckBox.Properties.AutoWidth = true;
            this.m_schemeForSpecialFileCheckBox.Properties.Caption = resources.GetString("m_schemeForSpecialFileCheckBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_schemeForSpecialFileCheckBox, ((bool)(resources.GetObject("m_schemeForSpecialFileCheckBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_schemeForSpecialFileCheckBox, ((bool)(resources.GetObject("m_schemeForSpecialFileCheckBox.ShowHelp1"))));
            this.m_schemeForSpecialFileCheckBox.ToolTip = resources.GetString("m_schemeForSpecialFileCheckBox.ToolTip");
            this.m_schemeForSpecialFileCheckBox.ToolTipController = this.m_toolTipController;
            // 
            // m_revisionTableGroupBox
            // 
            this.m_revisionTableGroupBox.Controls.Add(this.m_revisionTableSettings);
            this.m_revisionTableGroupBox.Controls.Add(this.m_configRevisionTableLabel);
            this.m_revisionTableGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Card;
            resources.ApplyResources(this.m_revisionTableGroupBox, "m_revisionTableGroupBox");
            this.m_revisionTableGroupBox.Name = "m_revisionTableGroupBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_revisionTableGroupBox, ((bool)(resources.GetObject("m_revisionTableGroupBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_revisionTableGroupBox, ((bool)(resources.GetObject("m_revisionTableGroupBox.ShowHelp1"))));
            this.m_revisionTableGroupBox.TabStop = false;
            // 
            // m_revisionTableSettings
            // 
            resources.ApplyResources(this.m_revisionTableSettings, "m_revisionTableSettings");
            this.m_revisionTableSettings.Name = "m_revisionTableSettings";
            this.m_helpProvider.SetShowHelp(this.m_revisionTableSettings, ((bool)(resources.GetObject("m_revisionTableSettings.ShowHelp"))));
            this.m_helpProviderDialog.SetShowHelp(this.m_revisionTableSettings, ((bool)(resources.GetObject("m_revisionTableSettings.ShowHelp1"))));
            this.m_revisionTableSettings.Click += new System.EventHandler(this.m_revisionTableSettingsBtn_Click);
            // 
            // m_configRevisionTableLabel
            // 
            resources.ApplyResources(this.m_configRevisionTableLabel, "m_configRevisionTableLabel");
            this.m_configRevisionTableLabel.Name = "m_configRevisionTableLabel";
            this.m_helpProvider.SetShowHelp(this.m_configRevisionTableLabel, ((bool)(resources.GetObject("m_configRevisionTableLabel.ShowHelp"))));
            this.m_helpProviderDialog.SetShowHelp(this.m_configRevisionTableLabel, ((bool)(resources.GetObject("m_configRevisionTableLabel.ShowHelp1"))));
            // 
            // m_excludePathsGroupBox
            // 
            this.m_excludePathsGroupBox.Controls.Add(this.m_excludePathsSettings);
            this.m_excludePathsGroupBox.Controls.Add(this.m_excludePathsLabel);
            this.m_excludePathsGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Card;
            resources.ApplyResources(this.m_excludePathsGroupBox, "m_excludePathsGroupBox");
            this.m_excludePathsGroupBox.Name = "m_excludePathsGroupBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_excludePathsGroupBox, ((bool)(resources.GetObject("m_excludePathsGroupBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_excludePathsGroupBox, ((bool)(resources.GetObject("m_excludePathsGroupBox.ShowHelp1"))));
            this.m_excludePathsGroupBox.TabStop = false;
            // 
            // m_excludePathsSettings
            // 
            resources.ApplyResources(this.m_excludePathsSettings, "m_excludePathsSettings");
            this.m_excludePathsSettings.Name = "m_excludePathsSettings";
            this.m_helpProvider.SetShowHelp(this.m_excludePathsSettings, ((bool)(resources.GetObject("m_excludePathsSettings.ShowHelp"))));
            this.m_helpProviderDialog.SetShowHelp(this.m_excludePathsSettings, ((bool)(resources.GetObject("m_excludePathsSettings.ShowHelp1"))));
            this.m_excludePathsSettings.Click += new System.EventHandler(this.m_excludePathsSettings_Click);
            // 
            // m_excludePathsLabel
            // 
            resources.ApplyResources(this.m_excludePathsLabel, "m_excludePathsLabel");
            this.m_excludePathsLabel.Name = "m_excludePathsLabel";
            this.m_helpProvider.SetShowHelp(this.m_excludePathsLabel, ((bool)(resources.GetObject("m_excludePathsLabel.ShowHelp"))));
            this.m_helpProviderDialog.SetShowHelp(this.m_excludePathsLabel, ((bool)(resources.GetObject("m_excludePathsLabel.ShowHelp1"))));
            // 
            // OptionDlg
            // 
            this.AcceptButton = this.m_okBtn;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancelBtn;
            this.Appearance.Options.UseFont = true;
            this.Controls.Add(this.m_excludePathsGroupBox);
            this.Controls.Add(this.m_revisionTableGroupBox);
            this.Controls.Add(this.m_optionsGroupBox);
            this.Controls.Add(this.m_suppressionGroupBox);
            this.Controls.Add(this.m_helpBtn);
            this.Controls.Add(this.m_cancelBtn);
            this.Controls.Add(this.m_okBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpKeyword = "";
            this.m_helpProviderDialog.SetHelpKeyword(this, ((string)(resources.GetObject("$this.HelpKeyword"))));
            this.m_helpProvider.SetHelpKeyword(this, ((string)(resources.GetObject("$this.HelpKeyword1"))));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.m_helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.m_helpProviderDialog.SetHelpString(this, resources.GetString("$this.HelpString1"));
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("OptionDlg.IconOptions.Icon")));
            this.Name = "OptionDlg";
            this.m_helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp1"))));
            this.Load += new System.EventHandler(this.OptionDlg_Load);
            this.m_suppressionGroupBox.ResumeLayout(false);
            this.m_suppressionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_undoCheckOutCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkOutOpenCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkOutCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkInCloseCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkInCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_largeIconsCheckBox.Properties)).EndInit();
            this.m_optionsGroupBox.ResumeLayout(false);
            this.m_optionsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeForSpecialFileCheckBox.Properties)).EndInit();
            this.m_revisionTableGroupBox.ResumeLayout(false);
            this.m_revisionTableGroupBox.PerformLayout();
            this.m_excludePathsGroupBox.ResumeLayout(false);
            this.m_excludePathsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        private void m_promptsBtn_Click(object sender, System.EventArgs e)
        {
            // The prompts dialog is given a null parent.
            System.Windows.Forms.Control parentForm = null;
            // The prompts configuration is handed to ConfigurePrompts; this form keeps no result
            // from it.
            ConfigurePrompts(parentForm);
        }

        /// <summary>
        /// Event handler for config revision table options button
        /// </summary>
        private void m_revisionTableSettingsBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // A shared instance, so whatever Reset loads is seen by every user of
                // OptionsManager.Instance.
                OptionsManager optionsManager = OptionsManager.Instance;
                // Reset is called with the current Vault connection before the dialog opens, so
                // the shared options manager is refreshed on every open. Any exception is reported
                // through ShowError instead of escaping the click handler.
                optionsManager.Reset(ExplorerApp.Application.GetVdfConnection());

                // The revision block form gets the freshly reset manager. Its dialog result is
                // ignored, so this form keeps nothing after it closes.
                using (ConfigRevisionBlockForm configRevTblDialog = new ConfigRevisionBlockForm(optionsManager))
                {
                    configRevTblDialog.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // ShowError reports failures from the reset, the construction or the dialog
                // itself.
                ShowError(ex);
            }
        }

        /// <summary>
        /// Reachable only while the paired check box is checked, because the button is disabled
        /// otherwise.
        /// </summary>
        private void m_checkInBtn_Click(object sender, System.EventArgs e)
        {
            // Each suppression button opens the same settings dialog with its own dialog type, the
            // job-server flag and the base-vault flag. The dialog is disposed once it closes.
            using (OptionSettingsDlg dlg
                = new OptionSettingsDlg(OptionSettingDlgType.CheckInDlg, m_bIsJobServerEnabled
                , m_bIsBaseVault))
            {
                // The return value is not used; this form reads nothing back from the settings
                // dialog.
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Same pattern as the check-in button, with the on-file-close dialog type.
        /// </summary>
        private void m_checkInCloseBtn_Click(object sender, System.EventArgs e)
        {
            using (OptionSettingsDlg dlg
                = new OptionSettingsDlg(OptionSettingDlgType.CheckInDlgOnFileClose,
                m_bIsJobServerEnabled, m_bIsBaseVault))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Same pattern, with the check-out dialog type.
        /// </summary>
        private void m_checkOutBtn_Click(object sender, System.EventArgs e)
        {
            using (OptionSettingsDlg dlg
                = new OptionSettingsDlg(OptionSettingDlgType.CheckOutDlg, m_bIsJobServerEnabled
                , m_bIsBaseVault))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Same pattern, with the check-out-on-file-open dialog type.
        /// </summary>
        private void m_checkOutOpenBtn_Click(object sender, System.EventArgs e)
        {
            using (OptionSettingsDlg dlg
                = new OptionSettingsDlg(OptionSettingDlgType.CheckOutDlgOnFileOpen,
                m_bIsJobServerEnabled, m_bIsBaseVault))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Same pattern, with the undo-check-out dialog type.
        /// </summary>
        private void m_undoCheckOutBtn_Click(object sender, System.EventArgs e)
        {
            using (OptionSettingsDlg dlg
                = new OptionSettingsDlg(OptionSettingDlgType.UndoCheckOutDlg,
                m_bIsJobServerEnabled, m_bIsBaseVault))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// The only path that runs SaveOptionSettings.
        /// </summary>
        private void m_okBtn_Click(object sender, System.EventArgs e)
        {
            // Settings are copied into the stores before ApplicationPreferences.Save, so the save
            // includes this dialog's changes.
            SaveOptionSettings();
            ApplicationPreferences.Save();
            // Setting DialogResult on a modal form already ends the dialog; Close is called as
            // well.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Also runs when Escape is pressed, because this button is the CancelButton.
        /// </summary>
        private void m_cancelBtn_Click(object sender, System.EventArgs e)
        {
            // discard modification
            ApplicationPreferences.Load();
            // Closing from the title bar does not run this handler, so ApplicationPreferences.Load
            // is skipped on that path.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void m_helpBtn_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// The same effect as setting Enabled to Checked, as Load does for the check-out pair.
        /// </summary>
        private void m_checkInCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_checkInCheckBox.Checked == true)
            {
                m_checkInBtn.Enabled = true;
            }
            else
            {
                m_checkInBtn.Enabled = false;
            }
        }

        private void m_checkInCloseCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_checkInCloseCheckBox.Checked == true)
            {
                m_checkInCloseBtn.Enabled = true;
            }
            else
            {
                m_checkInCloseBtn.Enabled = false;
            }
        }

        private void m_checkOutCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_checkOutCheckBox.Checked == true)
            {
                m_checkOutBtn.Enabled = true;
            }
            else
            {
                m_checkOutBtn.Enabled = false;
            }
        }

        private void m_checkOutOpenCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_checkOutOpenCheckBox.Checked == true)
            {
                m_checkOutOpenBtn.Enabled = true;
            }
            else
            {
                m_checkOutOpenBtn.Enabled = false;
            }
        }

        private void m_undoCheckOutCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_undoCheckOutCheckBox.Checked == true)
            {
                m_undoCheckOutBtn.Enabled = true;
            }
            else
            {
                m_undoCheckOutBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Event handler for OptionDlg help requested event raised by user. This method gets called when user presses F1
        /// with focus on OptionDlg.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="helpArgs">HelpEventArgs</param>
        /// <remarks>This method is called when users press F1 with focus on OptionDlg. It shows the help
        /// and marks the request as handled.</remarks>
        private void OptionDlg_HelpRequested(object sender, HelpEventArgs helpArgs)
        {
            // The same call as the Help button, so F1 and the button show the same help.
            ShowHelp();
            // Setting Handled stops the event from passing on to any other help handling.
            helpArgs.Handled = true;
        }

        /// <summary>
        /// Event handler for exclude path settings button.
        /// </summary>
        private void m_excludePathsSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // A shared instance, like the revision table manager, refreshed with the current
                // connection on each click.
                ExcludePathsOptionsManager optionsManager = ExcludePathsOptionsManager.Instance;
                // Reset with the current connection loads fresh exclude-path options before the
                // dialog is shown.
                optionsManager.Reset(ExplorerApp.Application.GetVdfConnection());

                using (var excludePathsDailog = new ExcludePathsDailog(optionsManager))
                {
                    // The flag is set only when the exclude-paths dialog returns OK. Nothing in
                    // this form clears it, so after one OK it stays true for the life of the form.
                    if (excludePathsDailog.ShowDialog() == DialogResult.OK)
                    {
                        // Callers read this after the dialog closes. It is set even if the user
                        // later presses Cancel on this form.
                        IsExcludePathChanged = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the reset or the dialog are reported here instead of escaping the
                // click handler.
                ShowError(ex);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is exclude path changed.
        /// </summary>
        public bool IsExcludePathChanged { get; set; }
    }
}
