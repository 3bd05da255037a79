using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.ChangeOrderFW;
using Connectivity.Explorer.DocumentPS.Admin.Controls;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    partial class RestrictECOWorkflow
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RestrictECOWorkflow));
            this.stateSelectionGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_lifecycleCheckedComboBox = new LifecycleCheckedTreeComboBox();
            this.instructionsLabel = new System.Windows.Forms.Label();
            this.optionsGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.applyToItemRecordsCheckbox = new DevExpress.XtraEditors.CheckEdit();
            this.applyToFileRecordsCheckbox = new DevExpress.XtraEditors.CheckEdit();
            this.helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.stateSelectionGroupBox)).BeginInit();
            this.stateSelectionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_lifecycleCheckedComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionsGroupBox)).BeginInit();
            this.optionsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.applyToItemRecordsCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applyToFileRecordsCheckbox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // stateSelectionGroupBox
            // 
            this.stateSelectionGroupBox.Controls.Add(this.m_lifecycleCheckedComboBox);
            this.stateSelectionGroupBox.Controls.Add(this.instructionsLabel);
            this.stateSelectionGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Card;
            resources.ApplyResources(this.stateSelectionGroupBox, "stateSelectionGroupBox");
            this.stateSelectionGroupBox.Name = "stateSelectionGroupBox";
            // 
            // m_lifecycleCheckedComboBox
            // 
            this.m_lifecycleCheckedComboBox.ChildRequiresParent = false;
            this.m_lifecycleCheckedComboBox.FilterDuplicates = true;
            resources.ApplyResources(this.m_lifecycleCheckedComboBox, "m_lifecycleCheckedComboBox");
            this.m_lifecycleCheckedComboBox.Name = "m_lifecycleCheckedComboBox";
            this.m_lifecycleCheckedComboBox.ParentClickAction = Connectivity.Explorer.Foundation.Controls.CheckedTreeComboBox.EParentClickAction.None;
            this.m_lifecycleCheckedComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_lifecycleCheckedComboBox.Properties.Buttons"))))});
            this.m_lifecycleCheckedComboBox.Properties.ShowPopupCloseButton = false;
            this.m_lifecycleCheckedComboBox.SummaryTextStyle = Connectivity.Explorer.Foundation.Controls.CheckedTreeComboBox.ESummaryText.MatchPopupWidth;
            // 
            // instructionsLabel
            // 
            resources.ApplyResources(this.instructionsLabel, "instructionsLabel");
            this.instructionsLabel.Name = "instructionsLabel";
            // 
            // optionsGroupBox
            // 
            this.optionsGroupBox.Controls.Add(this.applyToItemRecordsCheckbox);
            this.optionsGroupBox.Controls.Add(this.applyToFileRecordsCheckbox);
            this.optionsGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Card;
            resources.ApplyResources(this.optionsGroupBox, "optionsGroupBox");
            this.optionsGroupBox.Name = "optionsGroupBox";
            // 
            // applyToItemRecordsCheckbox
            // 
            resources.ApplyResources(this.applyToItemRecordsCheckbox, "applyToItemRecordsCheckbox");
            this.applyToItemRecordsCheckbox.Name = "applyToItemRecordsCheckbox";
            this.applyToItemRecordsCheckbox.Properties.AutoWidth = true;
            this.applyToItemRecordsCheckbox.Properties.Caption = resources.GetString("applyToItemRecordsCheckbox.Properties.Caption");
            // 
            // applyToFileRecordsCheckbox
            // 
            resources.ApplyResources(this.applyToFileRecordsCheckbox, "applyToFileRecordsCheckbox");
            this.applyToFileRecordsCheckbox.Name = "applyToFileRecordsCheckbox";
            this.applyToFileRecordsCheckbox.Properties.AutoWidth = true;
            this.applyToFileRecordsCheckbox.Properties.Caption = resources.GetString("applyToFileRecordsCheckbox.Properties.Caption");
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // RestrictECOWorkflow
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.optionsGroupBox);
            this.Controls.Add(this.stateSelectionGroupBox);
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_ConfigureCOStateChange.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "RestrictECOWorkflow";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.RestrictECOWorkflow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.stateSelectionGroupBox)).EndInit();
            this.stateSelectionGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_lifecycleCheckedComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionsGroupBox)).EndInit();
            this.optionsGroupBox.ResumeLayout(false);
            this.optionsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.applyToItemRecordsCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applyToFileRecordsCheckbox.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private GroupControl stateSelectionGroupBox;
        private GroupControl optionsGroupBox;
        private SimpleButton helpButton;
        private SimpleButton cancelButton;
        private SimpleButton okButton;
        private CheckEdit applyToItemRecordsCheckbox;
        private CheckEdit applyToFileRecordsCheckbox;
        private Label instructionsLabel;
        private LifecycleCheckedTreeComboBox m_lifecycleCheckedComboBox;
    }
}
