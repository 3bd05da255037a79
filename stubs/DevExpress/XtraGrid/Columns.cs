// Stand-in for DevExpress.XtraGrid.Columns.GridColumn and GridColumnCollection.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        public string FieldName { get; set; }

        public string Caption { get; set; }

        public bool Visible { get; set; }
    }

    public partial class GridColumnCollection : Collection<GridColumn>
    {
        public GridColumn AddVisible(string fieldName, string caption)
        {
            GridColumn column = new GridColumn { FieldName = fieldName, Caption = caption, Visible = true };
            Add(column);
            return column;
        }
    }
}
