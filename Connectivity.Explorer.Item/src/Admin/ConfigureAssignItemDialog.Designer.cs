namespace Connectivity.Explorer.Item.Admin
{
    partial class ConfigureAssignItemDialog
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.SimpleButton m_buttonOK;
        private DevExpress.XtraEditors.SimpleButton m_buttonCancel;
        private DevExpress.XtraEditors.SimpleButton m_buttonHelp;
        private DevExpress.XtraEditors.GroupControl m_groupBoxSettings;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.CheckEdit m_radioButtonAll;
        private DevExpress.XtraEditors.CheckEdit m_radioButtonExisting;
        private DevExpress.XtraEditors.CheckEdit m_radioButtonNone;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.GroupControl groupBox1;
        private DevExpress.XtraEditors.CheckEdit m_allowUserOverrideCheckbox;
        private DevExpress.XtraEditors.GroupControl m_groupBoxGrouping;
        private DevExpress.XtraEditors.CheckEdit m_checkBoxGroupBomLikeCAD;
        private DevExpress.XtraEditors.CheckEdit m_checkBoxAutoSelectFirstDuplicate;
        private DevExpress.XtraEditors.GroupControl groupBox2;
        private DevExpress.XtraEditors.CheckEdit m_restrictAssignDesignFilesCheckbox;
        private DevExpress.XtraEditors.CheckEdit checkBoxAutoSelectFirstDuplicate;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelButtons;
        private DevExpress.XtraEditors.GroupControl m_groupBoxSubcomponentLinks;
        private DevExpress.XtraEditors.CheckEdit m_radioButtonStandardComponentLinks;
        private DevExpress.XtraEditors.CheckEdit m_radioButtonPrimaryAndSecondaryLinks;
        private System.Windows.Forms.Label m_labelSubcomponentLinks;
        private DevExpress.XtraEditors.CheckEdit m_restrictAssignMissingBomCheckbom;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureAssignItemDialog));
            this.m_buttonOK = new DevExpress.XtraEditors.SimpleButton();
            this.m_buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_buttonHelp = new DevExpress.XtraEditors.SimpleButton();
            this.m_groupBoxSettings = new DevExpress.XtraEditors.GroupControl();
            this.m_radioButtonAll = new DevExpress.XtraEditors.CheckEdit();
            this.m_radioButtonExisting = new DevExpress.XtraEditors.CheckEdit();
            this.m_radioButtonNone = new DevExpress.XtraEditors.CheckEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_groupBoxSubcomponentLinks = new DevExpress.XtraEditors.GroupControl();
            this.m_labelSubcomponentLinks = new System.Windows.Forms.Label();
            this.m_radioButtonPrimaryAndSecondaryLinks = new DevExpress.XtraEditors.CheckEdit();
            this.m_radioButtonStandardComponentLinks = new DevExpress.XtraEditors.CheckEdit();
            this.m_groupBoxGrouping = new DevExpress.XtraEditors.GroupControl();
            this.m_checkBoxGroupBomLikeCAD = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.m_checkBoxAutoSelectFirstDuplicate = new DevExpress.XtraEditors.CheckEdit();
            this.m_allowUserOverrideCheckbox = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox2 = new DevExpress.XtraEditors.GroupControl();
            this.m_restrictAssignMissingBomCheckbom = new DevExpress.XtraEditors.CheckEdit();
            this.m_restrictAssignDesignFilesCheckbox = new DevExpress.XtraEditors.CheckEdit();
            this.m_tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxAutoSelectFirstDuplicate = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBoxSettings)).BeginInit();
            this.m_groupBoxSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioButtonAll.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioButtonExisting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioButtonNone.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBoxSubcomponentLinks)).BeginInit();
            this.m_groupBoxSubcomponentLinks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioButtonPrimaryAndSecondaryLinks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioButtonStandardComponentLinks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBoxGrouping)).BeginInit();
            this.m_groupBoxGrouping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkBoxGroupBomLikeCAD.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkBoxAutoSelectFirstDuplicate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_allowUserOverrideCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_restrictAssignMissingBomCheckbom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_restrictAssignDesignFilesCheckbox.Properties)).BeginInit();
            this.m_tableLayoutPanelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxAutoSelectFirstDuplicate.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_buttonOK
            // 
            resources.ApplyResources(this.m_buttonOK, "m_buttonOK");
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
            // 
            // m_buttonCancel
            // 
            resources.ApplyResources(this.m_buttonCancel, "m_buttonCancel");
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Name = "m_buttonCancel";
            // 
            // m_buttonHelp
            // 
            resources.ApplyResources(this.m_buttonHelp, "m_buttonHelp");
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // m_groupBoxSettings
            // 
            resources.ApplyResources(this.m_groupBoxSettings, "m_groupBoxSettings");
            this.m_groupBoxSettings.Controls.Add(this.m_radioButtonAll);
            this.m_groupBoxSettings.Controls.Add(this.m_radioButtonExisting);
            this.m_groupBoxSettings.Controls.Add(this.m_radioButtonNone);
            this.m_groupBoxSettings.Controls.Add(this.label1);
            this.m_groupBoxSettings.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.m_groupBoxSettings.Name = "m_groupBoxSettings";
            // 
            // m_radioButtonAll
            // 
            resources.ApplyResources(this.m_radioButtonAll, "m_radioButtonAll");
            this.m_radioButtonAll.Name = "m_radioButtonAll";
            this.m_radioButtonAll.Properties.AutoWidth = true;
            this.m_radioButtonAll.Properties.Caption = resources.GetString("m_radioButtonAll.Properties.Caption");
            this.m_radioButtonAll.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadio1;
            this.m_radioButtonAll.Properties.RadioGroupIndex = 1;
            this.m_radioButtonAll.TabStop = true;
            this.m_radioButtonAll.Click += new System.EventHandler(this.m_radioButtonAll_Click);
            // 
            // m_radioButtonExisting
            // 
            resources.ApplyResources(this.m_radioButtonExisting, "m_radioButtonExisting");
            this.m_radioButtonExisting.Name = "m_radioButtonExisting";
            this.m_radioButtonExisting.Properties.AutoWidth = true;
            this.m_radioButtonExisting.Properties.Caption = resources.GetString("m_radioButtonExisting.Properties.Caption");
            this.m_radioButtonExisting.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadio1;
            this.m_radioButtonExisting.Properties.RadioGroupIndex = 1;
            this.m_radioButtonExisting.TabStop = true;
            this.m_radioButtonExisting.Click += new System.EventHandler(this.m_radioButtonExisting_Click);
            // 
            // m_radioButtonNone
            // 
            resources.ApplyResources(this.m_radioButtonNone, "m_radioButtonNone");
            this.m_radioButtonNone.Name = "m_radioButtonNone";
            this.m_radioButtonNone.Properties.AutoWidth = true;
            this.m_radioButtonNone.Properties.Caption = resources.GetString("m_radioButtonNone.Properties.Caption");
            this.m_radioButtonNone.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadio1;
            this.m_radioButtonNone.Properties.RadioGroupIndex = 1;
            this.m_radioButtonNone.TabStop = true;
            this.m_radioButtonNone.Click += new System.EventHandler(this.m_radioButtonNone_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_groupBoxSubcomponentLinks, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_groupBoxGrouping, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_groupBoxSettings, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_tableLayoutPanelButtons, 0, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_groupBoxSubcomponentLinks
            // 
            resources.ApplyResources(this.m_groupBoxSubcomponentLinks, "m_groupBoxSubcomponentLinks");
            this.m_groupBoxSubcomponentLinks.Controls.Add(this.m_labelSubcomponentLinks);
            this.m_groupBoxSubcomponentLinks.Controls.Add(this.m_radioButtonPrimaryAndSecondaryLinks);
            this.m_groupBoxSubcomponentLinks.Controls.Add(this.m_radioButtonStandardComponentLinks);
            this.m_groupBoxSubcomponentLinks.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.m_groupBoxSubcomponentLinks.Name = "m_groupBoxSubcomponentLinks";
            this.m_helpProviderDialog.SetShowHelp(this.m_groupBoxSubcomponentLinks, ((bool)(resources.GetObject("m_groupBoxSubcomponentLinks.ShowHelp"))));
            // 
            // m_labelSubcomponentLinks
            // 
            resources.ApplyResources(this.m_labelSubcomponentLinks, "m_labelSubcomponentLinks");
            this.m_labelSubcomponentLinks.Name = "m_labelSubcomponentLinks";
            this.m_helpProviderDialog.SetShowHelp(this.m_labelSubcomponentLinks, ((bool)(resources.GetObject("m_labelSubcomponentLinks.ShowHelp"))));
            // 
            // m_radioButtonPrimaryAndSecondaryLinks
            // 
            resources.ApplyResources(this.m_radioButtonPrimaryAndSecondaryLinks, "m_radioButtonPrimaryAndSecondaryLinks");
            this.m_radioButtonPrimaryAndSecondaryLinks.Name = "m_radioButtonPrimaryAndSecondaryLinks";
            this.m_helpProviderDialog.SetShowHelp(this.m_radioButtonPrimaryAndSecondaryLinks, ((bool)(resources.GetObject("m_radioButtonPrimaryAndSecondaryLinks.ShowHelp"))));
            this.m_radioButtonPrimaryAndSecondaryLinks.TabStop = true;
            this.m_radioButtonPrimaryAndSecondaryLinks.Properties.AutoWidth = true;
            this.m_radioButtonPrimaryAndSecondaryLinks.Properties.Caption = resources.GetString("m_radioButtonPrimaryAndSecondaryLinks.Properties.Caption");
            this.m_radioButtonPrimaryAndSecondaryLinks.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadio1;
            this.m_radioButtonPrimaryAndSecondaryLinks.Properties.RadioGroupIndex = 2;
            this.m_radioButtonPrimaryAndSecondaryLinks.Click += new System.EventHandler(this.m_radioButtonPrimaryAndSecondaryLinks_Click);
            // 
            // m_radioButtonStandardComponentLinks
            // 
            resources.ApplyResources(this.m_radioButtonStandardComponentLinks, "m_radioButtonStandardComponentLinks");
            this.m_radioButtonStandardComponentLinks.Name = "m_radioButtonStandardComponentLinks";
            this.m_helpProviderDialog.SetShowHelp(this.m_radioButtonStandardComponentLinks, ((bool)(resources.GetObject("m_radioButtonStandardComponentLinks.ShowHelp"))));
            this.m_radioButtonStandardComponentLinks.TabStop = true;
            this.m_radioButtonStandardComponentLinks.Properties.AutoWidth = true;
            this.m_radioButtonStandardComponentLinks.Properties.Caption = resources.GetString("m_radioButtonStandardComponentLinks.Properties.Caption");
            this.m_radioButtonStandardComponentLinks.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadio1;
            this.m_radioButtonStandardComponentLinks.Properties.RadioGroupIndex = 2;
            this.m_radioButtonStandardComponentLinks.Click += new System.EventHandler(this.m_radioButtonStandardComponentLinks_Click);
            // 
            // m_groupBoxGrouping
            // 
            resources.ApplyResources(this.m_groupBoxGrouping, "m_groupBoxGrouping");
            this.m_groupBoxGrouping.Controls.Add(this.m_checkBoxGroupBomLikeCAD);
            this.m_groupBoxGrouping.Name = "m_groupBoxGrouping";
            this.m_groupBoxGrouping.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            // 
            // m_checkBoxGroupBomLikeCAD
            // 
            resources.ApplyResources(this.m_checkBoxGroupBomLikeCAD, "m_checkBoxGroupBomLikeCAD");
            this.m_checkBoxGroupBomLikeCAD.Name = "m_checkBoxGroupBomLikeCAD";
            this.m_checkBoxGroupBomLikeCAD.Properties.AutoWidth = true;
            this.m_checkBoxGroupBomLikeCAD.Properties.Caption = resources.GetString("m_checkBoxGroupBomLikeCAD.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_checkBoxGroupBomLikeCAD, ((bool)(resources.GetObject("m_checkBoxGroupBomLikeCAD.ShowHelp"))));
            this.m_checkBoxGroupBomLikeCAD.CheckedChanged += new System.EventHandler(this.m_checkBoxGroupBomLikeCad_CheckedChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_checkBoxAutoSelectFirstDuplicate);
            this.groupBox1.Controls.Add(this.m_allowUserOverrideCheckbox);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            // 
            // m_checkBoxAutoSelectFirstDuplicate
            // 
            resources.ApplyResources(this.m_checkBoxAutoSelectFirstDuplicate, "m_checkBoxAutoSelectFirstDuplicate");
            this.m_checkBoxAutoSelectFirstDuplicate.Name = "m_checkBoxAutoSelectFirstDuplicate";
            this.m_checkBoxAutoSelectFirstDuplicate.Properties.AutoWidth = true;
            this.m_checkBoxAutoSelectFirstDuplicate.Properties.Caption = resources.GetString("m_checkBoxAutoSelectFirstDuplicate.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_checkBoxAutoSelectFirstDuplicate, ((bool)(resources.GetObject("m_checkBoxAutoSelectFirstDuplicate.ShowHelp"))));
            this.m_checkBoxAutoSelectFirstDuplicate.CheckedChanged += new System.EventHandler(this.m_checkBoxAutoSelectFirstDuplicate_CheckedChanged);
            // 
            // m_allowUserOverrideCheckbox
            // 
            resources.ApplyResources(this.m_allowUserOverrideCheckbox, "m_allowUserOverrideCheckbox");
            this.m_allowUserOverrideCheckbox.Name = "m_allowUserOverrideCheckbox";
            this.m_allowUserOverrideCheckbox.Properties.AutoWidth = true;
            this.m_allowUserOverrideCheckbox.Properties.Caption = resources.GetString("m_allowUserOverrideCheckbox.Properties.Caption");
            this.m_allowUserOverrideCheckbox.CheckedChanged += new System.EventHandler(this.m_allowUserOverrideCheckbox_CheckedChanged);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.m_restrictAssignMissingBomCheckbom);
            this.groupBox2.Controls.Add(this.m_restrictAssignDesignFilesCheckbox);
            this.groupBox2.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.groupBox2.Name = "groupBox2";
            this.m_helpProviderDialog.SetShowHelp(this.groupBox2, ((bool)(resources.GetObject("groupBox2.ShowHelp"))));
            // 
            // m_restrictAssignMissingBomCheckbom
            // 
            resources.ApplyResources(this.m_restrictAssignMissingBomCheckbom, "m_restrictAssignMissingBomCheckbom");
            this.m_restrictAssignMissingBomCheckbom.Name = "m_restrictAssignMissingBomCheckbom";
            this.m_restrictAssignMissingBomCheckbom.Properties.AutoWidth = true;
            this.m_restrictAssignMissingBomCheckbom.Properties.Caption = resources.GetString("m_restrictAssignMissingBomCheckbom.Properties.Caption");
            this.m_restrictAssignMissingBomCheckbom.CheckedChanged += new System.EventHandler(this.m_restrictAssignMissingBomCheckbom_CheckedChanged);
            // 
            // m_restrictAssignDesignFilesCheckbox
            // 
            resources.ApplyResources(this.m_restrictAssignDesignFilesCheckbox, "m_restrictAssignDesignFilesCheckbox");
            this.m_restrictAssignDesignFilesCheckbox.Name = "m_restrictAssignDesignFilesCheckbox";
            this.m_restrictAssignDesignFilesCheckbox.Properties.AutoWidth = true;
            this.m_restrictAssignDesignFilesCheckbox.Properties.Caption = resources.GetString("m_restrictAssignDesignFilesCheckbox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_restrictAssignDesignFilesCheckbox, ((bool)(resources.GetObject("m_restrictAssignDesignFilesCheckbox.ShowHelp"))));
            this.m_restrictAssignDesignFilesCheckbox.CheckedChanged += new System.EventHandler(this.m_restrictAssignDesignFilesCheckbox_CheckedChanged);
            // 
            // m_tableLayoutPanelButtons
            // 
            resources.ApplyResources(this.m_tableLayoutPanelButtons, "m_tableLayoutPanelButtons");
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonHelp, 2, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonOK, 0, 0);
            this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonCancel, 1, 0);
            this.m_tableLayoutPanelButtons.Name = "m_tableLayoutPanelButtons";
            // 
            // checkBoxAutoSelectFirstDuplicate
            // 
            resources.ApplyResources(this.checkBoxAutoSelectFirstDuplicate, "checkBoxAutoSelectFirstDuplicate");
            this.checkBoxAutoSelectFirstDuplicate.Name = "checkBoxAutoSelectFirstDuplicate";
            this.checkBoxAutoSelectFirstDuplicate.Properties.AutoWidth = true;
            this.checkBoxAutoSelectFirstDuplicate.CheckedChanged += new System.EventHandler(this.m_checkBoxAutoSelectFirstDuplicate_CheckedChanged);
            // 
            // ConfigureAssignItemDialog
            // 
            this.AcceptButton = this.m_buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_ITEM_CONFIGURE_ASSIGN.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ConfigureAssignItemDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBoxSettings)).EndInit();
            this.m_groupBoxSettings.ResumeLayout(false);
            this.m_groupBoxSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioButtonAll.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioButtonExisting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioButtonNone.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBoxSubcomponentLinks)).EndInit();
            this.m_groupBoxSubcomponentLinks.ResumeLayout(false);
            this.m_groupBoxSubcomponentLinks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioButtonPrimaryAndSecondaryLinks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_radioButtonStandardComponentLinks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBoxGrouping)).EndInit();
            this.m_groupBoxGrouping.ResumeLayout(false);
            this.m_groupBoxGrouping.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkBoxGroupBomLikeCAD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkBoxAutoSelectFirstDuplicate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_allowUserOverrideCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_restrictAssignMissingBomCheckbom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_restrictAssignDesignFilesCheckbox.Properties)).EndInit();
            this.m_tableLayoutPanelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxAutoSelectFirstDuplicate.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
