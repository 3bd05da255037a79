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
        public TreeListColumn AddField(string fieldName)
        {
            TreeListColumn column = new TreeListColumn { FieldName = fieldName, Caption = fieldName };
            Add(column);
            return column;
        }
    }
}
