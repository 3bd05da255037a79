namespace Autodesk.Vault.EdmAddIn.Revit.Controls
{
    partial class LinkFileDlgSideBar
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinkFileDlgSideBar));
            this.m_linkRVTOptionPanel = new System.Windows.Forms.Panel();
            this.m_linkRvtOptionGroupBox = new System.Windows.Forms.GroupBox();
            this.m_rvtWorkSetLabel = new System.Windows.Forms.Label();
            this.m_rvtWorksetComboBox = new System.Windows.Forms.ComboBox();
            this.m_rvtPositionPanelComboBox = new System.Windows.Forms.ComboBox();
            this.m_rvtPositionLabel = new System.Windows.Forms.Label();
            this.m_linkCADOptionPanel = new System.Windows.Forms.Panel();
            this.m_linkCADOptionGroupBox = new System.Windows.Forms.GroupBox();
            this.m_cadOrientViewCheckBox = new System.Windows.Forms.CheckBox();
            this.m_cadCorrectLineCheckBox = new System.Windows.Forms.CheckBox();
            this.m_cadPoistionComboBox = new System.Windows.Forms.ComboBox();
            this.m_cadPositionLabel = new System.Windows.Forms.Label();
            this.m_cadColorLabel = new System.Windows.Forms.Label();
            this.m_cadColorsComboBox = new System.Windows.Forms.ComboBox();
            this.m_cadUnitTextBox = new System.Windows.Forms.TextBox();
            this.m_cadLayerLabel = new System.Windows.Forms.Label();
            this.m_cadUnitComboBox = new System.Windows.Forms.ComboBox();
            this.m_cadLayerComboBox = new System.Windows.Forms.ComboBox();
            this.m_cadUnitLabel = new System.Windows.Forms.Label();
            this.m_cadPlaceLabel = new System.Windows.Forms.Label();
            this.m_cadPlaceComboBox = new System.Windows.Forms.ComboBox();
            this.m_linkRVTOptionPanel.SuspendLayout();
            this.m_linkRvtOptionGroupBox.SuspendLayout();
            this.m_linkCADOptionPanel.SuspendLayout();
            this.m_linkCADOptionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_linkRVTOptionPanel
            // 
            this.m_linkRVTOptionPanel.Controls.Add(this.m_linkRvtOptionGroupBox);
            resources.ApplyResources(this.m_linkRVTOptionPanel, "m_linkRVTOptionPanel");
            this.m_linkRVTOptionPanel.Name = "m_linkRVTOptionPanel";
            // 
            // m_linkRvtOptionGroupBox
            // 
            this.m_linkRvtOptionGroupBox.BackColor = System.Drawing.SystemColors.Control;
            this.m_linkRvtOptionGroupBox.Controls.Add(this.m_rvtWorkSetLabel);
            this.m_linkRvtOptionGroupBox.Controls.Add(this.m_rvtWorksetComboBox);
            this.m_linkRvtOptionGroupBox.Controls.Add(this.m_rvtPositionPanelComboBox);
            this.m_linkRvtOptionGroupBox.Controls.Add(this.m_rvtPositionLabel);
            resources.ApplyResources(this.m_linkRvtOptionGroupBox, "m_linkRvtOptionGroupBox");
            this.m_linkRvtOptionGroupBox.Name = "m_linkRvtOptionGroupBox";
            this.m_linkRvtOptionGroupBox.TabStop = false;
            // 
            // m_rvtWorkSetLabel
            // 
            resources.ApplyResources(this.m_rvtWorkSetLabel, "m_rvtWorkSetLabel");
            this.m_rvtWorkSetLabel.Name = "m_rvtWorkSetLabel";
            // 
            // m_rvtWorksetComboBox
            // 
            resources.ApplyResources(this.m_rvtWorksetComboBox, "m_rvtWorksetComboBox");
            this.m_rvtWorksetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_rvtWorksetComboBox.FormattingEnabled = true;
            this.m_rvtWorksetComboBox.Items.AddRange(new object[] {
            resources.GetString("m_rvtWorksetComboBox.Items")});
            this.m_rvtWorksetComboBox.Name = "m_rvtWorksetComboBox";
            // 
            // m_rvtPositionPanelComboBox
            // 
            resources.ApplyResources(this.m_rvtPositionPanelComboBox, "m_rvtPositionPanelComboBox");
            this.m_rvtPositionPanelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_rvtPositionPanelComboBox.FormattingEnabled = true;
            this.m_rvtPositionPanelComboBox.Items.AddRange(new object[] {
            resources.GetString("m_rvtPositionPanelComboBox.Items"),
            resources.GetString("m_rvtPositionPanelComboBox.Items1"),
            resources.GetString("m_rvtPositionPanelComboBox.Items2"),
            resources.GetString("m_rvtPositionPanelComboBox.Items3"),
            resources.GetString("m_rvtPositionPanelComboBox.Items4")});
            this.m_rvtPositionPanelComboBox.Name = "m_rvtPositionPanelComboBox";
            // 
            // m_rvtPositionLabel
            // 
            resources.ApplyResources(this.m_rvtPositionLabel, "m_rvtPositionLabel");
            this.m_rvtPositionLabel.Name = "m_rvtPositionLabel";
            // 
            // m_linkCADOptionPanel
            // 
            this.m_linkCADOptionPanel.Controls.Add(this.m_linkCADOptionGroupBox);
            resources.ApplyResources(this.m_linkCADOptionPanel, "m_linkCADOptionPanel");
            this.m_linkCADOptionPanel.Name = "m_linkCADOptionPanel";
            // 
            // m_linkCADOptionGroupBox
            // 
            this.m_linkCADOptionGroupBox.BackColor = System.Drawing.SystemColors.Control;
            this.m_linkCADOptionGroupBox.Controls.Add(this.m_cadOrientViewCheckBox);
            this.m_linkCADOptionGroupBox.Controls.Add(this.m_cadCorrectLineCheckBox);
            this.m_linkCADOptionGroupBox.Controls.Add(this.m_cadPoistionComboBox);
            this.m_linkCADOptionGroupBox.Controls.Add(this.m_cadPositionLabel);
            this.m_linkCADOptionGroupBox.Controls.Add(this.m_cadColorLabel);
            this.m_linkCADOptionGroupBox.Controls.Add(this.m_cadColorsComboBox);
            this.m_linkCADOptionGroupBox.Controls.Add(this.m_cadUnitTextBox);
            this.m_linkCADOptionGroupBox.Controls.Add(this.m_cadLayerLabel);
            this.m_linkCADOptionGroupBox.Controls.Add(this.m_cadUnitComboBox);
            this.m_linkCADOptionGroupBox.Controls.Add(this.m_cadLayerComboBox);
            this.m_linkCADOptionGroupBox.Controls.Add(this.m_cadUnitLabel);
            this.m_linkCADOptionGroupBox.Controls.Add(this.m_cadPlaceLabel);
            this.m_linkCADOptionGroupBox.Controls.Add(this.m_cadPlaceComboBox);
            resources.ApplyResources(this.m_linkCADOptionGroupBox, "m_linkCADOptionGroupBox");
            this.m_linkCADOptionGroupBox.Name = "m_linkCADOptionGroupBox";
            this.m_linkCADOptionGroupBox.TabStop = false;
            // 
            // m_cadOrientViewCheckBox
            // 
            resources.ApplyResources(this.m_cadOrientViewCheckBox, "m_cadOrientViewCheckBox");
            this.m_cadOrientViewCheckBox.Checked = true;
            this.m_cadOrientViewCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_cadOrientViewCheckBox.Name = "m_cadOrientViewCheckBox";
            this.m_cadOrientViewCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_cadCorrectLineCheckBox
            // 
            this.m_cadCorrectLineCheckBox.AllowDrop = true;
            resources.ApplyResources(this.m_cadCorrectLineCheckBox, "m_cadCorrectLineCheckBox");
            this.m_cadCorrectLineCheckBox.Checked = true;
            this.m_cadCorrectLineCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_cadCorrectLineCheckBox.Name = "m_cadCorrectLineCheckBox";
            this.m_cadCorrectLineCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_cadPoistionComboBox
            // 
            resources.ApplyResources(this.m_cadPoistionComboBox, "m_cadPoistionComboBox");
            this.m_cadPoistionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cadPoistionComboBox.FormattingEnabled = true;
            this.m_cadPoistionComboBox.Items.AddRange(new object[] {
            resources.GetString("m_cadPoistionComboBox.Items"),
            resources.GetString("m_cadPoistionComboBox.Items1"),
            resources.GetString("m_cadPoistionComboBox.Items2"),
            resources.GetString("m_cadPoistionComboBox.Items3"),
            resources.GetString("m_cadPoistionComboBox.Items4"),
            resources.GetString("m_cadPoistionComboBox.Items5")});
            this.m_cadPoistionComboBox.Name = "m_cadPoistionComboBox";
            // 
            // m_cadPositionLabel
            // 
            resources.ApplyResources(this.m_cadPositionLabel, "m_cadPositionLabel");
            this.m_cadPositionLabel.Name = "m_cadPositionLabel";
            // 
            // m_cadColorLabel
            // 
            resources.ApplyResources(this.m_cadColorLabel, "m_cadColorLabel");
            this.m_cadColorLabel.Name = "m_cadColorLabel";
            // 
            // m_cadColorsComboBox
            // 
            resources.ApplyResources(this.m_cadColorsComboBox, "m_cadColorsComboBox");
            this.m_cadColorsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cadColorsComboBox.FormattingEnabled = true;
            this.m_cadColorsComboBox.Items.AddRange(new object[] {
            resources.GetString("m_cadColorsComboBox.Items"),
            resources.GetString("m_cadColorsComboBox.Items1"),
            resources.GetString("m_cadColorsComboBox.Items2")});
            this.m_cadColorsComboBox.Name = "m_cadColorsComboBox";
            // 
            // m_cadUnitTextBox
            // 
            resources.ApplyResources(this.m_cadUnitTextBox, "m_cadUnitTextBox");
            this.m_cadUnitTextBox.Name = "m_cadUnitTextBox";
            // 
            // m_cadLayerLabel
            // 
            resources.ApplyResources(this.m_cadLayerLabel, "m_cadLayerLabel");
            this.m_cadLayerLabel.Name = "m_cadLayerLabel";
            // 
            // m_cadUnitComboBox
            // 
            resources.ApplyResources(this.m_cadUnitComboBox, "m_cadUnitComboBox");
            this.m_cadUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cadUnitComboBox.FormattingEnabled = true;
            this.m_cadUnitComboBox.Items.AddRange(new object[] {
            resources.GetString("m_cadUnitComboBox.Items"),
            resources.GetString("m_cadUnitComboBox.Items1"),
            resources.GetString("m_cadUnitComboBox.Items2"),
            resources.GetString("m_cadUnitComboBox.Items3"),
            resources.GetString("m_cadUnitComboBox.Items4"),
            resources.GetString("m_cadUnitComboBox.Items5"),
            resources.GetString("m_cadUnitComboBox.Items6"),
            resources.GetString("m_cadUnitComboBox.Items7")});
            this.m_cadUnitComboBox.Name = "m_cadUnitComboBox";
            // 
            // m_cadLayerComboBox
            // 
            resources.ApplyResources(this.m_cadLayerComboBox, "m_cadLayerComboBox");
            this.m_cadLayerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cadLayerComboBox.FormattingEnabled = true;
            this.m_cadLayerComboBox.Items.AddRange(new object[] {
            resources.GetString("m_cadLayerComboBox.Items"),
            resources.GetString("m_cadLayerComboBox.Items1"),
            resources.GetString("m_cadLayerComboBox.Items2")});
            this.m_cadLayerComboBox.Name = "m_cadLayerComboBox";
            // 
            // m_cadUnitLabel
            // 
            resources.ApplyResources(this.m_cadUnitLabel, "m_cadUnitLabel");
            this.m_cadUnitLabel.Name = "m_cadUnitLabel";
            // 
            // m_cadPlaceLabel
            // 
            resources.ApplyResources(this.m_cadPlaceLabel, "m_cadPlaceLabel");
            this.m_cadPlaceLabel.Name = "m_cadPlaceLabel";
            // 
            // m_cadPlaceComboBox
            // 
            resources.ApplyResources(this.m_cadPlaceComboBox, "m_cadPlaceComboBox");
            this.m_cadPlaceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cadPlaceComboBox.FormattingEnabled = true;
            this.m_cadPlaceComboBox.Items.AddRange(new object[] {
            resources.GetString("m_cadPlaceComboBox.Items")});
            this.m_cadPlaceComboBox.Name = "m_cadPlaceComboBox";
            // 
            // LinkFileDlgSideBar
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_linkCADOptionPanel);
            this.Controls.Add(this.m_linkRVTOptionPanel);
            this.Name = "LinkFileDlgSideBar";
            this.m_linkRVTOptionPanel.ResumeLayout(false);
            this.m_linkRvtOptionGroupBox.ResumeLayout(false);
            this.m_linkRvtOptionGroupBox.PerformLayout();
            this.m_linkCADOptionPanel.ResumeLayout(false);
            this.m_linkCADOptionGroupBox.ResumeLayout(false);
            this.m_linkCADOptionGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel m_linkRVTOptionPanel;
        private System.Windows.Forms.GroupBox m_linkRvtOptionGroupBox;
        private System.Windows.Forms.Panel m_linkCADOptionPanel;
        private System.Windows.Forms.GroupBox m_linkCADOptionGroupBox;
        private System.Windows.Forms.ComboBox m_rvtPositionPanelComboBox;
        private System.Windows.Forms.Label m_rvtPositionLabel;
        private System.Windows.Forms.CheckBox m_cadOrientViewCheckBox;
        private System.Windows.Forms.CheckBox m_cadCorrectLineCheckBox;
        private System.Windows.Forms.TextBox m_cadUnitTextBox;
        private System.Windows.Forms.Label m_cadUnitLabel;
        private System.Windows.Forms.Label m_cadPlaceLabel;
        private System.Windows.Forms.Label m_cadLayerLabel;
        private System.Windows.Forms.Label m_cadColorLabel;
        private System.Windows.Forms.ComboBox m_cadUnitComboBox;
        private System.Windows.Forms.ComboBox m_cadPlaceComboBox;
        private System.Windows.Forms.ComboBox m_cadLayerComboBox;
        private System.Windows.Forms.ComboBox m_cadColorsComboBox;
        private System.Windows.Forms.ComboBox m_cadPoistionComboBox;
        private System.Windows.Forms.Label m_cadPositionLabel;
        private System.Windows.Forms.Label m_rvtWorkSetLabel;
        private System.Windows.Forms.ComboBox m_rvtWorksetComboBox;
    }
}
