/*
 * A check-in settings dialog that holds the folder-layout check box and radio buttons, plus a
 * publish-option control chosen when the dialog is built. The constructor passes the job-queue
 * flag to IsJobQueueEnabled, which puts either the job-server or the plain publish-option control
 * into the middle row of the layout panel. Most publish properties store the value in a private
 * field and pass it to that control; their getters read it back from the control and refresh the
 * field. When the job-server control reports that job-server publishing was enabled, the dialog
 * forces its model/layout index to the value given through ModelLayoutOptionIndexForJobServer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Connectivity.AutoCAD.Forms.Controls;
using Connectivity.Common;

namespace Connectivity.AutoCAD.Forms {
    public class CheckInSettingsDialog : Connectivity.Common.CommonDialog {

        private static string CheckinSettingsHelpTopic = "DLG_HELP_VAULT_CHECKIN_SETTINGS";

        public CheckInSettingsDialog(bool isJobQueueEnabled) {
            Util.FixFPU();
            InitializeComponent();
            HelpKeyword = CheckinSettingsHelpTopic;
            // This has to come after InitializeComponent, because the IsJobQueueEnabled setter
            // removes controls from and adds them to m_layoutPanel, which InitializeComponent
            // creates.
            IsJobQueueEnabled = isJobQueueEnabled;
        }

        /// <summary>
        /// The whole list is handed to the control again on each call. The return value is the new
        /// item's position: the first call returns 0 and the third returns 2.
        /// </summary>
        public int AddItemToPublishOptionListComboBox(string item) {
            m_modelLayoutOptionList.Add(item);
            if (m_publishOptionControl!=null) {
                m_publishOptionControl.ListComboBoxItems = m_modelLayoutOptionList;
            }
            return (m_modelLayoutOptionList.Count - 1);
        }

        /// <summary>
        ///     Filters the publish method to only use job server if the publish method option
        ///     control has job server enabled.
        /// </summary>
        private void FilterPublishMethod(bool isJobServerEnabled) {
            // Only the UseJobServer method is changed, and only when the job server is disabled;
            // any other method is kept. This updates the cached field only, not the control's
            // selection.
            if (!isJobServerEnabled && m_publishMethod==AbstractPublishOptionControl.PublishMethod.UseJobServer) {
                m_publishMethod = AbstractPublishOptionControl.PublishMethod.LocallyCreateDwf;
            }
        }

        public Control GetOKButton {
            get { return m_OKButton; }
        }

        public Control GetCancelButton {
            get { return m_Cancel; }
        }

        public Control GetHelpButton {
            get { return m_Help; }
        }

        public bool PreserveLocationCheckBoxChecked {
            get { return m_preserveLocationCheckBox.Checked; }
            set { m_preserveLocationCheckBox.Checked = value; }
        }

        public bool UseOneFolderButtonCheckBoxChecked {
            get { return m_useOneFolderButton.Checked; }
            set { m_useOneFolderButton.Checked=value; }
        }

        public bool UseOrganizedFolderButtonCheckBoxChecked {
            get { return m_useOrganizedFolderButton.Checked; }
            set { m_useOrganizedFolderButton.Checked=value; }
        }

        public bool PreserveLocationCheckBoxEnabled {
            get { return m_preserveLocationCheckBox.Enabled; }
            set { m_preserveLocationCheckBox.Enabled = value;}
        }

        public bool UseOneFolderButtonCheckBoxEnabled {
            get { return m_useOneFolderButton.Enabled; }
            set { m_useOneFolderButton.Enabled=value; }
        }

        public bool UseOrganizedFolderButtonCheckBoxEnabled {
            get { return m_useOrganizedFolderButton.Enabled; }
            set { m_useOrganizedFolderButton.Enabled=value;}
        }

        private bool IsJobQueueEnabled {
            set {
                // Whatever publish control was in the panel is taken out before a new one is
                // built, so the layout cell at column 0, row 1 never holds two of them.
                m_layoutPanel.Controls.Remove(m_publishOptionControl);
                // Only the job-server variant is hooked to JobServerPublishEnabled. That is the
                // path that resets the model/layout index to m_modelLayoutOptionIndexForJobServer.
                if (value) {
                    PublishOptionControlWithJobServer jobServer = new PublishOptionControlWithJobServer();
                    jobServer.JobServerPublishEnabled += new EventHandler(this.PublishOptionControlWithJobServer_JobServerPublishEnabled);
                    m_publishOptionControl = (AbstractPublishOptionControl) jobServer;
                } else {
                    m_publishOptionControl = new PublishOptionControlWithoutJobServer();
                }
                // Row 1 lies between groupBox1 at row 0 and the button panel at row 2, both placed
                // in InitializeComponent.
                m_layoutPanel.Controls.Add(m_publishOptionControl, 0, 1);
                m_publishOptionControl.Dock = DockStyle.Fill;
                m_publishOptionControl.TabIndex = 1;
                // Set the Form size to 0,0 otherwise we get an extra bit of area
                // at the bottom of the dialog containing the method options or
                // model/layout drop-down.
                Size = new Size(0,0);
                // The cached method is downgraded here, so with the flag false a cached
                // UseJobServer becomes LocallyCreateDwf.
                FilterPublishMethod(value);
            }
        }

        public bool DisableAndCheckPublishAll {
            set {
                m_disableAndCheckPublishAll = value;
                if (m_publishOptionControl!=null) {
                    m_publishOptionControl.DisableAndCheckPublishAll = value;
                }
            }
        }


        /// <summary>
        /// The getter reads from m_publishOptionControl with no null check. It relies on the
        /// constructor having already built the control.
        /// </summary>
        public AbstractPublishOptionControl.PublishMethod SelectedPublishMethod {
            get {
                // The field is refreshed from the control, so the cache matches what the user
                // picked in the dialog.
                m_publishMethod = m_publishOptionControl.SelectedPublishMethod;
                return m_publishMethod;
            }
            set {
                m_publishMethod = value;
                if (m_publishOptionControl != null) {
                    m_publishOptionControl.SelectedPublishMethod = value;
                }
            }
        }

        public string ModelLayoutOption {
            get {
                // The cached index is refreshed from the control as a side effect, but the getter
                // returns the option's text, not its index.
                m_modelLayoutOption = m_publishOptionControl.ModelLayoutOptionIndex;
                return m_publishOptionControl.ModelLayoutOptionString;
            }
        }

        /// <summary>
        /// This is write-only. Callers read the selection through ModelLayoutOption, which returns
        /// the text.
        /// </summary>
        public int ModelLayoutOptionIndex {
            set {
                m_modelLayoutOption = value;
                if (m_publishOptionControl!=null) {
                    m_publishOptionControl.ModelLayoutOptionIndex = value;
                }
            }
        }

        /// <summary>
        ///     DWG may only have model and options to process based on
        ///     the publish method selected.  The Dialog will remember
        ///     the last settings chosen for the method otherwise we need
        ///     to use the default method option for Job Server.
        /// </summary>
        public int ModelLayoutOptionIndexForJobServer {
            // The stored value is used only when the job-server control raises
            // JobServerPublishEnabled. If it was never set, -1 is passed to the control.
            set { m_modelLayoutOptionIndexForJobServer = value; }
        }

        /// <summary>
        ///     Get or set the state of the IsApplyToAll checkbox in the
        ///     dialog.
        /// </summary>
        public bool IsApplyToAll {
            get {
                // Like SelectedPublishMethod, this reads the control directly and updates the
                // cached field.
                m_isApplyToAll = m_publishOptionControl.IsApplyToAll;
                return m_isApplyToAll;
            }
            set {
                m_isApplyToAll = value;
                if (m_publishOptionControl!=null) {
                    m_publishOptionControl.IsApplyToAll = value;
                }
            }
        }

        //Handle OK button
        private void m_OKButton_Click(Object sender, EventArgs e) {
            // Remember that Click was OK
            DialogResult = DialogResult.OK;
            // Close the Dialog down
            Close();
        }

        //Handle help button
        private void m_Help_Click(Object sender, EventArgs e) {
            ShowHelp();
        }
        
                
        public event EventHandler OnCheckInSettingsDlgExtractDataButton;
        
        private void m_ExtractDataButton_CheckedChanged(object sender, EventArgs e) {
            // The null check skips raising the event when nothing has subscribed.
            if (OnCheckInSettingsDlgExtractDataButton != null)
            {
                //Notify everybody who is subscribed to this event (i.e. "This happened!")
                OnCheckInSettingsDlgExtractDataButton(this, e);
            }
        }
        
        /// <summary>
        /// Raised when this dialog's template selection combobox
        /// selection is changed.
        /// </summary>
        public event EventHandler OnCheckInSettingsDlgtemplateListComboChanged;
        
       private void m_templateListCombo_SelectedIndexChanged(object sender, EventArgs e) {
            if (OnCheckInSettingsDlgtemplateListComboChanged != null)
            {
                //Notify everybody who is subscribed to this event (i.e. "This happened!")
                OnCheckInSettingsDlgtemplateListComboChanged(this, e);
            }
        }
        
        /// <summary>
        /// Gets or sets the event called when dialog's
        /// (CheckInSettingsDialog) template list combo index
        /// is changed.
        /// </summary>
        /// <value>
        /// The on check in settings dlg template list combo box
        /// control changed.
        /// </value>
        public EventHandler OnCheckInSettingsDlgTemplateListComboChangedClicked {
            // Inside the class the event acts as its delegate field, so this setter replaces every
            // current subscriber rather than adding one.
            get { return OnCheckInSettingsDlgtemplateListComboChanged; }
            set { OnCheckInSettingsDlgtemplateListComboChanged = value; }
        }

        /// <summary>
        /// As with the template-combo property, assigning this replaces the whole invocation list
        /// of OnCheckInSettingsDlgExtractDataButton.
        /// </summary>
        public EventHandler  OnCheckInSettingsDlgExtractDataButtonClicked {
            get { return OnCheckInSettingsDlgExtractDataButton; }
            set { OnCheckInSettingsDlgExtractDataButton = value; }
        }
        
        /// <summary>
        /// This is subscribed only in the IsJobQueueEnabled setter when the flag is true, and it
        /// overrides whatever model/layout index the user last chose.
        /// </summary>
        public void PublishOptionControlWithJobServer_JobServerPublishEnabled(Object sender, EventArgs e) {
                    // Force the ModelLayout Combo to the default setting
                    m_publishOptionControl.ModelLayoutOptionIndex = m_modelLayoutOptionIndexForJobServer;
                }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Child components are disposed only on an explicit Dispose call (disposing true), not
            // from a finalizer.
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Private Members

        /// <summary>
        /// This stays null until the IsJobQueueEnabled setter runs in the constructor. After that
        /// it holds either the job-server or the plain variant.
        /// </summary>
        AbstractPublishOptionControl m_publishOptionControl = null;
		/// <summary>
		/// This caches the method last set or read, and FilterPublishMethod can change it.
		/// </summary>
		AbstractPublishOptionControl.PublishMethod m_publishMethod;
        int m_modelLayoutOption = 0;
        bool m_disableAndCheckPublishAll = false;
        /// <summary>
        /// Items build up here for the whole life of the dialog and are never removed. Each index
        /// returned by AddItemToPublishOptionListComboBox points into this list.
        /// </summary>
        List<string> m_modelLayoutOptionList = new List<string>();
        bool m_isApplyToAll = false;
        /// <summary>
        /// -1 means no job-server default has been set through ModelLayoutOptionIndexForJobServer.
        /// </summary>
        private int m_modelLayoutOptionIndexForJobServer = -1;
        #endregion

        #region Windows Form Designer generated code
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox m_preserveLocationCheckBox;
        private System.Windows.Forms.RadioButton m_useOneFolderButton;
        private System.Windows.Forms.RadioButton m_useOrganizedFolderButton;
        private System.Windows.Forms.Button m_Help;
        private System.Windows.Forms.Button m_Cancel;
        private System.Windows.Forms.Button m_OKButton;
        private System.Windows.Forms.TableLayoutPanel m_layoutPanel;
        private System.Windows.Forms.Panel m_buttonPanel;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckInSettingsDialog));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_preserveLocationCheckBox = new System.Windows.Forms.CheckBox();
            this.m_useOneFolderButton = new System.Windows.Forms.RadioButton();
            this.m_useOrganizedFolderButton = new System.Windows.Forms.RadioButton();
            this.m_Help = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_buttonPanel = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.m_layoutPanel.SuspendLayout();
            this.m_buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_preserveLocationCheckBox);
            this.groupBox1.Controls.Add(this.m_useOneFolderButton);
            this.groupBox1.Controls.Add(this.m_useOrganizedFolderButton);
            this.groupBox1.MinimumSize = new System.Drawing.Size(308, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_preserveLocationCheckBox
            // 
            resources.ApplyResources(this.m_preserveLocationCheckBox, "m_preserveLocationCheckBox");
            this.m_preserveLocationCheckBox.Name = "m_preserveLocationCheckBox";
            this.m_preserveLocationCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_useOneFolderButton
            // 
            resources.ApplyResources(this.m_useOneFolderButton, "m_useOneFolderButton");
            this.m_useOneFolderButton.Name = "m_useOneFolderButton";
            this.m_useOneFolderButton.TabStop = true;
            this.m_useOneFolderButton.UseVisualStyleBackColor = true;
            // 
            // m_useOrganizedFolderButton
            // 
            resources.ApplyResources(this.m_useOrganizedFolderButton, "m_useOrganizedFolderButton");
            this.m_useOrganizedFolderButton.Name = "m_useOrganizedFolderButton";
            this.m_useOrganizedFolderButton.TabStop = true;
            this.m_useOrganizedFolderButton.UseVisualStyleBackColor = true;
            // 
            // m_Help
            // 
            resources.ApplyResources(this.m_Help, "m_Help");
            this.m_Help.Name = "m_Help";
            this.m_Help.UseVisualStyleBackColor = true;
            this.m_Help.Click += new System.EventHandler(this.m_Help_Click);
            // 
            // m_Cancel
            // 
            this.m_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_Cancel, "m_Cancel");
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_OKButton
            // 
            this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.m_OKButton, "m_OKButton");
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler(this.m_OKButton_Click);
            // 
            // m_layoutPanel
            // 
            resources.ApplyResources(this.m_layoutPanel, "m_layoutPanel");
            this.m_layoutPanel.Controls.Add(this.m_buttonPanel, 0, 2);
            this.m_layoutPanel.Controls.Add(this.groupBox1, 0, 0);
            this.m_layoutPanel.Name = "m_layoutPanel";
            // 
            // m_buttonPanel
            // 
            resources.ApplyResources(this.m_buttonPanel, "m_buttonPanel");
            this.m_buttonPanel.Controls.Add(this.m_OKButton);
            this.m_buttonPanel.Controls.Add(this.m_Help);
            this.m_buttonPanel.Controls.Add(this.m_Cancel);
            this.m_buttonPanel.Name = "m_buttonPanel";
            // 
            // CheckInSettingsDialog
            // 
            this.AcceptButton = this.m_OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_Cancel;
            this.Controls.Add(this.m_layoutPanel);
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "CheckInSettingsDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.m_layoutPanel.ResumeLayout(false);
            this.m_layoutPanel.PerformLayout();
            this.m_buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
