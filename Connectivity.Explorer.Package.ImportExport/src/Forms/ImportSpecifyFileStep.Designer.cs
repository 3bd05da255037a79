namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    partial class ImportSpecifyFileStep
    {
        private System.Windows.Forms.Label m_importSpecifyFileSeleFileLabel;
        private System.Windows.Forms.Label m_importSpecifyFileTilteLabel;
        private System.Windows.Forms.Label m_importSpecifyFileTypeLabel;
        private System.Windows.Forms.Label m_importSpecifyFileNextLabel;
        private System.Windows.Forms.Label m_importSpecifyFileDesLabel;
        private DevExpress.XtraEditors.SimpleButton m_importSpecifyFileBrowseButton;
        private DevExpress.XtraEditors.ListBoxControl m_importSpecifyFileListBox;
        private DevExpress.XtraEditors.GroupControl m_importSpecifyFileBOMGroupBox;
        private DevExpress.XtraEditors.CheckEdit m_importSpecifyFileLevelRadioButton;
        private DevExpress.XtraEditors.CheckEdit m_importSpecifyFileParentRadioButton;
        private DevExpress.XtraEditors.TextEdit m_importSpecifyFilePathTextBox;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportSpecifyFileStep));
            this.m_importSpecifyFileTypeLabel = new System.Windows.Forms.Label();
            this.m_importSpecifyFileListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.m_importSpecifyFileBOMGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_importSpecifyFileLevelRadioButton = new DevExpress.XtraEditors.CheckEdit();
            this.m_importSpecifyFileParentRadioButton = new DevExpress.XtraEditors.CheckEdit();
            this.m_importSpecifyFileBrowseButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_importSpecifyFileNextLabel = new System.Windows.Forms.Label();
            this.m_importSpecifyFileSeleFileLabel = new System.Windows.Forms.Label();
            this.m_importSpecifyFileTilteLabel = new System.Windows.Forms.Label();
            this.m_importSpecifyFileDesLabel = new System.Windows.Forms.Label();
            this.m_importSpecifyFilePathTextBox = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_importSpecifyFileListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_importSpecifyFileBOMGroupBox)).BeginInit();
            this.m_importSpecifyFileBOMGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_importSpecifyFileLevelRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_importSpecifyFileParentRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_importSpecifyFilePathTextBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_importSpecifyFileTypeLabel
            // 
            resources.ApplyResources(this.m_importSpecifyFileTypeLabel, "m_importSpecifyFileTypeLabel");
            this.m_importSpecifyFileTypeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_importSpecifyFileTypeLabel.Name = "m_importSpecifyFileTypeLabel";
            // 
            // m_importSpecifyFileListBox
            // 
            resources.ApplyResources(this.m_importSpecifyFileListBox, "m_importSpecifyFileListBox");
            this.m_importSpecifyFileListBox.Items.AddRange(new object[] {
            resources.GetString("m_importSpecifyFileListBox.Items"),
            resources.GetString("m_importSpecifyFileListBox.Items1"),
            resources.GetString("m_importSpecifyFileListBox.Items2"),
            resources.GetString("m_importSpecifyFileListBox.Items3")});
            this.m_importSpecifyFileListBox.Name = "m_importSpecifyFileListBox";
            this.m_importSpecifyFileListBox.SelectedIndexChanged += new System.EventHandler(this.m_importSpecifyFileListBox_SelectedIndexChanged);
            // 
            // m_importSpecifyFileBOMGroupBox
            // 
            resources.ApplyResources(this.m_importSpecifyFileBOMGroupBox, "m_importSpecifyFileBOMGroupBox");
            this.m_importSpecifyFileBOMGroupBox.Controls.Add(this.m_importSpecifyFileLevelRadioButton);
            this.m_importSpecifyFileBOMGroupBox.Controls.Add(this.m_importSpecifyFileParentRadioButton);
            this.m_importSpecifyFileBOMGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.m_importSpecifyFileBOMGroupBox.Name = "m_importSpecifyFileBOMGroupBox";
            // 
            // m_importSpecifyFileLevelRadioButton
            // 
            resources.ApplyResources(this.m_importSpecifyFileLevelRadioButton, "m_importSpecifyFileLevelRadioButton");
            this.m_importSpecifyFileLevelRadioButton.Name = "m_importSpecifyFileLevelRadioButton";
            this.m_importSpecifyFileLevelRadioButton.Properties.AutoWidth = true;
            this.m_importSpecifyFileLevelRadioButton.Properties.Caption = resources.GetString("m_importSpecifyFileLevelRadioButton.Properties.Caption");
            this.m_importSpecifyFileLevelRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.m_importSpecifyFileLevelRadioButton.Properties.RadioGroupIndex = 1;
            this.m_importSpecifyFileLevelRadioButton.CheckedChanged += new System.EventHandler(this.m_importSpecifyFileLevelRadioButton_CheckedChanged);
            // 
            // m_importSpecifyFileParentRadioButton
            // 
            resources.ApplyResources(this.m_importSpecifyFileParentRadioButton, "m_importSpecifyFileParentRadioButton");
            this.m_importSpecifyFileParentRadioButton.Name = "m_importSpecifyFileParentRadioButton";
            this.m_importSpecifyFileParentRadioButton.Properties.AutoWidth = true;
            this.m_importSpecifyFileParentRadioButton.Properties.Caption = resources.GetString("m_importSpecifyFileParentRadioButton.Properties.Caption");
            this.m_importSpecifyFileParentRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.m_importSpecifyFileParentRadioButton.Properties.RadioGroupIndex = 1;
            this.m_importSpecifyFileParentRadioButton.TabStop = false;
            this.m_importSpecifyFileParentRadioButton.CheckedChanged += new System.EventHandler(this.m_importSpecifyFileParentRadioButton_CheckedChanged);
            // 
            // m_importSpecifyFileBrowseButton
            // 
            resources.ApplyResources(this.m_importSpecifyFileBrowseButton, "m_importSpecifyFileBrowseButton");
            this.m_importSpecifyFileBrowseButton.Name = "m_importSpecifyFileBrowseButton";
            this.m_importSpecifyFileBrowseButton.Click += new System.EventHandler(this.m_importSpecifyFileBrowseButton_Click);
            // 
            // m_importSpecifyFileNextLabel
            // 
            resources.ApplyResources(this.m_importSpecifyFileNextLabel, "m_importSpecifyFileNextLabel");
            this.m_importSpecifyFileNextLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_importSpecifyFileNextLabel.Name = "m_importSpecifyFileNextLabel";
            // 
            // m_importSpecifyFileSeleFileLabel
            // 
            resources.ApplyResources(this.m_importSpecifyFileSeleFileLabel, "m_importSpecifyFileSeleFileLabel");
            this.m_importSpecifyFileSeleFileLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_importSpecifyFileSeleFileLabel.Name = "m_importSpecifyFileSeleFileLabel";
            // 
            // m_importSpecifyFileTilteLabel
            // 
            resources.ApplyResources(this.m_importSpecifyFileTilteLabel, "m_importSpecifyFileTilteLabel");
            this.m_importSpecifyFileTilteLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_importSpecifyFileTilteLabel.Name = "m_importSpecifyFileTilteLabel";
            // 
            // m_importSpecifyFileDesLabel
            // 
            resources.ApplyResources(this.m_importSpecifyFileDesLabel, "m_importSpecifyFileDesLabel");
            this.m_importSpecifyFileDesLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_importSpecifyFileDesLabel.Name = "m_importSpecifyFileDesLabel";
            // 
            // m_importSpecifyFilePathTextBox
            // 
            resources.ApplyResources(this.m_importSpecifyFilePathTextBox, "m_importSpecifyFilePathTextBox");
            this.m_importSpecifyFilePathTextBox.Name = "m_importSpecifyFilePathTextBox";
            this.m_importSpecifyFilePathTextBox.Properties.NullValuePrompt = resources.GetString("m_importSpecifyFilePathTextBox.Properties.NullValuePrompt");
            this.m_importSpecifyFilePathTextBox.TextChanged += new System.EventHandler(this.m_importSpecifyFilePathTextBox_TextChanged);
            // 
            // ImportSpecifyFileStep
            // 
            this.Controls.Add(this.m_importSpecifyFilePathTextBox);
            this.Controls.Add(this.m_importSpecifyFileDesLabel);
            this.Controls.Add(this.m_importSpecifyFileTilteLabel);
            this.Controls.Add(this.m_importSpecifyFileBOMGroupBox);
            this.Controls.Add(this.m_importSpecifyFileListBox);
            this.Controls.Add(this.m_importSpecifyFileTypeLabel);
            this.Controls.Add(this.m_importSpecifyFileBrowseButton);
            this.Controls.Add(this.m_importSpecifyFileSeleFileLabel);
            this.Controls.Add(this.m_importSpecifyFileNextLabel);
            resources.ApplyResources(this, "$this");
            this.Name = "ImportSpecifyFileStep";
            ((System.ComponentModel.ISupportInitialize)(this.m_importSpecifyFileListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_importSpecifyFileBOMGroupBox)).EndInit();
            this.m_importSpecifyFileBOMGroupBox.ResumeLayout(false);
            this.m_importSpecifyFileBOMGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_importSpecifyFileLevelRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_importSpecifyFileParentRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_importSpecifyFilePathTextBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
