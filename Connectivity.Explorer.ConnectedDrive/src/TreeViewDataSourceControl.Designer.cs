using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace Connectivity.Explorer.ConnectedDrive
{
	partial class TreeViewDataSourceControl
	{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeViewDataSourceControl));
			this.m_treeList = new TreeList();
			this.m_treeListColumnName = new TreeListColumn();
			((System.ComponentModel.ISupportInitialize)(this.m_treeList)).BeginInit();
			this.SuspendLayout();
			// 
			// m_treeList
			// 
			this.m_treeList.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("m_treeList.Appearance.FocusedCell.BackColor")));
			this.m_treeList.Appearance.FocusedCell.BackColor2 = ((System.Drawing.Color)(resources.GetObject("m_treeList.Appearance.FocusedCell.BackColor2")));
			this.m_treeList.Appearance.FocusedCell.ForeColor = ((System.Drawing.Color)(resources.GetObject("m_treeList.Appearance.FocusedCell.ForeColor")));
			this.m_treeList.Appearance.FocusedCell.Options.UseBackColor = true;
			this.m_treeList.Appearance.FocusedCell.Options.UseForeColor = true;
			this.m_treeList.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_treeList.Appearance.FocusedRow.BackColor")));
			this.m_treeList.Appearance.OddRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_treeList.Appearance.OddRow.BackColor")));
			this.m_treeList.Appearance.OddRow.Options.UseBackColor = true;
			this.m_treeList.Appearance.SelectedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("m_treeList.Appearance.SelectedRow.BackColor")));
			this.m_treeList.Appearance.SelectedRow.Options.UseBackColor = true;
			this.m_treeList.Columns.AddRange(new TreeListColumn[] {
            this.m_treeListColumnName});
			resources.ApplyResources(this.m_treeList, "m_treeList");
			this.m_treeList.Name = "m_treeList";
			this.m_treeList.BeforeExpand += new BeforeExpandEventHandler(this.m_treeView_BeforeExpand);
			this.m_treeList.BeforeCollapse += new BeforeCollapseEventHandler(this.m_treeList_BeforeCollapse);
			this.m_treeList.BeforeFocusNode += new BeforeFocusNodeEventHandler(this.m_treeList_BeforeFocusNode);
			this.m_treeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.m_treeView_FocusedNodeChanged);
			this.m_treeList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_treeView_MouseMove);
			// 
			// m_treeListColumnName
			// 
			resources.ApplyResources(this.m_treeListColumnName, "m_treeListColumnName");
			this.m_treeListColumnName.FieldName = "treeListColumnName";
			this.m_treeListColumnName.Name = "m_treeListColumnName";
			// 
			// TreeViewDataSourceControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_treeList);
			this.Name = "TreeViewDataSourceControl";
			((System.ComponentModel.ISupportInitialize)(this.m_treeList)).EndInit();
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;
		private TreeList m_treeList;
		private TreeListColumn m_treeListColumnName;

		#endregion
	}
}
