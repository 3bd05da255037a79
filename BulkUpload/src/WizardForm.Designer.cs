namespace BulkUpload
{
    partial class WizardForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardForm));
            this.uiRootPanel = new System.Windows.Forms.Panel();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.centerPanel = new System.Windows.Forms.Panel();
            this.settingButton = new System.Windows.Forms.Button();
            this.expandButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.lineGroupBox = new System.Windows.Forms.GroupBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.centerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiRootPanel
            // 
            resources.ApplyResources(this.uiRootPanel, "uiRootPanel");
            this.uiRootPanel.Name = "uiRootPanel";
            // 
            // bottomPanel
            // 
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.bottomPanel.Name = "bottomPanel";
            // 
            // centerPanel
            // 
            this.centerPanel.Controls.Add(this.settingButton);
            this.centerPanel.Controls.Add(this.expandButton);
            this.centerPanel.Controls.Add(this.cancelButton);
            this.centerPanel.Controls.Add(this.nextButton);
            this.centerPanel.Controls.Add(this.backButton);
            this.centerPanel.Controls.Add(this.helpButton);
            this.centerPanel.Controls.Add(this.lineGroupBox);
            resources.ApplyResources(this.centerPanel, "centerPanel");
            this.centerPanel.Name = "centerPanel";
            // 
            // settingButton
            // 
            resources.ApplyResources(this.settingButton, "settingButton");
            this.settingButton.Image = global::BulkUpload.Properties.Resources.SettingButtonImage;
            this.settingButton.Name = "settingButton";
            this.toolTip1.SetToolTip(this.settingButton, resources.GetString("settingButton.ToolTip"));
            this.settingButton.UseVisualStyleBackColor = true;
            this.settingButton.Click += new System.EventHandler(this.settingButton_Click);
            // 
            // expandButton
            // 
            resources.ApplyResources(this.expandButton, "expandButton");
            this.expandButton.Name = "expandButton";
            this.expandButton.UseVisualStyleBackColor = true;
            this.expandButton.Click += new System.EventHandler(this.expandButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // nextButton
            // 
            resources.ApplyResources(this.nextButton, "nextButton");
            this.nextButton.Name = "nextButton";
            this.nextButton.UseVisualStyleBackColor = true;
            // 
            // backButton
            // 
            resources.ApplyResources(this.backButton, "backButton");
            this.backButton.Name = "backButton";
            this.backButton.UseVisualStyleBackColor = true;
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Image = global::BulkUpload.Properties.Resources.HelpButtonImage;
            this.helpButton.Name = "helpButton";
            this.toolTip1.SetToolTip(this.helpButton, resources.GetString("helpButton.ToolTip"));
            this.helpButton.UseVisualStyleBackColor = true;
            // 
            // lineGroupBox
            // 
            resources.ApplyResources(this.lineGroupBox, "lineGroupBox");
            this.lineGroupBox.Name = "lineGroupBox";
            this.lineGroupBox.TabStop = false;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // WizardForm
            // 
            this.AcceptButton = this.nextButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.uiRootPanel);
            this.Controls.Add(this.centerPanel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.bottomPanel);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.Name = "WizardForm";
            this.Load += new System.EventHandler(this.WizardForm_Load);
            this.centerPanel.ResumeLayout(false);
            this.centerPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel uiRootPanel;
        private System.Windows.Forms.Panel centerPanel;
        private System.Windows.Forms.Button expandButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.GroupBox lineGroupBox;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button settingButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Splitter splitter1;
    }
}
