namespace Connectivity.Explorer.Portal.Admin
{
    partial class MappingInfoControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingInfoControl));
            this.m_stateInfoGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_mappingsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_vaultPathColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_scheduledColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_actionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_flagRepository = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.m_toolTipController = new DevExpress.Utils.ToolTipController();
            this.m_imageList = new System.Windows.Forms.ImageList();
            this.m_stateInfoToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_addToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.m_removeToolStripButton = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_stateInfoGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mappingsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_flagRepository)).BeginInit();
            this.m_stateInfoToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_stateInfoGridControl
            // 
            resources.ApplyResources(this.m_stateInfoGridControl, "m_stateInfoGridControl");
            this.m_stateInfoGridControl.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("m_stateInfoGridControl.EmbeddedNavigator.Margin")));
            this.m_stateInfoGridControl.MainView = this.m_mappingsGridView;
            this.m_stateInfoGridControl.Name = "m_stateInfoGridControl";
            this.m_stateInfoGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_flagRepository});
            this.m_stateInfoGridControl.ToolTipController = this.m_toolTipController;
            this.m_stateInfoGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_mappingsGridView});
            // 
            // m_mappingsGridView
            // 
            this.m_mappingsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_vaultPathColumn,
            this.m_scheduledColumn,
            this.m_actionColumn});
            this.m_mappingsGridView.GridControl = this.m_stateInfoGridControl;
            this.m_mappingsGridView.Name = "m_mappingsGridView";
            this.m_mappingsGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_mappingsGridView.OptionsDetail.EnableMasterViewMode = false;
            this.m_mappingsGridView.OptionsDetail.ShowDetailTabs = false;
            this.m_mappingsGridView.OptionsDetail.SmartDetailExpand = false;
            this.m_mappingsGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_mappingsGridView.OptionsNavigation.UseTabKey = false;
            this.m_mappingsGridView.OptionsView.ShowGroupPanel = false;
            this.m_mappingsGridView.OptionsView.ShowIndicator = false;
            // 
            // m_vaultPathColumn
            // 
            resources.ApplyResources(this.m_vaultPathColumn, "m_vaultPathColumn");
            this.m_vaultPathColumn.Name = "m_vaultPathColumn";
            this.m_vaultPathColumn.OptionsColumn.AllowEdit = false;
            this.m_vaultPathColumn.OptionsColumn.AllowFocus = false;
            this.m_vaultPathColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_scheduledColumn
            // 
            resources.ApplyResources(this.m_scheduledColumn, "m_scheduledColumn");
            this.m_scheduledColumn.Name = "m_scheduledColumn";
            this.m_scheduledColumn.OptionsColumn.AllowEdit = false;
            this.m_scheduledColumn.OptionsColumn.AllowFocus = false;
            this.m_scheduledColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_actionColumn
            // 
            resources.ApplyResources(this.m_actionColumn, "m_actionColumn");
            this.m_actionColumn.Name = "m_actionColumn";
            this.m_actionColumn.OptionsColumn.AllowEdit = false;
            this.m_actionColumn.OptionsColumn.AllowFocus = false;
            this.m_actionColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_flagRepository
            // 
            this.m_flagRepository.Name = "m_flagRepository";
            this.m_flagRepository.PictureAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_flagRepository.ZoomAccelerationFactor = 1D;
            // 
            // m_imageList
            // 
            this.m_imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_imageList, "m_imageList");
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_stateInfoToolStrip
            // 
            resources.ApplyResources(this.m_stateInfoToolStrip, "m_stateInfoToolStrip");
            this.m_stateInfoToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_stateInfoToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_addToolStripButton,
            this.m_removeToolStripButton});
            this.m_stateInfoToolStrip.Name = "m_stateInfoToolStrip";
            this.m_stateInfoToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.m_stateInfoToolStrip.Stretch = true;
            // 
            // m_addToolStripButton
            // 
            resources.ApplyResources(this.m_addToolStripButton, "m_addToolStripButton");
            this.m_addToolStripButton.Name = "m_addToolStripButton";
            this.m_addToolStripButton.Click += new System.EventHandler(this.m_addToolStripButton_Click);
            // 
            // m_removeToolStripButton
            // 
            resources.ApplyResources(this.m_removeToolStripButton, "m_removeToolStripButton");
            this.m_removeToolStripButton.Name = "m_removeToolStripButton";
            this.m_removeToolStripButton.Click += new System.EventHandler(this.m_removeToolStripButton_Click);
            // 
            // MappingInfoControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_stateInfoGridControl);
            this.Controls.Add(this.m_stateInfoToolStrip);
            resources.ApplyResources(this, "$this");
            this.Name = "MappingInfoControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_stateInfoGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mappingsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_flagRepository)).EndInit();
            this.m_stateInfoToolStrip.ResumeLayout(false);
            this.m_stateInfoToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraGrid.GridControl m_stateInfoGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_mappingsGridView;
        private System.Windows.Forms.ImageList m_imageList;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit m_flagRepository;
        private DevExpress.XtraGrid.Columns.GridColumn m_vaultPathColumn;
        private DevExpress.Utils.ToolTipController m_toolTipController;
        private System.Windows.Forms.ToolStrip m_stateInfoToolStrip;
        private System.Windows.Forms.ToolStripButton m_removeToolStripButton;
        private System.Windows.Forms.ToolStripButton m_addToolStripButton;
        private DevExpress.XtraGrid.Columns.GridColumn m_actionColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_scheduledColumn;
    }
}
