namespace BulkUpload
{
    partial class SettingDlg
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingDlg));
            this.btnDupCheckConfig = new System.Windows.Forms.Button();
            this.m_findDuplicateDuringScanCheckbox = new System.Windows.Forms.CheckBox();
            this.m_scanReportFolderButtonEditor = new DevExpress.XtraEditors.ButtonEdit();
            this.m_closeButton = new System.Windows.Forms.Button();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.headerLabelControl1 = new Connectivity.Common.HeaderLabelControl();
            this.headerLabelControl2 = new Connectivity.Common.HeaderLabelControl();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.m_warnUserIfThresholdHitCheckbox = new System.Windows.Forms.CheckBox();
            this.m_warningThresholdInput = new System.Windows.Forms.NumericUpDown();
            this.m_archiveFolderButtonEditor = new DevExpress.XtraEditors.ButtonEdit();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_uploadReportFolderButtonEditor = new DevExpress.XtraEditors.ButtonEdit();
            this.m_generateArchiveReportCheckbox = new System.Windows.Forms.CheckBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.headerLabelControl3 = new Connectivity.Common.HeaderLabelControl();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_scanReportFolderButtonEditor.Properties)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_warningThresholdInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_archiveFolderButtonEditor.Properties)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_uploadReportFolderButtonEditor.Properties)).BeginInit();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDupCheckConfig
            // 
            resources.ApplyResources(this.btnDupCheckConfig, "btnDupCheckConfig");
            this.btnDupCheckConfig.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDupCheckConfig.Name = "btnDupCheckConfig";
            this.btnDupCheckConfig.UseVisualStyleBackColor = true;
            this.btnDupCheckConfig.Click += new System.EventHandler(this.dupConfigBtn_Click);
            // 
            // m_findDuplicateDuringScanCheckbox
            // 
            resources.ApplyResources(this.m_findDuplicateDuringScanCheckbox, "m_findDuplicateDuringScanCheckbox");
            this.m_findDuplicateDuringScanCheckbox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_findDuplicateDuringScanCheckbox.Name = "m_findDuplicateDuringScanCheckbox";
            this.m_findDuplicateDuringScanCheckbox.UseVisualStyleBackColor = true;
            // 
            // m_scanReportFolderButtonEditor
            // 
            resources.ApplyResources(this.m_scanReportFolderButtonEditor, "m_scanReportFolderButtonEditor");
            this.m_scanReportFolderButtonEditor.Name = "m_scanReportFolderButtonEditor";
            this.m_scanReportFolderButtonEditor.Properties.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.m_scanReportFolderButtonEditor.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_scanReportFolderButtonEditor.Properties.Appearance.Options.UseBackColor = true;
            this.m_scanReportFolderButtonEditor.Properties.Appearance.Options.UseForeColor = true;
            this.m_scanReportFolderButtonEditor.Properties.Appearance.Options.UseTextOptions = true;
            this.m_scanReportFolderButtonEditor.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.m_scanReportFolderButtonEditor.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.m_scanReportFolderButtonEditor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_scanReportFolderButtonEditor.Properties.ReadOnly = true;
            this.m_scanReportFolderButtonEditor.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.scanReportFolderButtonEditor_Click);
            // 
            // m_closeButton
            // 
            resources.ApplyResources(this.m_closeButton, "m_closeButton");
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.UseVisualStyleBackColor = true;
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.ForeColor = System.Drawing.SystemColors.Control;
            this.m_helpButton.Image = global::BulkUpload.Properties.Resources.HelpButtonImage;
            this.m_helpButton.Name = "m_helpButton";
            this.toolTip1.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
            this.m_helpButton.UseVisualStyleBackColor = true;
            this.m_helpButton.Click += new System.EventHandler(this.helpBtn_Click);
            // 
            // headerLabelControl1
            // 
            resources.ApplyResources(this.headerLabelControl1, "headerLabelControl1");
            this.headerLabelControl1.MinimumSize = new System.Drawing.Size(315, 26);
            this.headerLabelControl1.Name = "headerLabelControl1";
            this.headerLabelControl1.TabStop = false;
            // 
            // headerLabelControl2
            // 
            resources.ApplyResources(this.headerLabelControl2, "headerLabelControl2");
            this.headerLabelControl2.MinimumSize = new System.Drawing.Size(315, 26);
            this.headerLabelControl2.Name = "headerLabelControl2";
            this.headerLabelControl2.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.MinimumSize = new System.Drawing.Size(0, 26);
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_archiveFolderButtonEditor, 0, 12);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.headerLabelControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_uploadReportFolderButtonEditor, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.m_generateArchiveReportCheckbox, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.Label2, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.headerLabelControl3, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_scanReportFolderButtonEditor, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.m_findDuplicateDuringScanCheckbox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.headerLabelControl2, 0, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.m_warnUserIfThresholdHitCheckbox, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.m_warningThresholdInput, 2, 0);
            this.tableLayoutPanel3.MinimumSize = new System.Drawing.Size(309, 26);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.TabStop = true;
            // 
            // m_warnUserIfThresholdHitCheckbox
            // 
            resources.ApplyResources(this.m_warnUserIfThresholdHitCheckbox, "m_warnUserIfThresholdHitCheckbox");
            this.m_warnUserIfThresholdHitCheckbox.MinimumSize = new System.Drawing.Size(0, 26);
            this.m_warnUserIfThresholdHitCheckbox.Name = "m_warnUserIfThresholdHitCheckbox";
            this.m_warnUserIfThresholdHitCheckbox.UseVisualStyleBackColor = true;
            this.m_warnUserIfThresholdHitCheckbox.CheckedChanged += new System.EventHandler(this.m_warnUserIfThresholdHitCheckbox_CheckedChanged);
            // 
            // m_warningThresholdInput
            // 
            resources.ApplyResources(this.m_warningThresholdInput, "m_warningThresholdInput");
            this.m_warningThresholdInput.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.m_warningThresholdInput.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_warningThresholdInput.Name = "m_warningThresholdInput";
            this.m_warningThresholdInput.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // m_archiveFolderButtonEditor
            // 
            resources.ApplyResources(this.m_archiveFolderButtonEditor, "m_archiveFolderButtonEditor");
            this.m_archiveFolderButtonEditor.Name = "m_archiveFolderButtonEditor";
            this.m_archiveFolderButtonEditor.Properties.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.m_archiveFolderButtonEditor.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_archiveFolderButtonEditor.Properties.Appearance.Options.UseBackColor = true;
            this.m_archiveFolderButtonEditor.Properties.Appearance.Options.UseForeColor = true;
            this.m_archiveFolderButtonEditor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_archiveFolderButtonEditor.Properties.ReadOnly = true;
            this.m_archiveFolderButtonEditor.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.archiveFolderButtonEditor_Click);
            this.m_archiveFolderButtonEditor.EditValueChanged += new System.EventHandler(this.archiveFolderButtonEditor_EditValueChanged);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnDupCheckConfig, 2, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.TabStop = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.MinimumSize = new System.Drawing.Size(0, 26);
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.MinimumSize = new System.Drawing.Size(0, 26);
            this.label3.Name = "label3";
            // 
            // m_uploadReportFolderButtonEditor
            // 
            resources.ApplyResources(this.m_uploadReportFolderButtonEditor, "m_uploadReportFolderButtonEditor");
            this.m_uploadReportFolderButtonEditor.Name = "m_uploadReportFolderButtonEditor";
            this.m_uploadReportFolderButtonEditor.Properties.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.m_uploadReportFolderButtonEditor.Properties.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_uploadReportFolderButtonEditor.Properties.Appearance.Options.UseBackColor = true;
            this.m_uploadReportFolderButtonEditor.Properties.Appearance.Options.UseForeColor = true;
            this.m_uploadReportFolderButtonEditor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_uploadReportFolderButtonEditor.Properties.ReadOnly = true;
            this.m_uploadReportFolderButtonEditor.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.uploadReportFolderButtonEditor_Click);
            // 
            // m_generateArchiveReportCheckbox
            // 
            resources.ApplyResources(this.m_generateArchiveReportCheckbox, "m_generateArchiveReportCheckbox");
            this.m_generateArchiveReportCheckbox.Name = "m_generateArchiveReportCheckbox";
            this.m_generateArchiveReportCheckbox.UseVisualStyleBackColor = true;
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.MinimumSize = new System.Drawing.Size(0, 26);
            this.Label2.Name = "Label2";
            // 
            // headerLabelControl3
            // 
            resources.ApplyResources(this.headerLabelControl3, "headerLabelControl3");
            this.headerLabelControl3.MinimumSize = new System.Drawing.Size(315, 26);
            this.headerLabelControl3.Name = "headerLabelControl3";
            this.headerLabelControl3.TabStop = false;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel5, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.m_helpButton, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.m_closeButton, 2, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // SettingDlg
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_closeButton;
            this.Controls.Add(this.tableLayoutPanel4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingDlg";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.SettingDlg_Show);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingDlg_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.m_scanReportFolderButtonEditor.Properties)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_warningThresholdInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_archiveFolderButtonEditor.Properties)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_uploadReportFolderButtonEditor.Properties)).EndInit();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.Load += new System.EventHandler(this.SettingDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox m_findDuplicateDuringScanCheckbox;
        private System.Windows.Forms.Button btnDupCheckConfig;
        private DevExpress.XtraEditors.ButtonEdit m_scanReportFolderButtonEditor;
        private System.Windows.Forms.Button m_closeButton;
        private System.Windows.Forms.Button m_helpButton;
        private Connectivity.Common.HeaderLabelControl headerLabelControl1;
        private Connectivity.Common.HeaderLabelControl headerLabelControl2;
        private System.Windows.Forms.GroupBox groupBox1;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.ButtonEdit m_archiveFolderButtonEditor;
        private DevExpress.XtraEditors.ButtonEdit m_uploadReportFolderButtonEditor;
        private Connectivity.Common.HeaderLabelControl headerLabelControl3;
        private System.Windows.Forms.CheckBox m_warnUserIfThresholdHitCheckbox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox m_generateArchiveReportCheckbox;
        private System.Windows.Forms.NumericUpDown m_warningThresholdInput;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
