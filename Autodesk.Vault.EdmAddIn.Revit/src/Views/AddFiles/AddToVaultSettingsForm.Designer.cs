using System;
using System.Windows.Forms;
using System.ComponentModel;
using Autodesk.Vault.EdmAddInSDK.Resources;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddFiles
{
    partial class AddToVaultSettingsForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddToVaultSettingsForm));
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.vizStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.m_createDwfForAllFileCheckBox = new System.Windows.Forms.CheckBox();
            this.m_createDwfNowRadioButton = new System.Windows.Forms.RadioButton();
            this.m_createDwfJobRadioButton = new System.Windows.Forms.RadioButton();
            this.m_createDwfNoneRadioButton = new System.Windows.Forms.RadioButton();
            this.vizStatusGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.UseVisualStyleBackColor = true;
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.UseVisualStyleBackColor = true;
            // 
            // vizStatusGroupBox
            // 
            resources.ApplyResources(this.vizStatusGroupBox, "vizStatusGroupBox");
            this.vizStatusGroupBox.Controls.Add(this.m_createDwfForAllFileCheckBox);
            this.vizStatusGroupBox.Controls.Add(this.m_createDwfNowRadioButton);
            this.vizStatusGroupBox.Controls.Add(this.m_createDwfJobRadioButton);
            this.vizStatusGroupBox.Controls.Add(this.m_createDwfNoneRadioButton);
            this.vizStatusGroupBox.Name = "vizStatusGroupBox";
            this.m_helpProviderDialog.SetShowHelp(this.vizStatusGroupBox, ((bool)(resources.GetObject("vizStatusGroupBox.ShowHelp"))));
            this.vizStatusGroupBox.TabStop = false;
            // 
            // m_createDwfForAllFileCheckBox
            // 
            resources.ApplyResources(this.m_createDwfForAllFileCheckBox, "m_createDwfForAllFileCheckBox");
            this.m_createDwfForAllFileCheckBox.Name = "m_createDwfForAllFileCheckBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_createDwfForAllFileCheckBox, ((bool)(resources.GetObject("m_createDwfForAllFileCheckBox.ShowHelp"))));
            this.m_createDwfForAllFileCheckBox.UseVisualStyleBackColor = true;
            this.m_createDwfForAllFileCheckBox.CheckedChanged += new System.EventHandler(this.m_createDwfForAllFileCheckBox_CheckedChanged);
            // 
            // m_createDwfNowRadioButton
            // 
            resources.ApplyResources(this.m_createDwfNowRadioButton, "m_createDwfNowRadioButton");
            this.m_createDwfNowRadioButton.Name = "m_createDwfNowRadioButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_createDwfNowRadioButton, ((bool)(resources.GetObject("m_createDwfNowRadioButton.ShowHelp"))));
            this.m_createDwfNowRadioButton.TabStop = true;
            this.m_createDwfNowRadioButton.UseVisualStyleBackColor = true;
            this.m_createDwfNowRadioButton.CheckedChanged += new System.EventHandler(this.m_createDwfStatusRadioButton_CheckedChanged);
            // 
            // m_createDwfJobRadioButton
            // 
            resources.ApplyResources(this.m_createDwfJobRadioButton, "m_createDwfJobRadioButton");
            this.m_createDwfJobRadioButton.Name = "m_createDwfJobRadioButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_createDwfJobRadioButton, ((bool)(resources.GetObject("m_createDwfJobRadioButton.ShowHelp"))));
            this.m_createDwfJobRadioButton.TabStop = true;
            this.m_createDwfJobRadioButton.UseVisualStyleBackColor = true;
            this.m_createDwfJobRadioButton.CheckedChanged += new System.EventHandler(this.m_createDwfStatusRadioButton_CheckedChanged);
            // 
            // m_createDwfNoneRadioButton
            // 
            resources.ApplyResources(this.m_createDwfNoneRadioButton, "m_createDwfNoneRadioButton");
            this.m_createDwfNoneRadioButton.Name = "m_createDwfNoneRadioButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_createDwfNoneRadioButton, ((bool)(resources.GetObject("m_createDwfNoneRadioButton.ShowHelp"))));
            this.m_createDwfNoneRadioButton.TabStop = true;
            this.m_createDwfNoneRadioButton.UseVisualStyleBackColor = true;
            this.m_createDwfNoneRadioButton.CheckedChanged += new System.EventHandler(this.m_createDwfStatusRadioButton_CheckedChanged);
            // 
            // AddToVaultSettingsForm
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.vizStatusGroupBox);
            this.HelpKeyword = "ID_ADDFILES_REVIT";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AddToVaultSettingsForm";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.AddToVaultSettingsForm_Load);
            this.vizStatusGroupBox.ResumeLayout(false);
            this.vizStatusGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Button m_helpButton;
        private Button m_cancelButton;
        private Button m_okButton;
        private GroupBox vizStatusGroupBox;
        private CheckBox m_createDwfForAllFileCheckBox;
        private RadioButton m_createDwfNowRadioButton;
        private RadioButton m_createDwfJobRadioButton;
        private RadioButton m_createDwfNoneRadioButton;
    }
}
