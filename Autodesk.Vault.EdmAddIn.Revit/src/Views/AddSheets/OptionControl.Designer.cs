namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddSheets
{
    partial class OptionControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionControl));
            this.m_exportDataLabel = new System.Windows.Forms.Label();
            this.m_elementProperitesCheckBox = new System.Windows.Forms.CheckBox();
            this.m_exportRoomCheckBox = new System.Windows.Forms.CheckBox();
            this.m_exportDataPanel = new System.Windows.Forms.Panel();
            this.m_separatePanel = new System.Windows.Forms.Panel();
            this.m_graphicsPanel = new System.Windows.Forms.Panel();
            this.m_imageQualityComboBox = new System.Windows.Forms.ComboBox();
            this.m_imageQualityLabel = new System.Windows.Forms.Label();
            this.m_compressRadioButton = new System.Windows.Forms.RadioButton();
            this.m_standardRadioButton = new System.Windows.Forms.RadioButton();
            this.m_graphicsLabel = new System.Windows.Forms.Label();
            this.m_separatePanel2 = new System.Windows.Forms.Panel();
            this.m_printSetupLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_oritentationComboBox = new System.Windows.Forms.ComboBox();
            this.m_orientationLabel = new System.Windows.Forms.Label();
            this.m_paperFormatComboBox = new System.Windows.Forms.ComboBox();
            this.m_paperFormatLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.m_dwfDwfxLabel = new System.Windows.Forms.Label();
            this.m_dwfDwfxComboBox = new System.Windows.Forms.ComboBox();
            this.m_sheetFormatLabel = new System.Windows.Forms.Label();
            this.m_exportDataPanel.SuspendLayout();
            this.m_graphicsPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_exportDataLabel
            // 
            resources.ApplyResources(this.m_exportDataLabel, "m_exportDataLabel");
            this.m_exportDataLabel.Name = "m_exportDataLabel";
            // 
            // m_elementProperitesCheckBox
            // 
            resources.ApplyResources(this.m_elementProperitesCheckBox, "m_elementProperitesCheckBox");
            this.m_elementProperitesCheckBox.Name = "m_elementProperitesCheckBox";
            this.m_elementProperitesCheckBox.UseVisualStyleBackColor = true;
            this.m_elementProperitesCheckBox.CheckedChanged += new System.EventHandler(this.m_elementProperitesCheckBox_CheckedChanged);
            // 
            // m_exportRoomCheckBox
            // 
            resources.ApplyResources(this.m_exportRoomCheckBox, "m_exportRoomCheckBox");
            this.m_exportRoomCheckBox.Name = "m_exportRoomCheckBox";
            this.m_exportRoomCheckBox.UseVisualStyleBackColor = true;
            this.m_exportRoomCheckBox.CheckedChanged += new System.EventHandler(this.m_exportRoomCheckBox_CheckedChanged);
            // 
            // m_exportDataPanel
            // 
            resources.ApplyResources(this.m_exportDataPanel, "m_exportDataPanel");
            this.m_exportDataPanel.Controls.Add(this.m_exportDataLabel);
            this.m_exportDataPanel.Controls.Add(this.m_exportRoomCheckBox);
            this.m_exportDataPanel.Controls.Add(this.m_elementProperitesCheckBox);
            this.m_exportDataPanel.Name = "m_exportDataPanel";
            // 
            // m_separatePanel
            // 
            resources.ApplyResources(this.m_separatePanel, "m_separatePanel");
            this.m_separatePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_separatePanel.Name = "m_separatePanel";
            // 
            // m_graphicsPanel
            // 
            resources.ApplyResources(this.m_graphicsPanel, "m_graphicsPanel");
            this.m_graphicsPanel.Controls.Add(this.m_imageQualityComboBox);
            this.m_graphicsPanel.Controls.Add(this.m_imageQualityLabel);
            this.m_graphicsPanel.Controls.Add(this.m_compressRadioButton);
            this.m_graphicsPanel.Controls.Add(this.m_standardRadioButton);
            this.m_graphicsPanel.Controls.Add(this.m_graphicsLabel);
            this.m_graphicsPanel.Name = "m_graphicsPanel";
            // 
            // m_imageQualityComboBox
            // 
            this.m_imageQualityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_imageQualityComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.m_imageQualityComboBox, "m_imageQualityComboBox");
            this.m_imageQualityComboBox.Name = "m_imageQualityComboBox";
            this.m_imageQualityComboBox.SelectedIndexChanged += new System.EventHandler(this.m_imageQualityComboBox_SelectedIndexChanged);
            // 
            // m_imageQualityLabel
            // 
            resources.ApplyResources(this.m_imageQualityLabel, "m_imageQualityLabel");
            this.m_imageQualityLabel.Name = "m_imageQualityLabel";
            // 
            // m_compressRadioButton
            // 
            resources.ApplyResources(this.m_compressRadioButton, "m_compressRadioButton");
            this.m_compressRadioButton.Name = "m_compressRadioButton";
            this.m_compressRadioButton.TabStop = true;
            this.m_compressRadioButton.UseVisualStyleBackColor = true;
            this.m_compressRadioButton.CheckedChanged += new System.EventHandler(this.m_compressRadioButton_CheckedChanged);
            // 
            // m_standardRadioButton
            // 
            resources.ApplyResources(this.m_standardRadioButton, "m_standardRadioButton");
            this.m_standardRadioButton.Name = "m_standardRadioButton";
            this.m_standardRadioButton.TabStop = true;
            this.m_standardRadioButton.UseVisualStyleBackColor = true;
            this.m_standardRadioButton.CheckedChanged += new System.EventHandler(this.m_standardRadioButton_CheckedChanged);
            // 
            // m_graphicsLabel
            // 
            resources.ApplyResources(this.m_graphicsLabel, "m_graphicsLabel");
            this.m_graphicsLabel.Name = "m_graphicsLabel";
            // 
            // m_separatePanel2
            // 
            resources.ApplyResources(this.m_separatePanel2, "m_separatePanel2");
            this.m_separatePanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_separatePanel2.Name = "m_separatePanel2";
            // 
            // m_printSetupLabel
            // 
            resources.ApplyResources(this.m_printSetupLabel, "m_printSetupLabel");
            this.m_printSetupLabel.Name = "m_printSetupLabel";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_oritentationComboBox);
            this.panel1.Controls.Add(this.m_orientationLabel);
            this.panel1.Controls.Add(this.m_paperFormatComboBox);
            this.panel1.Controls.Add(this.m_paperFormatLabel);
            this.panel1.Controls.Add(this.m_printSetupLabel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // m_oritentationComboBox
            // 
            this.m_oritentationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_oritentationComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.m_oritentationComboBox, "m_oritentationComboBox");
            this.m_oritentationComboBox.Name = "m_oritentationComboBox";
            this.m_oritentationComboBox.SelectedIndexChanged += new System.EventHandler(this.m_oritentationComboBox_SelectedIndexChanged);
            // 
            // m_orientationLabel
            // 
            resources.ApplyResources(this.m_orientationLabel, "m_orientationLabel");
            this.m_orientationLabel.Name = "m_orientationLabel";
            // 
            // m_paperFormatComboBox
            // 
            this.m_paperFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_paperFormatComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.m_paperFormatComboBox, "m_paperFormatComboBox");
            this.m_paperFormatComboBox.Name = "m_paperFormatComboBox";
            this.m_paperFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.m_paperFormatComboBox_SelectedIndexChanged);
            // 
            // m_paperFormatLabel
            // 
            resources.ApplyResources(this.m_paperFormatLabel, "m_paperFormatLabel");
            this.m_paperFormatLabel.Name = "m_paperFormatLabel";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Name = "panel2";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.m_dwfDwfxLabel);
            this.panel3.Controls.Add(this.m_dwfDwfxComboBox);
            this.panel3.Controls.Add(this.m_sheetFormatLabel);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // m_dwfDwfxLabel
            // 
            resources.ApplyResources(this.m_dwfDwfxLabel, "m_dwfDwfxLabel");
            this.m_dwfDwfxLabel.Name = "m_dwfDwfxLabel";
            // 
            // m_dwfDwfxComboBox
            // 
            this.m_dwfDwfxComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_dwfDwfxComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.m_dwfDwfxComboBox, "m_dwfDwfxComboBox");
            this.m_dwfDwfxComboBox.Name = "m_dwfDwfxComboBox";
            this.m_dwfDwfxComboBox.SelectedIndexChanged += new System.EventHandler(this.m_dwfDwfxComboBox_SelectedIndexChanged);
            // 
            // m_sheetFormatLabel
            // 
            resources.ApplyResources(this.m_sheetFormatLabel, "m_sheetFormatLabel");
            this.m_sheetFormatLabel.Name = "m_sheetFormatLabel";
            // 
            // OptionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_separatePanel2);
            this.Controls.Add(this.m_graphicsPanel);
            this.Controls.Add(this.m_separatePanel);
            this.Controls.Add(this.m_exportDataPanel);
            this.Name = "OptionControl";
            this.m_exportDataPanel.ResumeLayout(false);
            this.m_exportDataPanel.PerformLayout();
            this.m_graphicsPanel.ResumeLayout(false);
            this.m_graphicsPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label m_exportDataLabel;
        private System.Windows.Forms.CheckBox m_elementProperitesCheckBox;
        private System.Windows.Forms.CheckBox m_exportRoomCheckBox;
        private System.Windows.Forms.Panel m_exportDataPanel;
        private System.Windows.Forms.Panel m_separatePanel;
        private System.Windows.Forms.Panel m_graphicsPanel;
        private System.Windows.Forms.Label m_imageQualityLabel;
        private System.Windows.Forms.RadioButton m_compressRadioButton;
        private System.Windows.Forms.RadioButton m_standardRadioButton;
        private System.Windows.Forms.Label m_graphicsLabel;
        private System.Windows.Forms.ComboBox m_imageQualityComboBox;
        private System.Windows.Forms.Panel m_separatePanel2;
        private System.Windows.Forms.Label m_printSetupLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label m_paperFormatLabel;
        private System.Windows.Forms.ComboBox m_oritentationComboBox;
        private System.Windows.Forms.Label m_orientationLabel;
        private System.Windows.Forms.ComboBox m_paperFormatComboBox;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label m_sheetFormatLabel;
        private System.Windows.Forms.ComboBox m_dwfDwfxComboBox;
        private System.Windows.Forms.Label m_dwfDwfxLabel;
    }
}
