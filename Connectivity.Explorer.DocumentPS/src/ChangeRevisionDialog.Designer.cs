namespace Connectivity.Explorer.DocumentPS
{
    partial class ChangeRevisionDialog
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

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeRevisionDialog));
            this.m_btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.m_lblComment = new DevExpress.XtraEditors.LabelControl();
            this.m_timer = new System.Windows.Forms.Timer(this.components);
            this.m_groupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_relationshipGrid = new Connectivity.Explorer.Document.FileRelationshipGrid();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblReviseFrom = new DevExpress.XtraEditors.LabelControl();
            this.m_txtBoxReviseFrom = new DevExpress.XtraEditors.TextEdit();
            this.m_comboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.m_lblSelectRevision = new DevExpress.XtraEditors.LabelControl();
            this.m_commentCtrl = new MultilinedComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBox)).BeginInit();
            this.m_groupBox.SuspendLayout();
            this.m_tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtBoxReviseFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_comboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnOK, ((bool)(resources.GetObject("m_btnOK.ShowHelp"))));
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnCancel, ((bool)(resources.GetObject("m_btnCancel.ShowHelp"))));
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnHelp, ((bool)(resources.GetObject("m_btnHelp.ShowHelp"))));
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // m_lblComment
            // 
            resources.ApplyResources(this.m_lblComment, "m_lblComment");
            this.m_lblComment.Name = "m_lblComment";
            this.m_helpProviderDialog.SetShowHelp(this.m_lblComment, ((bool)(resources.GetObject("m_lblComment.ShowHelp"))));
            // 
            // m_groupBox
            // 
            resources.ApplyResources(this.m_groupBox, "m_groupBox");
            this.m_groupBox.Controls.Add(this.m_relationshipGrid);
            this.m_groupBox.GroupStyle = DevExpress.Utils.GroupStyle.Card;
            this.m_groupBox.Name = "m_groupBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_groupBox, ((bool)(resources.GetObject("m_groupBox.ShowHelp"))));
            // 
            // m_relationshipGrid
            // 
            resources.ApplyResources(this.m_relationshipGrid, "m_relationshipGrid");
            this.m_relationshipGrid.BindDesignVisualizationFilesToParent = false;
            this.m_relationshipGrid.IsIncludeAttachmentsOptionEnabled = false;
            this.m_relationshipGrid.IsIncludeDependentsButtonVisible = true;
            this.m_relationshipGrid.IsIncludeLibraryFilesSettingEnabled = false;
            this.m_relationshipGrid.IsIncludeParentsButtonVisible = true;
            this.m_relationshipGrid.IsIncludeRelatedDocsSettingEnabled = false;
            this.m_relationshipGrid.IsSettingsButtonVisible = true;
            this.m_relationshipGrid.IsStatusInfoVisible = true;
            this.m_relationshipGrid.Name = "m_relationshipGrid";
            this.m_relationshipGrid.ShowCheckboxes = true;
            this.m_relationshipGrid.ShowElementsContextMenu = true;
            this.m_helpProviderDialog.SetShowHelp(this.m_relationshipGrid, ((bool)(resources.GetObject("m_relationshipGrid.ShowHelp"))));
            this.m_relationshipGrid.StatusInfo = "";
            this.m_relationshipGrid.ViewControl = null;
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.m_lblReviseFrom, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_txtBoxReviseFrom, 1, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_comboBoxEdit, 1, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_btnBrowse, 2, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_lblSelectRevision, 0, 1);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_helpProviderDialog.SetShowHelp(this.m_tableLayoutPanel, ((bool)(resources.GetObject("m_tableLayoutPanel.ShowHelp"))));
            // 
            // m_lblReviseFrom
            // 
            resources.ApplyResources(this.m_lblReviseFrom, "m_lblReviseFrom");
            this.m_lblReviseFrom.Name = "m_lblReviseFrom";
            this.m_helpProviderDialog.SetShowHelp(this.m_lblReviseFrom, ((bool)(resources.GetObject("m_lblReviseFrom.ShowHelp"))));
            // 
            // m_txtBoxReviseFrom
            // 
            resources.ApplyResources(this.m_txtBoxReviseFrom, "m_txtBoxReviseFrom");
            this.m_txtBoxReviseFrom.Name = "m_txtBoxReviseFrom";
            this.m_txtBoxReviseFrom.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_txtBoxReviseFrom.Properties.ReadOnly = true;
            this.m_helpProviderDialog.SetShowHelp(this.m_txtBoxReviseFrom, ((bool)(resources.GetObject("m_txtBoxReviseFrom.ShowHelp"))));
            this.m_txtBoxReviseFrom.TabStop = false;
            // 
            // m_comboBoxEdit
            // 
            resources.ApplyResources(this.m_comboBoxEdit, "m_comboBoxEdit");
            this.m_comboBoxEdit.Name = "m_comboBoxEdit";
            this.m_comboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_comboBoxEdit.Properties.Buttons"))))});
            this.m_comboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_helpProviderDialog.SetShowHelp(this.m_comboBoxEdit, ((bool)(resources.GetObject("m_comboBoxEdit.ShowHelp"))));
            this.m_comboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxEdit_SelectedIndexChanged);
            // 
            // m_btnBrowse
            // 
            resources.ApplyResources(this.m_btnBrowse, "m_btnBrowse");
            this.m_btnBrowse.Name = "m_btnBrowse";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnBrowse, ((bool)(resources.GetObject("m_btnBrowse.ShowHelp"))));
            this.m_btnBrowse.Click += new System.EventHandler(this.m_btnBrowse_Click);
            // 
            // m_lblSelectRevision
            // 
            resources.ApplyResources(this.m_lblSelectRevision, "m_lblSelectRevision");
            this.m_lblSelectRevision.Name = "m_lblSelectRevision";
            this.m_helpProviderDialog.SetShowHelp(this.m_lblSelectRevision, ((bool)(resources.GetObject("m_lblSelectRevision.ShowHelp"))));
            // 
            // m_commentCtrl
            // 
            resources.ApplyResources(this.m_commentCtrl, "m_commentCtrl");
            this.m_commentCtrl.Name = "m_commentCtrl";
            this.m_commentCtrl.SelectedIndex = -1;
            this.m_helpProviderDialog.SetShowHelp(this.m_commentCtrl, ((bool)(resources.GetObject("m_commentCtrl.ShowHelp"))));
            // 
            // ChangeRevisionDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Controls.Add(this.m_groupBox);
            this.Controls.Add(this.m_lblComment);
            this.Controls.Add(this.m_commentCtrl);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ChangeRevisionDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBox)).EndInit();
            this.m_groupBox.ResumeLayout(false);
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtBoxReviseFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_comboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton m_btnOK;
        private DevExpress.XtraEditors.SimpleButton m_btnCancel;
        private DevExpress.XtraEditors.SimpleButton m_btnHelp;
        private MultilinedComboBox m_commentCtrl;
        private DevExpress.XtraEditors.LabelControl m_lblComment;
        private System.Windows.Forms.Timer m_timer;
        private DevExpress.XtraEditors.GroupControl m_groupBox;
        private Connectivity.Explorer.Document.FileRelationshipGrid m_relationshipGrid;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private DevExpress.XtraEditors.LabelControl m_lblReviseFrom;
        private DevExpress.XtraEditors.TextEdit m_txtBoxReviseFrom;
        private DevExpress.XtraEditors.LabelControl m_lblSelectRevision;
        private DevExpress.XtraEditors.SimpleButton m_btnBrowse;
        private DevExpress.XtraEditors.ComboBoxEdit m_comboBoxEdit;


    }
}
