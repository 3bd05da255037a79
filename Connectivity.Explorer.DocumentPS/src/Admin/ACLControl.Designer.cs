namespace Connectivity.Explorer.DocumentPS.Admin
{
	partial class ACLControl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ACLControl));
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_toolStrip = new System.Windows.Forms.ToolStrip();
			this.m_btnAdd = new System.Windows.Forms.ToolStripButton();
			this.m_btnRemove = new System.Windows.Forms.ToolStripButton();
			this.m_securityGridControl = new DevExpress.XtraGrid.GridControl();
			this.m_securityGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_groupUserIcon = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_repositoryItemPictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.m_groupUserName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_ColumnRead = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_ColumnModify = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_ColumnDelete = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_ColumnDownload = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.m_toolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_securityGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_securityGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemPictureEdit)).BeginInit();
			this.SuspendLayout();
			// 
			// gridView1
			// 
			this.gridView1.Name = "gridView1";
			// 
			// m_toolStrip
			// 
			this.m_toolStrip.AllowMerge = false;
			this.m_toolStrip.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.m_toolStrip, "m_toolStrip");
			this.m_toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.m_btnAdd,
			this.m_btnRemove});
			this.m_toolStrip.Name = "m_toolStrip";
			this.m_toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.m_toolStrip.Stretch = true;
			this.m_toolStrip.TabStop = true;
			// 
			// m_btnAdd
			// 
			this.m_btnAdd.Image = Resource.Add_16;
			resources.ApplyResources(this.m_btnAdd, "m_btnAdd");
			this.m_btnAdd.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			this.m_btnAdd.MergeIndex = 1;
			this.m_btnAdd.Name = "m_btnAdd";
			this.m_btnAdd.Click += new System.EventHandler(this.OnSecurityAdd);
			// 
			// m_btnRemove
			// 
			this.m_btnRemove.Image = Resource.Remove_16;
			resources.ApplyResources(this.m_btnRemove, "m_btnRemove");
			this.m_btnRemove.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			this.m_btnRemove.MergeIndex = 2;
			this.m_btnRemove.Name = "m_btnRemove";
			this.m_btnRemove.Click += new System.EventHandler(this.OnSecurityRemove);
			// 
			// m_securityGridControl
			// 
			resources.ApplyResources(this.m_securityGridControl, "m_securityGridControl");
			this.m_securityGridControl.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("m_securityGridControl.EmbeddedNavigator.Margin")));
			this.m_securityGridControl.MainView = this.m_securityGridView;
			this.m_securityGridControl.Name = "m_securityGridControl";
			this.m_securityGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.m_repositoryItemPictureEdit});
			this.m_securityGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.m_securityGridView});
			// 
			// m_securityGridView
			// 
			this.m_securityGridView.ColumnPanelRowHeight = 24;
			this.m_securityGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.m_groupUserIcon,
			this.m_groupUserName,
			this.m_ColumnRead,
			this.m_ColumnModify,
			this.m_ColumnDelete,
			this.m_ColumnDownload});
			this.m_securityGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
			this.m_securityGridView.GridControl = this.m_securityGridControl;
			resources.ApplyResources(this.m_securityGridView, "m_securityGridView");
			this.m_securityGridView.Name = "m_securityGridView";
			this.m_securityGridView.OptionsBehavior.ImmediateUpdateRowPosition = false;
			this.m_securityGridView.OptionsCustomization.AllowColumnMoving = false;
			this.m_securityGridView.OptionsCustomization.AllowFilter = false;
			this.m_securityGridView.OptionsMenu.EnableColumnMenu = false;
			this.m_securityGridView.OptionsMenu.EnableFooterMenu = false;
			this.m_securityGridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.m_securityGridView.OptionsNavigation.UseTabKey = false;
			this.m_securityGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.m_securityGridView.OptionsSelection.MultiSelect = true;
			this.m_securityGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this.m_securityGridView.OptionsView.ShowGroupPanel = false;
			this.m_securityGridView.OptionsView.ShowIndicator = false;
			// 
			// m_groupUserIcon
			// 
			this.m_groupUserIcon.ColumnEdit = this.m_repositoryItemPictureEdit;
			this.m_groupUserIcon.Name = "m_groupUserIcon";
			this.m_groupUserIcon.OptionsColumn.AllowEdit = false;
			this.m_groupUserIcon.OptionsColumn.AllowFocus = false;
			this.m_groupUserIcon.OptionsColumn.AllowMove = false;
			this.m_groupUserIcon.OptionsColumn.AllowSize = false;
			this.m_groupUserIcon.OptionsColumn.FixedWidth = true;
			this.m_groupUserIcon.OptionsColumn.ShowCaption = false;
			this.m_groupUserIcon.OptionsColumn.TabStop = false;
			resources.ApplyResources(this.m_groupUserIcon, "m_groupUserIcon");
			// 
			// m_repositoryItemPictureEdit
			// 
			this.m_repositoryItemPictureEdit.Name = "m_repositoryItemPictureEdit";
			this.m_repositoryItemPictureEdit.ReadOnly = true;
			this.m_repositoryItemPictureEdit.ShowMenu = false;
			this.m_repositoryItemPictureEdit.ZoomAccelerationFactor = 1D;
			// 
			// m_groupUserName
			// 
			this.m_groupUserName.Name = "m_groupUserName";
			this.m_groupUserName.OptionsColumn.AllowEdit = false;
			this.m_groupUserName.OptionsColumn.AllowFocus = false;
			this.m_groupUserName.OptionsColumn.AllowMove = false;
			this.m_groupUserName.OptionsColumn.ReadOnly = true;
			this.m_groupUserName.OptionsColumn.TabStop = false;
			resources.ApplyResources(this.m_groupUserName, "m_groupUserName");
			// 
			// m_ColumnRead
			// 
			this.m_ColumnRead.Name = "m_ColumnRead";
			resources.ApplyResources(this.m_ColumnRead, "m_ColumnRead");
			// 
			// m_ColumnModify
			// 
			this.m_ColumnModify.Name = "m_ColumnModify";
			resources.ApplyResources(this.m_ColumnModify, "m_ColumnModify");
			// 
			// m_ColumnDelete
			// 
			this.m_ColumnDelete.Name = "m_ColumnDelete";
			resources.ApplyResources(this.m_ColumnDelete, "m_ColumnDelete");
			// 
			// m_ColumnDownload
			// 
			this.m_ColumnDownload.Name = "m_ColumnDownload";
			resources.ApplyResources(this.m_ColumnDownload, "m_ColumnDownload");
			// 
			// ACLControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_securityGridControl);
			this.Controls.Add(this.m_toolStrip);
			this.Name = "ACLControl";
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.m_toolStrip.ResumeLayout(false);
			this.m_toolStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_securityGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_securityGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemPictureEdit)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.ToolStrip m_toolStrip;
		private System.Windows.Forms.ToolStripButton m_btnAdd;
		private System.Windows.Forms.ToolStripButton m_btnRemove;
		private DevExpress.XtraGrid.GridControl m_securityGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView m_securityGridView;
		private DevExpress.XtraGrid.Columns.GridColumn m_groupUserIcon;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit m_repositoryItemPictureEdit;
		private DevExpress.XtraGrid.Columns.GridColumn m_groupUserName;
		private DevExpress.XtraGrid.Columns.GridColumn m_ColumnRead;
		private DevExpress.XtraGrid.Columns.GridColumn m_ColumnModify;
		private DevExpress.XtraGrid.Columns.GridColumn m_ColumnDelete;
		private DevExpress.XtraGrid.Columns.GridColumn m_ColumnDownload;
	}
}
