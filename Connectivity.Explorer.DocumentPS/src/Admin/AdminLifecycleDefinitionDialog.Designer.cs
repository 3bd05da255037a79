namespace Connectivity.Explorer.DocumentPS.Admin
{
    partial class AdminLifecycleDefinitionDialog
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminLifecycleDefinitionDialog));
            this.m_toolStrip = new System.Windows.Forms.ToolStrip();
            this.m_toolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_newButton = new System.Windows.Forms.ToolStripButton();
            this.m_copyButton = new System.Windows.Forms.ToolStripButton();
            this.m_editButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_deleteButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_assignButton = new System.Windows.Forms.ToolStripButton();
            this.m_btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_definitionDetailControl = new Connectivity.Explorer.DocumentPS.Admin.DefinitionDetailControl();
            this.m_definitionGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_definitionGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_nameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_descriptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.m_barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_toolStrip.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_definitionGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_definitionGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barAndDockingController)).BeginInit();
            this.SuspendLayout();
            // 
            // m_toolStrip
            // 
            this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripLabel,
            this.toolStripSeparator1,
            this.m_newButton,
            this.m_copyButton,
            this.m_editButton,
            this.toolStripSeparator2,
            this.m_deleteButton,
            this.toolStripSeparator3,
            this.m_assignButton});
            resources.ApplyResources(this.m_toolStrip, "m_toolStrip");
            this.m_toolStrip.Name = "m_toolStrip";
            this.m_helpProviderDialog.SetShowHelp(this.m_toolStrip, ((bool)(resources.GetObject("m_toolStrip.ShowHelp"))));
            // 
            // m_toolStripLabel
            // 
            this.m_toolStripLabel.Name = "m_toolStripLabel";
            resources.ApplyResources(this.m_toolStripLabel, "m_toolStripLabel");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // m_newButton
            // 
            resources.ApplyResources(this.m_newButton, "m_newButton");
            this.m_newButton.Name = "m_newButton";
            this.m_newButton.Click += new System.EventHandler(this.m_newButton_Click);
            // 
            // m_copyButton
            // 
            resources.ApplyResources(this.m_copyButton, "m_copyButton");
            this.m_copyButton.Name = "m_copyButton";
            this.m_copyButton.Click += new System.EventHandler(this.m_copyButton_Click);
            // 
            // m_editButton
            // 
            resources.ApplyResources(this.m_editButton, "m_editButton");
            this.m_editButton.Name = "m_editButton";
            this.m_editButton.Click += new System.EventHandler(this.m_editButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // m_deleteButton
            // 
            resources.ApplyResources(this.m_deleteButton, "m_deleteButton");
            this.m_deleteButton.Name = "m_deleteButton";
            this.m_deleteButton.Click += new System.EventHandler(this.m_deleteButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // m_assignButton
            // 
            resources.ApplyResources(this.m_assignButton, "m_assignButton");
            this.m_assignButton.Name = "m_assignButton";
            this.m_assignButton.Click += new System.EventHandler(this.m_assignButton_Click);
            // 
            // m_btnClose
            // 
            resources.ApplyResources(this.m_btnClose, "m_btnClose");
            this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnClose.Name = "m_btnClose";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnClose, ((bool)(resources.GetObject("m_btnClose.ShowHelp"))));
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnHelp, ((bool)(resources.GetObject("m_btnHelp.ShowHelp"))));
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_definitionDetailControl, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_definitionGridControl, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.m_helpProviderDialog.SetShowHelp(this.tableLayoutPanel1, ((bool)(resources.GetObject("tableLayoutPanel1.ShowHelp"))));
            // 
            // m_definitionDetailControl
            // 
            this.m_definitionDetailControl.ActiveTabPage = Connectivity.Explorer.DocumentPS.Admin.ActiveTabPageEnum.GeneralTab;
            resources.ApplyResources(this.m_definitionDetailControl, "m_definitionDetailControl");
            this.m_definitionDetailControl.Editable = true;
            this.m_definitionDetailControl.EditDefinition = null;
            this.m_definitionDetailControl.EditStateBasedACLDictionary = null;
            this.m_definitionDetailControl.FolderFileSecurityACLDictionary = null;
            this.m_definitionDetailControl.ItemFileSecurityACLDictionary = ((System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<Connectivity.Request.Foundation.Currency.Ace>>)(resources.GetObject("m_definitionDetailControl.ItemFileSecurityACLDictionary")));
            this.m_definitionDetailControl.Name = "m_definitionDetailControl";
            this.m_definitionDetailControl.ShowDefaultStateColumn = true;
            this.m_helpProviderDialog.SetShowHelp(this.m_definitionDetailControl, ((bool)(resources.GetObject("m_definitionDetailControl.ShowHelp"))));
            // 
            // m_definitionGridControl
            // 
            resources.ApplyResources(this.m_definitionGridControl, "m_definitionGridControl");
            this.m_definitionGridControl.MainView = this.m_definitionGridView;
            this.m_definitionGridControl.MenuManager = this.m_barManager;
            this.m_definitionGridControl.Name = "m_definitionGridControl";
            this.m_helpProviderDialog.SetShowHelp(this.m_definitionGridControl, ((bool)(resources.GetObject("m_definitionGridControl.ShowHelp"))));
            this.m_definitionGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_definitionGridView});
            // 
            // m_definitionGridView
            // 
            this.m_definitionGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_nameColumn,
            this.m_descriptionColumn});
            this.m_definitionGridView.GridControl = this.m_definitionGridControl;
            this.m_definitionGridView.Name = "m_definitionGridView";
            this.m_definitionGridView.OptionsDetail.EnableMasterViewMode = false;
            this.m_definitionGridView.OptionsNavigation.UseTabKey = false;
            this.m_definitionGridView.OptionsSelection.MultiSelect = true;
            this.m_definitionGridView.OptionsView.ShowDetailButtons = false;
            this.m_definitionGridView.OptionsView.ShowGroupPanel = false;
            this.m_definitionGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.m_definitionGridView_PopupMenuShowing);
            this.m_definitionGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_definitionGridView_SelectionChanged);
            this.m_definitionGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_definitionGridView_FocusedRowChanged);
            // 
            // m_nameColumn
            // 
            resources.ApplyResources(this.m_nameColumn, "m_nameColumn");
            this.m_nameColumn.Name = "m_nameColumn";
            this.m_nameColumn.OptionsColumn.AllowEdit = false;
            this.m_nameColumn.OptionsColumn.AllowFocus = false;
            this.m_nameColumn.OptionsColumn.AllowMove = false;
            this.m_nameColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_descriptionColumn
            // 
            resources.ApplyResources(this.m_descriptionColumn, "m_descriptionColumn");
            this.m_descriptionColumn.Name = "m_descriptionColumn";
            this.m_descriptionColumn.OptionsColumn.AllowEdit = false;
            this.m_descriptionColumn.OptionsColumn.AllowFocus = false;
            this.m_descriptionColumn.OptionsColumn.AllowMove = false;
            this.m_descriptionColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_barManager
            // 
            this.m_barManager.Controller = this.m_barAndDockingController;
            this.m_barManager.DockControls.Add(this.barDockControlTop);
            this.m_barManager.DockControls.Add(this.barDockControlBottom);
            this.m_barManager.DockControls.Add(this.barDockControlLeft);
            this.m_barManager.DockControls.Add(this.barDockControlRight);
            this.m_barManager.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.m_barManager;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.m_barManager;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.m_barManager;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.m_barManager;
            // 
            // AdminLifecycleDefinitionDialog
            // 
            this.AcceptButton = this.m_btnClose;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnClose;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_toolStrip);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_life_adminLifecycleDefinition.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AdminLifecycleDefinitionDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.LifecycleDefinitionDialog_Load);
            this.m_toolStrip.ResumeLayout(false);
            this.m_toolStrip.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_definitionGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_definitionGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barAndDockingController)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip m_toolStrip = null;
        private System.Windows.Forms.ToolStripLabel m_toolStripLabel = null;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1 = null;
        private System.Windows.Forms.ToolStripButton m_editButton = null;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2 = null;
        private System.Windows.Forms.ToolStripButton m_assignButton = null;
        private DevExpress.XtraEditors.SimpleButton m_btnClose = null;
        private DevExpress.XtraEditors.SimpleButton m_btnHelp = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraGrid.GridControl m_definitionGridControl = null;
        private DevExpress.XtraGrid.Views.Grid.GridView m_definitionGridView = null;
        private DevExpress.XtraGrid.Columns.GridColumn m_nameColumn = null;
        private DevExpress.XtraGrid.Columns.GridColumn m_descriptionColumn = null;
        private System.Windows.Forms.ToolStripButton m_newButton;
        private System.Windows.Forms.ToolStripButton m_copyButton;
        private System.Windows.Forms.ToolStripButton m_deleteButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private DefinitionDetailControl m_definitionDetailControl;
        private DevExpress.XtraBars.BarManager m_barManager;
        private DevExpress.XtraBars.BarAndDockingController m_barAndDockingController;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
    }
}
