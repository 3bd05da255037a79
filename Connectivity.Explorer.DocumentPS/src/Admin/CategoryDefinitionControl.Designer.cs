namespace Connectivity.Explorer.DocumentPS.Admin
{
    partial class CategoryDefinitionControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryDefinitionControl));
            this.m_toolStrip = new System.Windows.Forms.ToolStrip();
            this.m_filterLabel = new System.Windows.Forms.ToolStripLabel();
            this.m_definitionGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_definitionGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_nameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_descriptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_definitionGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_definitionGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_toolStrip
            // 
            this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_filterLabel});
            resources.ApplyResources(this.m_toolStrip, "m_toolStrip");
            this.m_toolStrip.Name = "m_toolStrip";
            // 
            // m_filterLabel
            // 
            this.m_filterLabel.Name = "m_filterLabel";
            resources.ApplyResources(this.m_filterLabel, "m_filterLabel");
            // 
            // m_definitionGridControl
            // 
            resources.ApplyResources(this.m_definitionGridControl, "m_definitionGridControl");
            this.m_definitionGridControl.MainView = this.m_definitionGridView;
            this.m_definitionGridControl.Name = "m_definitionGridControl";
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
            // CategoryDefinitionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_definitionGridControl);
            this.Controls.Add(this.m_toolStrip);
            this.Name = "CategoryDefinitionControl";
            this.Load += new System.EventHandler(this.CategoryDefinitionControl_Load);
            this.m_toolStrip.ResumeLayout(false);
            this.m_toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_definitionGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_definitionGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip m_toolStrip;
        private System.Windows.Forms.ToolStripLabel m_filterLabel;
        private DevExpress.XtraGrid.GridControl m_definitionGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_definitionGridView;
        private DevExpress.XtraGrid.Columns.GridColumn m_nameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_descriptionColumn;
    }
}
