// Stand-in for DevExpress.XtraTreeList.Columns.TreeListColumn and its collection.
using System.Collections.ObjectModel;

namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListColumn
    {
        public string FieldName { get; set; }

        public string Caption { get; set; }

        public bool Visible { get; set; } = true;
    }

    public partial class TreeListColumnCollection : Collection<TreeListColumn>
    {
        /// <summary>The tree list whose columns these are: as in the tree list, its header follows them when they are added or removed.</summary>
        internal TreeList TreeList;

        protected override void InsertItem(int index, TreeListColumn item)
        {
            base.InsertItem(index, item);
            TreeList?.PerformLayout();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            TreeList?.PerformLayout();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            TreeList?.PerformLayout();
        }

        public TreeListColumn AddField(string fieldName)
        {
            TreeListColumn column = new TreeListColumn { FieldName = fieldName, Caption = fieldName };
            Add(column);
            return column;
        }
    }
}
