namespace Connectivity.Explorer.DocumentPS.Admin 
{
    partial  class RevisionSchemeDetailsControl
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RevisionSchemeDetailsControl));
            this.m_schemeDetailsGroup = new DevExpress.XtraEditors.GroupControl();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_schemeTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.m_previewTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_revisionSchemePreviewControl = new RevisionSchemePreviewControl();
            this.m_schemeFormatTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_toolBarPanel = new System.Windows.Forms.Panel();
            this.m_schemeFormatGrid = new DevExpress.XtraGrid.GridControl();
            this.m_schemeFormatView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_schemeFormatName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_schemeFormatToolBar = new System.Windows.Forms.ToolStrip();
            this.m_newFormatButton = new System.Windows.Forms.ToolStripButton();
            this.m_copyFormatButton = new System.Windows.Forms.ToolStripButton();
            this.m_editFormatButton = new System.Windows.Forms.ToolStripButton();
            this.m_deleteFormatButton = new System.Windows.Forms.ToolStripButton();
            this.m_commentsTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_commentTabControl = new CommentTabControl();
            this.m_tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblSchemeValues = new System.Windows.Forms.Label();
            this.m_schemeValuesGrid = new DevExpress.XtraGrid.GridControl();
            this.m_schemeValuesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_typeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_valueColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_revisionSchemeRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeDetailsGroup)).BeginInit();
            this.m_schemeDetailsGroup.SuspendLayout();
            this.m_tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeTabControl)).BeginInit();
            this.m_schemeTabControl.SuspendLayout();
            this.m_previewTabPage.SuspendLayout();
            this.m_schemeFormatTabPage.SuspendLayout();
            this.m_toolBarPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeFormatGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeFormatView)).BeginInit();
            this.m_schemeFormatToolBar.SuspendLayout();
            this.m_commentsTabPage.SuspendLayout();
            this.m_tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeValuesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeValuesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_revisionSchemeRepositoryItemComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_schemeDetailsGroup
            // 
            this.m_schemeDetailsGroup.Controls.Add(this.m_tableLayoutPanel);
            resources.ApplyResources(this.m_schemeDetailsGroup, "m_schemeDetailsGroup");
            this.m_schemeDetailsGroup.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.m_schemeDetailsGroup.Name = "m_schemeDetailsGroup";
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.m_schemeTabControl, 2, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_tableLayoutPanel1, 0, 0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            // 
            // m_schemeTabControl
            // 
            resources.ApplyResources(this.m_schemeTabControl, "m_schemeTabControl");
            this.m_schemeTabControl.Name = "m_schemeTabControl";
            this.m_schemeTabControl.SelectedTabPage = this.m_previewTabPage;
            this.m_schemeTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.m_previewTabPage,
            this.m_schemeFormatTabPage,
            this.m_commentsTabPage});
            // 
            // m_previewTabPage
            // 
            this.m_previewTabPage.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
            this.m_previewTabPage.Appearance.PageClient.Options.UseBackColor = true;
            this.m_previewTabPage.Controls.Add(this.m_revisionSchemePreviewControl);
            this.m_previewTabPage.Name = "m_previewTabPage";
            resources.ApplyResources(this.m_previewTabPage, "m_previewTabPage");
            // 
            // m_revisionSchemePreviewControl
            // 
            this.m_revisionSchemePreviewControl.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.m_revisionSchemePreviewControl, "m_revisionSchemePreviewControl");
            this.m_revisionSchemePreviewControl.Name = "m_revisionSchemePreviewControl";
            // 
            // m_schemeFormatTabPage
            // 
            this.m_schemeFormatTabPage.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
            this.m_schemeFormatTabPage.Appearance.PageClient.Options.UseBackColor = true;
            this.m_schemeFormatTabPage.Controls.Add(this.m_toolBarPanel);
            this.m_schemeFormatTabPage.Name = "m_schemeFormatTabPage";
            resources.ApplyResources(this.m_schemeFormatTabPage, "m_schemeFormatTabPage");
            // 
            // m_toolBarPanel
            // 
            this.m_toolBarPanel.Controls.Add(this.m_schemeFormatGrid);
            this.m_toolBarPanel.Controls.Add(this.m_schemeFormatToolBar);
            resources.ApplyResources(this.m_toolBarPanel, "m_toolBarPanel");
            this.m_toolBarPanel.Name = "m_toolBarPanel";
            // 
            // m_schemeFormatGrid
            // 
            resources.ApplyResources(this.m_schemeFormatGrid, "m_schemeFormatGrid");
            this.m_schemeFormatGrid.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("m_schemeFormatGrid.EmbeddedNavigator.Margin")));
            this.m_schemeFormatGrid.MainView = this.m_schemeFormatView;
            this.m_schemeFormatGrid.Name = "m_schemeFormatGrid";
            this.m_schemeFormatGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_schemeFormatView});
            // 
            // m_schemeFormatView
            // 
            this.m_schemeFormatView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_schemeFormatName});
            this.m_schemeFormatView.GridControl = this.m_schemeFormatGrid;
            this.m_schemeFormatView.Name = "m_schemeFormatView";
            this.m_schemeFormatView.OptionsCustomization.AllowColumnMoving = false;
            this.m_schemeFormatView.OptionsCustomization.AllowColumnResizing = false;
            this.m_schemeFormatView.OptionsCustomization.AllowFilter = false;
            this.m_schemeFormatView.OptionsCustomization.AllowGroup = false;
            this.m_schemeFormatView.OptionsDetail.AllowZoomDetail = false;
            this.m_schemeFormatView.OptionsDetail.EnableMasterViewMode = false;
            this.m_schemeFormatView.OptionsDetail.ShowDetailTabs = false;
            this.m_schemeFormatView.OptionsDetail.SmartDetailExpand = false;
            this.m_schemeFormatView.OptionsMenu.EnableColumnMenu = false;
            this.m_schemeFormatView.OptionsMenu.EnableFooterMenu = false;
            this.m_schemeFormatView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_schemeFormatView.OptionsNavigation.UseTabKey = false;
            this.m_schemeFormatView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_schemeFormatView.OptionsSelection.EnableAppearanceHideSelection = false;
            this.m_schemeFormatView.OptionsSelection.MultiSelect = true;
            this.m_schemeFormatView.OptionsView.ShowGroupPanel = false;
            this.m_schemeFormatView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_schemeFormatView_FocusedRowChanged);
            // 
            // m_schemeFormatName
            // 
            resources.ApplyResources(this.m_schemeFormatName, "m_schemeFormatName");
            this.m_schemeFormatName.FieldName = "Name";
            this.m_schemeFormatName.Name = "m_schemeFormatName";
            this.m_schemeFormatName.OptionsColumn.AllowEdit = false;
            this.m_schemeFormatName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_schemeFormatName.OptionsColumn.ReadOnly = true;
            // 
            // m_schemeFormatToolBar
            // 
            this.m_schemeFormatToolBar.BackColor = System.Drawing.SystemColors.Control;
            this.m_schemeFormatToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_schemeFormatToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_newFormatButton,
            this.m_copyFormatButton,
            this.m_editFormatButton,
            this.m_deleteFormatButton});
            resources.ApplyResources(this.m_schemeFormatToolBar, "m_schemeFormatToolBar");
            this.m_schemeFormatToolBar.Name = "m_schemeFormatToolBar";
            this.m_schemeFormatToolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // m_newFormatButton
            // 
            this.m_newFormatButton.Image = Resource.New_16;
            resources.ApplyResources(this.m_newFormatButton, "m_newFormatButton");
            this.m_newFormatButton.Name = "m_newFormatButton";
            this.m_newFormatButton.Tag = "new";
            this.m_newFormatButton.Click += new System.EventHandler(this.m_executeSchemeFormatButton_Click);
            // 
            // m_copyFormatButton
            // 
            this.m_copyFormatButton.Image = Resource.Copy_16;
            resources.ApplyResources(this.m_copyFormatButton, "m_copyFormatButton");
            this.m_copyFormatButton.Name = "m_copyFormatButton";
            this.m_copyFormatButton.Tag = "copy";
            this.m_copyFormatButton.Click += new System.EventHandler(this.m_executeSchemeFormatButton_Click);
            // 
            // m_editFormatButton
            // 
            this.m_editFormatButton.Image = Resource.Edit_16;
            resources.ApplyResources(this.m_editFormatButton, "m_editFormatButton");
            this.m_editFormatButton.Name = "m_editFormatButton";
            this.m_editFormatButton.Tag = "edit";
            this.m_editFormatButton.Click += new System.EventHandler(this.m_executeSchemeFormatButton_Click);
            // 
            // m_deleteFormatButton
            // 
            resources.ApplyResources(this.m_deleteFormatButton, "m_deleteFormatButton");
            this.m_deleteFormatButton.Name = "m_deleteFormatButton";
            this.m_deleteFormatButton.Tag = "delete";
            this.m_deleteFormatButton.Click += new System.EventHandler(this.m_deleteFormatButton_Click);
            // 
            // m_commentsTabPage
            // 
            this.m_commentsTabPage.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
            this.m_commentsTabPage.Appearance.PageClient.Options.UseBackColor = true;
            this.m_commentsTabPage.Controls.Add(this.m_commentTabControl);
            this.m_commentsTabPage.Name = "m_commentsTabPage";
            resources.ApplyResources(this.m_commentsTabPage, "m_commentsTabPage");
            // 
            // m_commentTabControl
            // 
            resources.ApplyResources(this.m_commentTabControl, "m_commentTabControl");
            this.m_commentTabControl.Enable = true;
            this.m_commentTabControl.Name = "m_commentTabControl";
            this.m_commentTabControl.SubTitle = "";
            // 
            // m_tableLayoutPanel1
            // 
            resources.ApplyResources(this.m_tableLayoutPanel1, "m_tableLayoutPanel1");
            this.m_tableLayoutPanel1.Controls.Add(this.m_lblSchemeValues, 0, 0);
            this.m_tableLayoutPanel1.Controls.Add(this.m_schemeValuesGrid, 0, 1);
            this.m_tableLayoutPanel1.Name = "m_tableLayoutPanel1";
            // 
            // m_lblSchemeValues
            // 
            resources.ApplyResources(this.m_lblSchemeValues, "m_lblSchemeValues");
            this.m_lblSchemeValues.Name = "m_lblSchemeValues";
            // 
            // m_schemeValuesGrid
            // 
            resources.ApplyResources(this.m_schemeValuesGrid, "m_schemeValuesGrid");
            this.m_schemeValuesGrid.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("m_schemeValuesGrid.EmbeddedNavigator.Margin")));
            this.m_schemeValuesGrid.MainView = this.m_schemeValuesGridView;
            this.m_schemeValuesGrid.Name = "m_schemeValuesGrid";
            this.m_schemeValuesGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_revisionSchemeRepositoryItemComboBox});
            this.m_schemeValuesGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_schemeValuesGridView});
            // 
            // m_schemeValuesGridView
            // 
            this.m_schemeValuesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_typeColumn,
            this.m_valueColumn});
            this.m_schemeValuesGridView.GridControl = this.m_schemeValuesGrid;
            this.m_schemeValuesGridView.Name = "m_schemeValuesGridView";
            this.m_schemeValuesGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_schemeValuesGridView.OptionsCustomization.AllowFilter = false;
            this.m_schemeValuesGridView.OptionsCustomization.AllowGroup = false;
            this.m_schemeValuesGridView.OptionsCustomization.AllowSort = false;
            this.m_schemeValuesGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_schemeValuesGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_schemeValuesGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_schemeValuesGridView.OptionsNavigation.UseTabKey = false;
            this.m_schemeValuesGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_schemeValuesGridView.OptionsSelection.EnableAppearanceHideSelection = false;
            this.m_schemeValuesGridView.OptionsSelection.MultiSelect = true;
            this.m_schemeValuesGridView.OptionsView.ShowGroupPanel = false;
            this.m_schemeValuesGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.m_schemeValuesGridView_ShownEditor);
            // 
            // m_typeColumn
            // 
            resources.ApplyResources(this.m_typeColumn, "m_typeColumn");
            this.m_typeColumn.FieldName = "TYPE";
            this.m_typeColumn.Name = "m_typeColumn";
            this.m_typeColumn.OptionsColumn.AllowEdit = false;
            this.m_typeColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_valueColumn
            // 
            resources.ApplyResources(this.m_valueColumn, "m_valueColumn");
            this.m_valueColumn.ColumnEdit = this.m_revisionSchemeRepositoryItemComboBox;
            this.m_valueColumn.FieldName = "VALUE";
            this.m_valueColumn.Name = "m_valueColumn";
            // 
            // m_revisionSchemeRepositoryItemComboBox
            // 
            this.m_revisionSchemeRepositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_revisionSchemeRepositoryItemComboBox.Buttons"))))});
            this.m_revisionSchemeRepositoryItemComboBox.Name = "m_revisionSchemeRepositoryItemComboBox";
            this.m_revisionSchemeRepositoryItemComboBox.Sorted = true;
            this.m_revisionSchemeRepositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_revisionSchemeRepositoryItemComboBox.SelectedIndexChanged += new System.EventHandler(this.m_RevisionSchemeRepositoryItemComboBox_SelectedIndexChanged);
            // 
            // RevisionSchemeDetailsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_schemeDetailsGroup);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "RevisionSchemeDetailsControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeDetailsGroup)).EndInit();
            this.m_schemeDetailsGroup.ResumeLayout(false);
            this.m_tableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeTabControl)).EndInit();
            this.m_schemeTabControl.ResumeLayout(false);
            this.m_previewTabPage.ResumeLayout(false);
            this.m_schemeFormatTabPage.ResumeLayout(false);
            this.m_toolBarPanel.ResumeLayout(false);
            this.m_toolBarPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeFormatGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeFormatView)).EndInit();
            this.m_schemeFormatToolBar.ResumeLayout(false);
            this.m_schemeFormatToolBar.PerformLayout();
            this.m_commentsTabPage.ResumeLayout(false);
            this.m_tableLayoutPanel1.ResumeLayout(false);
            this.m_tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeValuesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_schemeValuesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_revisionSchemeRepositoryItemComboBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.GroupControl m_schemeDetailsGroup;
        private DevExpress.XtraGrid.GridControl m_schemeValuesGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_schemeValuesGridView;
        private System.Windows.Forms.Label m_lblSchemeValues;
        private DevExpress.XtraGrid.Columns.GridColumn m_typeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_valueColumn;
        private DevExpress.XtraTab.XtraTabControl m_schemeTabControl;
        private DevExpress.XtraTab.XtraTabPage m_previewTabPage;
        private DevExpress.XtraTab.XtraTabPage m_schemeFormatTabPage;
        private System.Windows.Forms.ToolStrip m_schemeFormatToolBar;
        private System.Windows.Forms.ToolStripButton m_newFormatButton;
        private DevExpress.XtraTab.XtraTabPage m_commentsTabPage;
        private System.Windows.Forms.ToolStripButton m_copyFormatButton;
        private System.Windows.Forms.ToolStripButton m_editFormatButton;
        private System.Windows.Forms.ToolStripButton m_deleteFormatButton;
        private DevExpress.XtraGrid.GridControl m_schemeFormatGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_schemeFormatView;
        private DevExpress.XtraGrid.Columns.GridColumn m_schemeFormatName;
        private RevisionSchemePreviewControl m_revisionSchemePreviewControl;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel1;
        private CommentTabControl m_commentTabControl;
        private System.Windows.Forms.Panel m_toolBarPanel;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_revisionSchemeRepositoryItemComboBox;
	}
}
