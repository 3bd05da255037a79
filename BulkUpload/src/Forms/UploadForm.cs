/*
 * Hosts an upload progress control in a dialog and starts its upload to the vault when the form
 * loads. The constructor docks the progress control into the root panel and hooks Closing, so
 * every close, including one from the Cancel button, first checks the upload thread. If that
 * thread is alive, the user is asked to confirm. On Yes the upload is stopped and the form pumps
 * messages until the thread ends; on No the close is cancelled. After a permitted close, the
 * wizard's data sub-setting step is told that uploading has ended.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BulkUpload.BApp;
using BulkUpload.Utils;


namespace BulkUpload.Forms
{
    public class UploadForm : CommonForm
    {
        private UploadProgressControl m_uploadProgress;
        private IContainer components;
        private Panel uiRootPanel;
        private GroupBox lineGroupBox;
        private Button helpButton;
        private Button cancelButton;
        private Button btnSetting;
        private ToolTip tooltip1;

        public UploadForm()
        {
            InitializeComponent();

            // UploadProgress
            m_uploadProgress = new UploadProgressControl();
            // Gives the progress control a reference back to this form.
            m_uploadProgress.UploadForm = this;
            m_uploadProgress.Dock = DockStyle.Fill;

            uiRootPanel.Controls.Add(m_uploadProgress);

            // With Cancel as the accept button, pressing Enter triggers cancelButton_Click and so
            // starts a close.
            AcceptButton = cancelButton;

            // Closing
            Closing += new System.ComponentModel.CancelEventHandler(UploadForm_Closing);
        }

        private void UploadForm_Load(object sender, EventArgs e)
        {
            //icon
            Icon = GeneralUtils.ResourceUtil.GetCommonIcon();

            m_uploadProgress.UploadFilesToVault();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            HelpProvider.Instance().SendF1Key();
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            SettingDlg dlg = new SettingDlg();
            using (dlg)
            {
                dlg.ShowDialog();
            }
        }

        private void UploadForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_uploadProgress.UploadThread.IsAlive)
            {
                DialogResult dr;

                // Picks a separate warning text while the progress control reports DWF creation;
                // both prompts are Yes/No.
                if (m_uploadProgress.IsCreatingDWF)
                {
                    dr = MessageBox.Show(this, GeneralUtils.ResourceUtil.GetString("IDS_WARNING_CANCELCREATEDWF"),
                        GeneralUtils.ResourceUtil.GetString("IDS_WARNINGDIALOG_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                }
                else
                {
                    dr = MessageBox.Show(this, GeneralUtils.ResourceUtil.GetString("IDS_FILES_IN_UPLOADING"),
                        GeneralUtils.ResourceUtil.GetString("IDS_WARNINGDIALOG_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                }

                if (DialogResult.Yes == dr)
                {
                    m_uploadProgress.Stop();
                    // Disabling the form blocks further input while the loop below waits on the UI
                    // thread; DoEvents keeps messages pumped so the window still repaints until
                    // the upload thread exits.
                    this.Enabled = false;

                    while (m_uploadProgress.UploadThread.IsAlive)
                    {
                        Application.DoEvents();
                    }
                }
                else
                {
                    // Keeps the form open and the upload running; the return also skips clearing
                    // the wizard's uploading flag.
                    e.Cancel = true;

                    return;
                }
            }

            // The cast gives null when the step's control is not a DataSubSettingControl, and the
            // flag is then left alone.
            DataSubSettingControl dataSubSettingControl = WizardController.Instance.GetWizardControl(WizardStepType.DataSubSetting) as DataSubSettingControl;
            if (dataSubSettingControl != null)
            {
                dataSubSettingControl.IsUploading = false;
            }
        }

        public void FocusCancelButton()
        {
            this.cancelButton.Focus();
        }

        protected override string GetHelpKeyWord()
        {
            return "HELPID_BULKUPLOADPROGRESS";
        }

        public bool EnabledCancel
        {
            set
            {
                cancelButton.Enabled = value;

                // In auto mode, enabling Cancel immediately clicks it, so the form closes with no
                // user action.
                if (value && GlobalSettings.Instance.InAutoMode)
                {
                    cancelButton.PerformClick();
                }
            }
        }

        public UploadProgressControl UploadProgressControl
        {
            get { return m_uploadProgress; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UploadForm));
            cancelButton = new Button();
            uiRootPanel = new Panel();
            lineGroupBox = new GroupBox();
            helpButton = new Button();
            btnSetting = new Button();
            tooltip1 = new ToolTip(components);
            SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new EventHandler(cancelButton_Click);
            // 
            // uiRootPanel
            // 
            resources.ApplyResources(uiRootPanel, "uiRootPanel");
            uiRootPanel.Name = "uiRootPanel";
            // 
            // lineGroupBox
            // 
            resources.ApplyResources(lineGroupBox, "lineGroupBox");
            lineGroupBox.Name = "lineGroupBox";
            lineGroupBox.TabStop = false;
            // 
            // helpButton
            // 
            resources.ApplyResources(helpButton, "helpButton");
            helpButton.Image = BulkUpload.Properties.Resources.HelpButtonImage;
            helpButton.Name = "helpButton";
            tooltip1.SetToolTip(helpButton, resources.GetString("helpButton.ToolTip"));
            helpButton.UseVisualStyleBackColor = true;
            helpButton.Click += new EventHandler(helpButton_Click);
            // 
            // btnSetting
            // 
            resources.ApplyResources(btnSetting, "btnSetting");
            btnSetting.Image = BulkUpload.Properties.Resources.SettingButtonImage;
            btnSetting.Name = "btnSetting";
            tooltip1.SetToolTip(btnSetting, resources.GetString("btnSetting.ToolTip"));
            btnSetting.UseVisualStyleBackColor = true;
            btnSetting.Click += new EventHandler(btnSetting_Click);
            // 
            // UploadForm
            // 
            AcceptButton = cancelButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnSetting);
            Controls.Add(cancelButton);
            Controls.Add(helpButton);
            Controls.Add(lineGroupBox);
            Controls.Add(uiRootPanel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UploadForm";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Show;
            Load += new EventHandler(UploadForm_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
