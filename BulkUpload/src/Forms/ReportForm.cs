/*
 * Shows an upload report in a web browser that fills a panel under a report toolbar, and lets the
 * user print it. The constructor builds the designer controls first, then adds the browser and
 * wires the toolbar's print event to the browser's print dialog. Callers reach the browser through
 * UploadReport. The close, help and settings buttons each handle their own click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BulkUpload.BApp;
using BulkUpload.Toolbars;
using DevExpress.XtraBars;

namespace BulkUpload.Forms
{
    /// <summary>
    /// Modal dialog that shows the upload report in an embedded browser and lets the user print it.
    /// </summary>
    public class ReportForm : CommonForm
    {
        private WebBrowser m_uploadReport;
        private IContainer components;
        private GroupBox lineGroupBox;
        private Button helpButton;
        private Button cancelButton;
        private UploadReportToolbar uploadReportToolbar1;
        private TopPanelControl topPanelControl1;
        private Panel uiRootPanel;
        private Button settingButton;

        public ReportForm()
        {
            // This must run first, because uiRootPanel, cancelButton and uploadReportToolbar1 are
            // only created inside it and are used just below.
            InitializeComponent();

            // The browser is built in code instead of in InitializeComponent. Its context menu is
            // turned off, so printing is only offered through the toolbar.
            m_uploadReport = new WebBrowser();
            m_uploadReport.Dock = DockStyle.Fill;
            m_uploadReport.IsWebBrowserContextMenuEnabled = false;

            uiRootPanel.Controls.Add(m_uploadReport);

            // Both Enter and Esc go to the close button, so either key dismisses the report.
            AcceptButton = cancelButton;
            CancelButton = cancelButton;

            // 后加的，否则toolbarPanel没露出来
            uiRootPanel.Top = uploadReportToolbar1.Top + uploadReportToolbar1.Height;

            // 事件接管处理
            uploadReportToolbar1.PrintBtnClick += new ButtonClickHandler(uploadReportToolbar1_PrintBtnClick);
        }

        private void uploadReportToolbar1_PrintBtnClick(object sender, ItemClickEventArgs e)
        {
            // A printing failure is only logged, and the report stays open.
            try
            {
                m_uploadReport.ShowPrintDialog();
            }
            catch (Exception ex)
            {
                BApplication.Instance.LogFile.Log(ex);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            // The help button works by simulating an F1 key press.
            HelpProvider.Instance().SendF1Key();
        }

        private void settingButton_Click(object sender, EventArgs e)
        {
            SettingDlg dlg = new SettingDlg();
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so the using
            // block releases it.
            using (dlg)
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Callers use this property to get the browser and load the report into it.
        /// </summary>
        public WebBrowser UploadReport
        {
            get
            {
                return m_uploadReport;
            }
            set
            {
                m_uploadReport = value;
            }
        }

        private void ReportForm_Load(object sender, EventArgs e)
        {
            //icon
            Icon = GeneralUtils.ResourceUtil.GetCommonIcon();
        }

        protected override string GetHelpKeyWord()
        {
            return "HELPID_AUTOLOADEREPORT";
        }

        protected override void Dispose(bool disposing)
        {
            // The null check lets Dispose run safely when no component container was created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ApplyResources takes each control's localized text, size and position from the form's
        /// resource file under the given name.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportForm));
            lineGroupBox = new GroupBox();
            cancelButton = new Button();
            helpButton = new Button();
            uiRootPanel = new Panel();
            uploadReportToolbar1 = new UploadReportToolbar();
            topPanelControl1 = new TopPanelControl();
            settingButton = new Button();
            SuspendLayout();
            // 
            // lineGroupBox
            // 
            resources.ApplyResources(lineGroupBox, "lineGroupBox");
            lineGroupBox.Name = "lineGroupBox";
            lineGroupBox.TabStop = false;
            // 
            // cancelButton
            // 
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new EventHandler(cancelButton_Click);
            // 
            // helpButton
            // 
            resources.ApplyResources(helpButton, "helpButton");
            helpButton.Image = BulkUpload.Properties.Resources.HelpButtonImage;
            helpButton.Name = "helpButton";
            helpButton.UseVisualStyleBackColor = true;
            helpButton.Click += new EventHandler(helpButton_Click);
            // 
            // uiRootPanel
            // 
            resources.ApplyResources(uiRootPanel, "uiRootPanel");
            uiRootPanel.BorderStyle = BorderStyle.Fixed3D;
            uiRootPanel.MinimumSize = new Size(667, 336);
            uiRootPanel.Name = "uiRootPanel";
            // 
            // uploadReportToolbar1
            // 
            resources.ApplyResources(uploadReportToolbar1, "uploadReportToolbar1");
            uploadReportToolbar1.Name = "uploadReportToolbar1";
            // 
            // topPanelControl1
            // 
            resources.ApplyResources(topPanelControl1, "topPanelControl1");
            topPanelControl1.BackColor = Color.White;
            topPanelControl1.Name = "topPanelControl1";
            // 
            // settingButton
            // 
            resources.ApplyResources(settingButton, "settingButton");
            settingButton.Image = BulkUpload.Properties.Resources.SettingButtonImage;
            settingButton.Name = "settingButton";
            settingButton.UseVisualStyleBackColor = true;
            settingButton.Click += new EventHandler(settingButton_Click);
            // 
            // ReportForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(settingButton);
            Controls.Add(uploadReportToolbar1);
            Controls.Add(cancelButton);
            Controls.Add(topPanelControl1);
            Controls.Add(helpButton);
            Controls.Add(lineGroupBox);
            Controls.Add(uiRootPanel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ReportForm";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Show;
            Load += new EventHandler(ReportForm_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
