/*
 * Loads one group of Suppress* settings into a form of check boxes and radio boxes, lets the user
 * edit them, and writes them back to the same group only when OK is pressed. The constructor only
 * stores the dialog type and two flags. The Load handler runs InitializeItems, which picks the
 * settings group, captions and help keyword by type and calls InitializeVisualizationOptions to
 * choose the radio layout or the single check box layout. While the form is open, three
 * CheckedChanged handlers keep the direct parents and apply boxes in step with the choices they
 * depend on. SaveOptionSettings mirrors the load field by field, so a setting added to one side
 * must also be added to the other.
 */
using System;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Inventor.Forms
{

    /// <summary>
    /// Settings dialog shared by check-in, check-in on file close, check-out, check-out on file
    /// open and undo check-out. The dialog type picks which Suppress* settings are loaded in
    /// InitializeItems and written back in SaveOptionSettings.
    /// </summary>
    public class OptionSettingsDlg : XtraCommonDialog
    {
        private DevExpress.XtraEditors.GroupControl m_workingFolderGroupBox;
        /// <summary>
        /// Reused for three settings. In each type it shows and saves one value, such as get latest
        /// for check-out or replace working copy for undo check-out.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit m_keepCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_deleteCheckBox;
        private DevExpress.XtraEditors.GroupControl m_relationshipsGroupBox;
        private DevExpress.XtraEditors.CheckEdit m_parentsCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_childrenCheckBox;
        /// <summary>
        /// In the layout without the job server, this group loses height by the gap between the
        /// first and last radio box.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl m_DWFGroupBox;
        private DevExpress.XtraEditors.CheckEdit m_applyCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_createCheckBox;
        private DevExpress.XtraEditors.SimpleButton m_okBtn;
        private DevExpress.XtraEditors.SimpleButton m_cancelBtn;
        private DevExpress.XtraEditors.SimpleButton m_helpBtn;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Enabled only while m_parentsCheckBox is checked. The parents handler clears it when
        /// parents is unchecked, so its saved value is false in that case.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit m_directParentsCheckBox;
        private System.Windows.Forms.HelpProvider m_helpProvider;
        /// <summary>
        /// Selects the settings group in both InitializeItems and SaveOptionSettings. A value
        /// outside the five handled cases matches no case in either, so the form keeps its designer
        /// layout and nothing is saved.
        /// </summary>
        private OptionSettingDlgType m_dlgType;
        /// <summary>
        /// These three radio boxes share RadioGroupIndex 1 and are used only when the job server is
        /// enabled. In the other layout they are hidden and SaveOptionSettings ignores them.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit m_notCreateRadioBox;
        private DevExpress.XtraEditors.CheckEdit m_sendToJobServerRadioBox;
        private DevExpress.XtraEditors.CheckEdit m_createRadioBox;
        /// <summary>
        /// Chooses between the radio layout and the single check box layout. It also chooses which
        /// controls SaveOptionSettings reads for the DWF settings.
        /// </summary>
        private Boolean m_bIsJobServerEnable = false;
        /// <summary>
        /// Read only by the CheckOutDlg case, in both load and save. It decides whether get latest
        /// can be edited and saved.
        /// </summary>
        private Boolean m_bIsBaseVault = false;

        /// <summary>
        /// Nothing is read from the settings here. All control values are loaded in the Load
        /// handler.
        /// </summary>
        public OptionSettingsDlg(OptionSettingDlgType dlgType, Boolean isJobServerEnable, bool isBaseVault)
        {
            // These two flags are stored before InitializeComponent. m_dlgType is assigned after
            // it. All three are first read in the Load handler, so this order is enough.
            m_bIsJobServerEnable = isJobServerEnable;
            m_bIsBaseVault = isBaseVault;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_dlgType = dlgType;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The controls are released by
            // base.Dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Two layouts are used. With the job server enabled, the three radio boxes pick none,
        /// local, or job server, and m_createCheckBox is hidden. Without it, only m_createCheckBox
        /// is shown and the panel below the radios is pulled up. Each case in InitializeItems calls
        /// this once, from Load. A second call would shift the controls and shrink the form again.
        /// </summary>
        private void InitializeVisualizationOptions()
        {
            if (m_bIsJobServerEnable)
            {
                // The hidden box is not read by SaveOptionSettings in this mode, so its state has
                // no effect.
                m_createCheckBox.Visible = false;
                switch (m_dlgType)
                {
                    case OptionSettingDlgType.CheckInDlg:
                        // The three radio boxes share RadioGroupIndex 1, so checking one clears
                        // the others. If both stored flags are true, the later assignment wins.
                        // Here that leaves only the job server radio checked.
                        m_createRadioBox.Checked = SuppressCheckInDialog.CreateDWFAttachment;
                        m_sendToJobServerRadioBox.Checked = SuppressCheckInDialog.SendToJobServer;
                        // "Not create" is derived rather than stored. It is checked only when
                        // neither stored choice is set. Checking it raises
                        // m_notCreateRadioBox_CheckedChanged, which disables and clears
                        // m_applyCheckBox. That is why the apply state is set again further down.
                        m_notCreateRadioBox.Checked = (!m_createRadioBox.Checked && (!m_sendToJobServerRadioBox.Checked));
                        break;
                    case OptionSettingDlgType.CheckInDlgOnFileClose:
                        // Same three-way derivation as the check-in case, read from the on-close
                        // settings group instead.
                        m_createRadioBox.Checked = SuppressCheckInDialogOnFileClose.CreateDWFAttachment;
                        m_sendToJobServerRadioBox.Checked = SuppressCheckInDialogOnFileClose.SendToJobServer;
                        m_notCreateRadioBox.Checked = (!m_createRadioBox.Checked && (!m_sendToJobServerRadioBox.Checked));
                        break;
                    // Check-out and undo check-out have no visualization settings, so the choices
                    // stay visible but cannot be changed.
                    default:
                        m_createRadioBox.Enabled = false;
                        m_sendToJobServerRadioBox.Enabled = false;
                        m_notCreateRadioBox.Enabled = false;
                        break;
                }
             }
             else
             {
                 switch (m_dlgType)
                 {
                     case OptionSettingDlgType.CheckInDlg:
                         // If this changes the value, m_createCheckBox_CheckedChanged runs and
                         // sets the apply box's enabled state. The block after the layout code
                         // sets that state again either way.
                         m_createCheckBox.Checked = SuppressCheckInDialog.CreateDWFAttachment;
                         break;
                     case OptionSettingDlgType.CheckInDlgOnFileClose:
                         m_createCheckBox.Checked = SuppressCheckInDialogOnFileClose.CreateDWFAttachment;
                         break;
                     // As in the job server branch, the check-out dialog types leave this box
                     // disabled.
                     default:
                         m_createCheckBox.Enabled = false;
                         break;
                 }

                 // Hiding the radios frees their rows. The code below reclaims that space by the
                 // distance between the first and last radio box.
                 m_createRadioBox.Visible = false;
                 m_sendToJobServerRadioBox.Visible = false;
                 m_notCreateRadioBox.Visible = false;

                // adjust DWF panel option change
                 int yChange = m_notCreateRadioBox.Location.Y - m_createRadioBox.Location.Y;
                 
                 // Only the apply box moves up. m_createCheckBox keeps its designer position.
                 m_applyCheckBox.SetBounds(m_applyCheckBox.Location.X, m_applyCheckBox.Location.Y - yChange, m_applyCheckBox.Width, m_applyCheckBox.Height);
                 // For example, if the create radio sat at Y 30 and not-create at Y 70, yChange is
                 // 40. The apply box rises 40, this group loses 40 of height, the three buttons
                 // rise 40 and the form loses 40, so everything below the radios keeps its
                 // spacing.
                 m_DWFGroupBox.SetBounds(m_DWFGroupBox.Location.X, m_DWFGroupBox.Location.Y, m_DWFGroupBox.Width, m_DWFGroupBox.Height-yChange);

                // move the buttons up and shrink the dialog
                 m_helpBtn.SetBounds(m_helpBtn.Location.X, m_helpBtn.Location.Y - yChange, m_helpBtn.Width, m_helpBtn.Height);
                 m_okBtn.SetBounds(m_okBtn.Location.X, m_okBtn.Location.Y - yChange, m_okBtn.Width, m_okBtn.Height);
                 m_cancelBtn.SetBounds(m_cancelBtn.Location.X, m_cancelBtn.Location.Y - yChange, m_cancelBtn.Width, m_cancelBtn.Height);
                 // The form must shrink by the same amount the buttons moved, or empty space is
                 // left at the bottom.
                 this.SetBounds(this.Location.X, this.Location.Y ,this.Width, this.Height - yChange);
            }

             // && binds tighter than ||. Apply is enabled when the job server is on and "not
             // create" is unchecked, or when the job server is off and create is checked. This
             // mirrors the two CheckedChanged handlers.
             if (m_bIsJobServerEnable == true && m_notCreateRadioBox.Checked == false ||
                m_bIsJobServerEnable == false && m_createCheckBox.Checked == true) 
             {
                // For example, with the job server on and a stored CreateDWFAttachment of true,
                // not-create ends up unchecked, so this branch enables apply and loads
                // ApplyToAllFiles. With both stored flags false, not-create is checked and the
                // else branch disables apply.
                m_applyCheckBox.Enabled = true;
                // Only the check-in types have an ApplyToAllFiles setting. Other types would still
                // get an enabled, unchecked box here, so their callers disable it right after this
                // method returns.
                switch (m_dlgType)
                {
                    case OptionSettingDlgType.CheckInDlg:
                        m_applyCheckBox.Checked = SuppressCheckInDialog.ApplyToAllFiles;
                        break;
                    case OptionSettingDlgType.CheckInDlgOnFileClose:
                        m_applyCheckBox.Checked = SuppressCheckInDialogOnFileClose.ApplyToAllFiles;
                        break;
                 }
             }
             else
             {
                 m_applyCheckBox.Enabled = false;
             }
        }

        /// <summary>
        /// Values are loaded in Load rather than in the constructor. By then the dialog type is set
        /// and the designer layout has been applied, and the size adjustment in
        /// InitializeVisualizationOptions works from that layout.
        /// </summary>
        private void OptionSettingsDlg_Load(object sender, System.EventArgs e)
        {
            // The layout shift and form shrink in InitializeVisualizationOptions happen inside
            // this call, while the form is loading and before the theme is applied.
            InitializeItems();

            // set it to associate index area.
            this.HelpNamespace = OptionHelpProvider.HelpNamespace;
            // These values replace the AssociateIndex HelpType set in InitializeComponent.
            this.HelpType = OptionHelpProvider.HelpType;

            // no help provide generated help topics when F1 is pressed.
            m_helpProvider.SetShowHelp(this, false);

            // add help event handler
            this.HelpRequested +=
                new HelpEventHandler(OptionSettingsDlg_HelpRequested);

            // The theme is applied after the items are loaded, so captions changed in
            // InitializeItems are already in place.
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);

            // The designer image for the help button is kept for the default theme. Other themes
            // take the framework image.
            if (!SkinUtils.WinFormsTheme.Instance.IsDefault)
            {
                // Only the image changes. The button's position, including any shift made in
                // InitializeVisualizationOptions, stays as it is.
                m_helpBtn.ImageOptions.Image = Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.OptionSettingHelp);
            }
        }

        /// <summary>
        /// Fills the controls from one settings group and sets the title and help keyword. In the
        /// check-in cases the relationship boxes are set before InitializeVisualizationOptions and
        /// direct parents after it. In the other cases InitializeVisualizationOptions runs first,
        /// then apply is disabled and the remaining values are loaded.
        /// </summary>
        private void InitializeItems()
        {
            // m_keepCheckBox is reused. Its caption and meaning depend on the type: keep checked
            // out, get latest version, or replace working copy. Its value goes back to the
            // matching setting in SaveOptionSettings.
            switch (m_dlgType)
            {
                case OptionSettingDlgType.CheckInDlg:
                    {
                        // The on-close case uses the same title resource, so both check-in
                        // variants look alike and differ only in the settings group and the help
                        // keyword.
                        this.Text = ResourceUtil.GetString("OptionSettingsDlgTitle_CheckIn");
                        m_keepCheckBox.Checked = SuppressCheckInDialog.KeepCheckedOutSetting;
                        // Check-in stores this value as DeleteLocalCopy. The on-close group uses
                        // DeleteWorkingCopy, and SaveOptionSettings writes each back to the same
                        // field it was read from.
                        m_deleteCheckBox.Checked = SuppressCheckInDialog.DeleteLocalCopy;

                        m_childrenCheckBox.Checked = SuppressCheckInDialog.IncludeChildren;
                        // Setting this raises m_parentsCheckBox_CheckedChanged, which already
                        // enables or disables the direct parents box. The explicit branch below
                        // also loads the stored DirectParentsOnly value, and only when parents is
                        // on.
                        m_parentsCheckBox.Checked = SuppressCheckInDialog.IncludeParents;
                        InitializeVisualizationOptions();

                        if (m_parentsCheckBox.Checked)
                        {
                            m_directParentsCheckBox.Enabled = true;
                            m_directParentsCheckBox.Checked = SuppressCheckInDialog.DirectParentsOnly;
                        }
                        else
                        {
                            m_directParentsCheckBox.Enabled = false;
                        }

                        // set the help keyword to its right place
                        this.HelpKeyword = OptionHelpProvider.CheckInSettingsDlgHelpKeyword;
                        break;
                    }
                case OptionSettingDlgType.CheckInDlgOnFileClose:
                    {
                        this.Text = ResourceUtil.GetString("OptionSettingsDlgTitle_CheckIn");
                        m_keepCheckBox.Checked = SuppressCheckInDialogOnFileClose.KeepCheckedOutSetting;
                        // The delete box maps to DeleteWorkingCopy here, not DeleteLocalCopy as in
                        // the plain check-in case.
                        m_deleteCheckBox.Checked = SuppressCheckInDialogOnFileClose.DeleteWorkingCopy;

                        m_childrenCheckBox.Checked = SuppressCheckInDialogOnFileClose.IncludeChildren;
                        m_parentsCheckBox.Checked = SuppressCheckInDialogOnFileClose.IncludeParents;
                        InitializeVisualizationOptions();

                        if (m_parentsCheckBox.Checked)
                        {
                            m_directParentsCheckBox.Enabled = true;
                            m_directParentsCheckBox.Checked = SuppressCheckInDialogOnFileClose.DirectParentsOnly;
                        }
                        else
                        {
                            m_directParentsCheckBox.Enabled = false;
                        }

                        // set the help keyword to its right place
                        this.HelpKeyword = OptionHelpProvider.CheckInCloseSettingsDlgHelpKeyword;
                        break;
                    }
                case OptionSettingDlgType.CheckOutDlg:
                    {
                        this.Text = ResourceUtil.GetString("OptionSettingsDlgTitle_CheckOut");
                        m_keepCheckBox.Text = ResourceUtil.GetString("OptionSettingsDlg_GetLatestVersion");
                        // The three types without a delete setting hide this box.
                        // SaveOptionSettings does not write it for them.
                        m_deleteCheckBox.Visible = false;
                        InitializeVisualizationOptions();
                        // This runs after InitializeVisualizationOptions, which can leave the box
                        // enabled. Check-out has no apply setting, so the box must be disabled
                        // again here.
                        m_applyCheckBox.Enabled = false;

                        // Get latest is only offered for a base vault. Otherwise it is shown
                        // unchecked and disabled, and SaveOptionSettings leaves the stored value
                        // untouched.
                        m_keepCheckBox.Enabled = m_bIsBaseVault;
                        m_keepCheckBox.Checked =  m_bIsBaseVault? SuppressCheckOutDialog.GetLatestVersion : false;

                        m_childrenCheckBox.Checked = SuppressCheckOutDialog.IncludeChildren;
                        m_parentsCheckBox.Checked = SuppressCheckOutDialog.IncludeParents;

                        if (m_parentsCheckBox.Checked)
                        {
                            m_directParentsCheckBox.Enabled = true;
                            m_directParentsCheckBox.Checked = SuppressCheckOutDialog.DirectParentsOnly;
                        }
                        else
                        {
                            m_directParentsCheckBox.Enabled = false;
                        }

                        // set the help keyword to its right place
                        this.HelpKeyword = OptionHelpProvider.CheckOutSettingsDlgHelpKeyword;
                        break;
                    }
                case OptionSettingDlgType.CheckOutDlgOnFileOpen:
                    {
                        this.Text = ResourceUtil.GetString("OptionSettingsDlgTitle_CheckOut");
                        m_keepCheckBox.Text = ResourceUtil.GetString("OptionSettingsDlg_GetLatestVersion");
                        m_deleteCheckBox.Visible = false;
                        InitializeVisualizationOptions();
                        m_applyCheckBox.Enabled = false;
                        // Unlike CheckOutDlg, this case loads get latest without checking
                        // m_bIsBaseVault, so the box stays enabled. The save side matches this.
                        m_keepCheckBox.Checked = SuppressCheckOutDialogOnFileOpen.GetLatestVersion;
                        m_childrenCheckBox.Checked = SuppressCheckOutDialogOnFileOpen.IncludeChildren;
                        m_parentsCheckBox.Checked = SuppressCheckOutDialogOnFileOpen.IncludeParents;

                        if (m_parentsCheckBox.Checked)
                        {
                            m_directParentsCheckBox.Enabled = true;
                            m_directParentsCheckBox.Checked = SuppressCheckOutDialogOnFileOpen.DirectParentsOnly;
                        }
                        else
                        {
                            m_directParentsCheckBox.Enabled = false;
                        }

                        // set the help keyword to its right place
                        this.HelpKeyword = OptionHelpProvider.CheckOutOpenSettingsDlgHelpKeyword;
                        break;
                    }
                case OptionSettingDlgType.UndoCheckOutDlg:
                    {
                        this.Text = ResourceUtil.GetString("OptionSettingsDlgTitle_UndoCheckOut");
                        m_keepCheckBox.Text = ResourceUtil.GetString("OptionSettingsDlg_ReplaceWorkingCopy");
                        m_deleteCheckBox.Visible = false;
                        InitializeVisualizationOptions();
                        m_applyCheckBox.Enabled = false;
                        // For undo check-out the reused box reads ReplaceWorkingCopy. It is
                        // enabled and saved for every vault type.
                        m_keepCheckBox.Checked = SuppressUndoCheckOutDialog.ReplaceWorkingCopy;
                        m_childrenCheckBox.Checked = SuppressUndoCheckOutDialog.IncludeChildren;
                        m_parentsCheckBox.Checked = SuppressUndoCheckOutDialog.IncludeParents;

                        if (m_parentsCheckBox.Checked)
                        {
                            m_directParentsCheckBox.Enabled = true;
                            m_directParentsCheckBox.Checked = SuppressUndoCheckOutDialog.DirectParentsOnly;
                        }
                        else
                        {
                            m_directParentsCheckBox.Enabled = false;
                        }

                        // set the help keyword to its right place
                        this.HelpKeyword = OptionHelpProvider.UndoCheckOutSettingsDlgHelpKeyword;
                        break;
                    }
            }

            return;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionSettingsDlg));
            this.m_workingFolderGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_deleteCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_keepCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_relationshipsGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_directParentsCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_parentsCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_childrenCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_DWFGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_notCreateRadioBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_sendToJobServerRadioBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_createRadioBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_applyCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_createCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_okBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpProvider = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.m_workingFolderGroupBox)).BeginInit();
            this.m_workingFolderGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_deleteCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_keepCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_relationshipsGroupBox)).BeginInit();
            this.m_relationshipsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_directParentsCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_parentsCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_childrenCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_DWFGroupBox)).BeginInit();
            this.m_DWFGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_notCreateRadioBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sendToJobServerRadioBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_createRadioBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_applyCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_createCheckBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_workingFolderGroupBox
            // 
            this.m_workingFolderGroupBox.Controls.Add(this.m_deleteCheckBox);
            this.m_workingFolderGroupBox.Controls.Add(this.m_keepCheckBox);
            this.m_workingFolderGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Flat;
            resources.ApplyResources(this.m_workingFolderGroupBox, "m_workingFolderGroupBox");
            this.m_workingFolderGroupBox.Name = "m_workingFolderGroupBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_workingFolderGroupBox, ((bool)(resources.GetObject("m_workingFolderGroupBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_workingFolderGroupBox, ((bool)(resources.GetObject("m_workingFolderGroupBox.ShowHelp1"))));
            // 
            // m_deleteCheckBox
            // 
            resources.ApplyResources(this.m_deleteCheckBox, "m_deleteCheckBox");
            this.m_deleteCheckBox.Name = "m_deleteCheckBox";
            this.m_deleteCheckBox.Properties.AutoWidth = true;
            this.m_deleteCheckBox.Properties.Caption = resources.GetString("m_deleteCheckBox.Properties.Caption");
            this.m_helpProvider.SetShowHelp(this.m_deleteCheckBox, ((bool)(resources.GetObject("m_deleteCheckBox.ShowHelp"))));
            this.m_helpProviderDialog.SetShowHelp(this.m_deleteCheckBox, ((bool)(resources.GetObject("m_deleteCheckBox.ShowHelp1"))));
            // 
            // m_keepCheckBox
            // 
            resources.ApplyResources(this.m_keepCheckBox, "m_keepCheckBox");
            this.m_keepCheckBox.Name = "m_keepCheckBox";
            this.m_keepCheckBox.Properties.AutoWidth = true;
            this.m_keepCheckBox.Properties.Caption = resources.GetString("m_keepCheckBox.Properties.Caption");
            this.m_helpProvider.SetShowHelp(this.m_keepCheckBox, ((bool)(resources.GetObject("m_keepCheckBox.ShowHelp"))));
            this.m_helpProviderDialog.SetShowHelp(this.m_keepCheckBox, ((bool)(resources.GetObject("m_keepCheckBox.ShowHelp1"))));
            // 
            // m_relationshipsGroupBox
            // 
            this.m_relationshipsGroupBox.Controls.Add(this.m_directParentsCheckBox);
            this.m_relationshipsGroupBox.Controls.Add(this.m_parentsCheckBox);
            this.m_relationshipsGroupBox.Controls.Add(this.m_childrenCheckBox);
            this.m_relationshipsGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Flat;
            resources.ApplyResources(this.m_relationshipsGroupBox, "m_relationshipsGroupBox");
            this.m_relationshipsGroupBox.Name = "m_relationshipsGroupBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_relationshipsGroupBox, ((bool)(resources.GetObject("m_relationshipsGroupBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_relationshipsGroupBox, ((bool)(resources.GetObject("m_relationshipsGroupBox.ShowHelp1"))));
            // 
            // m_directParentsCheckBox
            // 
            resources.ApplyResources(this.m_directParentsCheckBox, "m_directParentsCheckBox");
            this.m_directParentsCheckBox.Name = "m_directParentsCheckBox";
            this.m_directParentsCheckBox.Properties.AutoWidth = true;
            this.m_directParentsCheckBox.Properties.Caption = resources.GetString("m_directParentsCheckBox.Properties.Caption");
            this.m_helpProvider.SetShowHelp(this.m_directParentsCheckBox, ((bool)(resources.GetObject("m_directParentsCheckBox.ShowHelp"))));
            this.m_helpProviderDialog.SetShowHelp(this.m_directParentsCheckBox, ((bool)(resources.GetObject("m_directParentsCheckBox.ShowHelp1"))));
            // 
            // m_parentsCheckBox
            // 
            resources.ApplyResources(this.m_parentsCheckBox, "m_parentsCheckBox");
            this.m_parentsCheckBox.Name = "m_parentsCheckBox";
            this.m_parentsCheckBox.Properties.AutoWidth = true;
            this.m_parentsCheckBox.Properties.Caption = resources.GetString("m_parentsCheckBox.Properties.Caption");
            this.m_helpProvider.SetShowHelp(this.m_parentsCheckBox, ((bool)(resources.GetObject("m_parentsCheckBox.ShowHelp"))));
            this.m_helpProviderDialog.SetShowHelp(this.m_parentsCheckBox, ((bool)(resources.GetObject("m_parentsCheckBox.ShowHelp1"))));
            this.m_parentsCheckBox.CheckedChanged += new System.EventHandler(this.m_parentsCheckBox_CheckedChanged);
            // 
            // m_childrenCheckBox
            // 
            resources.ApplyResources(this.m_childrenCheckBox, "m_childrenCheckBox");
            this.m_childrenCheckBox.Name = "m_childrenCheckBox";
            this.m_childrenCheckBox.Properties.AutoWidth = true;
            this.m_childrenCheckBox.Properties.Caption = resources.GetString("m_childrenCheckBox.Properties.Caption");
            this.m_helpProvider.SetShowHelp(this.m_childrenCheckBox, ((bool)(resources.GetObject("m_childrenCheckBox.ShowHelp"))));
            this.m_helpProviderDialog.SetShowHelp(this.m_childrenCheckBox, ((bool)(resources.GetObject("m_childrenCheckBox.ShowHelp1"))));
            // 
            // m_DWFGroupBox
            // 
            this.m_DWFGroupBox.Controls.Add(this.m_notCreateRadioBox);
            this.m_DWFGroupBox.Controls.Add(this.m_sendToJobServerRadioBox);
            this.m_DWFGroupBox.Controls.Add(this.m_createRadioBox);
            this.m_DWFGroupBox.Controls.Add(this.m_applyCheckBox);
            this.m_DWFGroupBox.Controls.Add(this.m_createCheckBox);
            this.m_DWFGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Flat;
            resources.ApplyResources(this.m_DWFGroupBox, "m_DWFGroupBox");
            this.m_DWFGroupBox.Name = "m_DWFGroupBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_DWFGroupBox, ((bool)(resources.GetObject("m_DWFGroupBox.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_DWFGroupBox, ((bool)(resources.GetObject("m_DWFGroupBox.ShowHelp1"))));
            // 
            // m_notCreateRadioBox
            // 
            resources.ApplyResources(this.m_notCreateRadioBox, "m_notCreateRadioBox");
            this.m_notCreateRadioBox.Name = "m_notCreateRadioBox";
            this.m_notCreateRadioBox.Properties.AutoWidth = true;
            this.m_notCreateRadioBox.Properties.Caption = resources.GetString("m_notCreateRadioBox.Properties.Caption");
            this.m_notCreateRadioBox.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.m_notCreateRadioBox.Properties.RadioGroupIndex = 1;
            this.m_notCreateRadioBox.TabStop = false;
            this.m_notCreateRadioBox.CheckedChanged += new System.EventHandler(this.m_notCreateRadioBox_CheckedChanged);
            // 
            // m_sendToJobServerRadioBox
            // 
            resources.ApplyResources(this.m_sendToJobServerRadioBox, "m_sendToJobServerRadioBox");
            this.m_sendToJobServerRadioBox.Name = "m_sendToJobServerRadioBox";
            this.m_sendToJobServerRadioBox.Properties.AutoWidth = true;
            this.m_sendToJobServerRadioBox.Properties.Caption = resources.GetString("m_sendToJobServerRadioBox.Properties.Caption");
            this.m_sendToJobServerRadioBox.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.m_sendToJobServerRadioBox.Properties.RadioGroupIndex = 1;
            this.m_sendToJobServerRadioBox.TabStop = false;
            // 
            // m_createRadioBox
            // 
            resources.ApplyResources(this.m_createRadioBox, "m_createRadioBox");
            this.m_createRadioBox.Name = "m_createRadioBox";
            this.m_createRadioBox.Properties.AutoWidth = true;
            this.m_createRadioBox.Properties.Caption = resources.GetString("m_createRadioBox.Properties.Caption");
            this.m_createRadioBox.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.m_createRadioBox.Properties.RadioGroupIndex = 1;
            this.m_createRadioBox.TabStop = false;
            // 
            // m_applyCheckBox
            // 
            resources.ApplyResources(this.m_applyCheckBox, "m_applyCheckBox");
            this.m_applyCheckBox.Name = "m_applyCheckBox";
            this.m_applyCheckBox.Properties.AutoWidth = true;
            this.m_applyCheckBox.Properties.Caption = resources.GetString("m_applyCheckBox.Properties.Caption");
            this.m_helpProvider.SetShowHelp(this.m_applyCheckBox, ((bool)(resources.GetObject("m_applyCheckBox.ShowHelp"))));
            this.m_helpProviderDialog.SetShowHelp(this.m_applyCheckBox, ((bool)(resources.GetObject("m_applyCheckBox.ShowHelp1"))));
            // 
            // m_createCheckBox
            // 
            resources.ApplyResources(this.m_createCheckBox, "m_createCheckBox");
            this.m_createCheckBox.Name = "m_createCheckBox";
            this.m_createCheckBox.Properties.Caption = resources.GetString("m_createCheckBox.Properties.Caption");
            this.m_helpProvider.SetShowHelp(this.m_createCheckBox, ((bool)(resources.GetObject("m_createCheckBox.ShowHelp"))));
            this.m_helpProviderDialog.SetShowHelp(this.m_createCheckBox, ((bool)(resources.GetObject("m_createCheckBox.ShowHelp1"))));
            this.m_createCheckBox.CheckedChanged += new System.EventHandler(this.m_createCheckBox_CheckedChanged);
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
            this.m_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancelBtn, "m_cancelBtn");
            this.m_cancelBtn.Name = "m_cancelBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelBtn, ((bool)(resources.GetObject("m_cancelBtn.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_cancelBtn, ((bool)(resources.GetObject("m_cancelBtn.ShowHelp1"))));
            this.m_cancelBtn.Click += new System.EventHandler(this.m_cancelBtn_Click);
            // 
            // m_helpBtn
            // 
            this.m_helpBtn.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("m_helpBtn.ImageOptions.Image")));
            this.m_helpBtn.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.m_helpBtn, "m_helpBtn");
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpBtn, ((bool)(resources.GetObject("m_helpBtn.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this.m_helpBtn, ((bool)(resources.GetObject("m_helpBtn.ShowHelp1"))));
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // OptionSettingsDlg
            // 
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.m_okBtn;
            this.CancelButton = this.m_cancelBtn;
            this.Controls.Add(this.m_helpBtn);
            this.Controls.Add(this.m_cancelBtn);
            this.Controls.Add(this.m_okBtn);
            this.Controls.Add(this.m_DWFGroupBox);
            this.Controls.Add(this.m_relationshipsGroupBox);
            this.Controls.Add(this.m_workingFolderGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpType = System.Windows.Forms.HelpNavigator.AssociateIndex;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("OptionSettingsDlg.IconOptions.Icon")));
            this.Name = "OptionSettingsDlg";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.m_helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp1"))));
            this.Load += new System.EventHandler(this.OptionSettingsDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_workingFolderGroupBox)).EndInit();
            this.m_workingFolderGroupBox.ResumeLayout(false);
            this.m_workingFolderGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_deleteCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_keepCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_relationshipsGroupBox)).EndInit();
            this.m_relationshipsGroupBox.ResumeLayout(false);
            this.m_relationshipsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_directParentsCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_parentsCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_childrenCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_DWFGroupBox)).EndInit();
            this.m_DWFGroupBox.ResumeLayout(false);
            this.m_DWFGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_notCreateRadioBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sendToJobServerRadioBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_createRadioBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_applyCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_createCheckBox.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Settings are written only on OK. Cancel and closing the window leave the stored
        /// Suppress* values unchanged.
        /// </summary>
        private void m_okBtn_Click(object sender, System.EventArgs e)
        {
            // If a setting write throws here, the lines below do not run, so DialogResult is not
            // set to OK.
            SaveOptionSettings();

            // Pressing Enter also reaches this handler, because m_okBtn is the form's
            // AcceptButton, so Enter saves just like a click.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void m_cancelBtn_Click(object sender, System.EventArgs e)
        {
            // Escape also reaches this handler, because m_cancelBtn is the form's CancelButton. No
            // setting is written on this path.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void m_helpBtn_Click(object sender, System.EventArgs e)
        {
            // The button and F1, through OptionSettingsDlg_HelpRequested, both go through
            // ShowHelp, so both give the same help.
            ShowHelp();
        }

        /// <summary>
        /// Direct parents only makes sense when parents are included. Unchecking parents also
        /// clears it, so a hidden true value is never saved.
        /// </summary>
        private void m_parentsCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // The enabled state always follows the parents box, so the direct parents option can
            // only be changed while parents are included.
            m_directParentsCheckBox.Enabled = m_parentsCheckBox.Checked;

            if (!m_parentsCheckBox.Checked)
            {
                m_directParentsCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Without the job server, "apply to all" depends on creating the attachment. Clearing
        /// create also clears apply.
        /// </summary>
        private void m_createCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // This handler matters only in the layout without the job server. In the radio layout
            // the box is hidden and its state is not changed by the user.
            m_applyCheckBox.Enabled = m_createCheckBox.Checked;

            if (!m_createCheckBox.Checked)
            {
                m_applyCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// With the job server, apply is allowed for either creation choice but not for "not
        /// create".
        /// </summary>
        private void m_notCreateRadioBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // Because the radios share a group, checking create or job server unchecks not-create
            // and raises this handler. For example, switching from not-create to create enables
            // apply again, but leaves it unchecked, since it was cleared when not-create was
            // chosen.
            m_applyCheckBox.Enabled = (m_notCreateRadioBox.Checked == false);

            if (!m_applyCheckBox.Enabled)
            {
                m_applyCheckBox.Checked = false;
            }
        }
                
        /// <summary>
        /// Registered in the Load handler. SetShowHelp(this, false) keeps the HelpProvider from
        /// showing its own help, so F1 on the form is handled here.
        /// </summary>
        private void OptionSettingsDlg_HelpRequested(
            object sender,
            System.Windows.Forms.HelpEventArgs helpArgs)
        {
            ShowHelp();
            // Marking the event handled stops further processing of the same F1 request.
            helpArgs.Handled = true;
        }

        /// <summary>
        /// Writes the controls back to the settings of the current dialog type. The fields written
        /// mirror those loaded in InitializeItems.
        /// </summary>
        private void SaveOptionSettings()
        {
            // Each case writes only the fields its InitializeItems case loaded. An unknown type
            // writes nothing.
            switch (m_dlgType)
            {
                case OptionSettingDlgType.CheckInDlg:
                    {
                        // For check-in the reused keep box holds the keep checked out choice.
                        SuppressCheckInDialog.KeepCheckedOutSetting = m_keepCheckBox.Checked;
                        SuppressCheckInDialog.DeleteLocalCopy = m_deleteCheckBox.Checked;

                        SuppressCheckInDialog.IncludeChildren = m_childrenCheckBox.Checked;
                        SuppressCheckInDialog.IncludeParents = m_parentsCheckBox.Checked;

                        // DWF creation or Job server
                        if (m_bIsJobServerEnable)
                        {
                            // The radios share a group, so at most one of these two is saved as
                            // true. Both false records not-create, which
                            // InitializeVisualizationOptions derives again on the next load.
                            SuppressCheckInDialog.CreateDWFAttachment = m_createRadioBox.Checked;
                            SuppressCheckInDialog.SendToJobServer = m_sendToJobServerRadioBox.Checked;
                        }
                        else
                        {
                            SuppressCheckInDialog.CreateDWFAttachment = m_createCheckBox.Checked;
                            // Without the job server, SendToJobServer is forced to false. A job
                            // server choice saved earlier is replaced when the user presses OK.
                            SuppressCheckInDialog.SendToJobServer = false;
                        }

                        // Saved as shown. The create and not-create handlers clear this box
                        // whenever they disable it.
                        SuppressCheckInDialog.ApplyToAllFiles = m_applyCheckBox.Checked;
                        // This is false whenever parents is unchecked, because
                        // m_parentsCheckBox_CheckedChanged clears the direct parents box.
                        SuppressCheckInDialog.DirectParentsOnly = m_directParentsCheckBox.Checked;

                        break;
                    }
                case OptionSettingDlgType.CheckInDlgOnFileClose:
                    {
                        SuppressCheckInDialogOnFileClose.KeepCheckedOutSetting = m_keepCheckBox.Checked;
                        SuppressCheckInDialogOnFileClose.DeleteWorkingCopy = m_deleteCheckBox.Checked;

                        SuppressCheckInDialogOnFileClose.IncludeChildren = m_childrenCheckBox.Checked;
                        SuppressCheckInDialogOnFileClose.IncludeParents = m_parentsCheckBox.Checked;
                       
                        // DWF creation or Job server
                        if (m_bIsJobServerEnable)
                        {
                            // Same mapping as plain check-in, written to the on-close settings
                            // group.
                            SuppressCheckInDialogOnFileClose.CreateDWFAttachment = m_createRadioBox.Checked;
                            SuppressCheckInDialogOnFileClose.SendToJobServer = m_sendToJobServerRadioBox.Checked;
                        }
                        else
                        {
                            SuppressCheckInDialogOnFileClose.CreateDWFAttachment = m_createCheckBox.Checked;
                            SuppressCheckInDialogOnFileClose.SendToJobServer = false;
                        }

                        SuppressCheckInDialogOnFileClose.ApplyToAllFiles = m_applyCheckBox.Checked;
                        SuppressCheckInDialogOnFileClose.DirectParentsOnly = m_directParentsCheckBox.Checked;

                        break;
                    }
                case OptionSettingDlgType.CheckOutDlg:
                    {
                        // Outside a base vault the box was forced unchecked, so it is not saved,
                        // and the stored preference is kept.
                        if (m_bIsBaseVault)
                        {
                            SuppressCheckOutDialog.GetLatestVersion = m_keepCheckBox.Checked;
                        }
                        // The check-out types save only the reused keep box and the three
                        // relationship values. The hidden delete box and the DWF group are not
                        // written.
                        SuppressCheckOutDialog.IncludeChildren = m_childrenCheckBox.Checked;
                        SuppressCheckOutDialog.IncludeParents = m_parentsCheckBox.Checked;
                        SuppressCheckOutDialog.DirectParentsOnly = m_directParentsCheckBox.Checked;

                        break;
                    }
                case OptionSettingDlgType.CheckOutDlgOnFileOpen:
                    {
                        // Written whatever m_bIsBaseVault is, matching the load case, which also
                        // ignores it.
                        SuppressCheckOutDialogOnFileOpen.GetLatestVersion = m_keepCheckBox.Checked;
                        SuppressCheckOutDialogOnFileOpen.IncludeChildren = m_childrenCheckBox.Checked;
                        SuppressCheckOutDialogOnFileOpen.IncludeParents = m_parentsCheckBox.Checked;
                        SuppressCheckOutDialogOnFileOpen.DirectParentsOnly = m_directParentsCheckBox.Checked;

                        break;
                    }
                case OptionSettingDlgType.UndoCheckOutDlg:
                    {
                        // The reused keep box holds the replace working copy choice for undo
                        // check-out.
                        SuppressUndoCheckOutDialog.ReplaceWorkingCopy = m_keepCheckBox.Checked;
                        SuppressUndoCheckOutDialog.IncludeChildren = m_childrenCheckBox.Checked;
                        SuppressUndoCheckOutDialog.IncludeParents = m_parentsCheckBox.Checked;
                        SuppressUndoCheckOutDialog.DirectParentsOnly = m_directParentsCheckBox.Checked;

                        break;
                    }
            }

            return;
        }
    }
}
