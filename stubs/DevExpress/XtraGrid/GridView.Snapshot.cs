// Stand-in for the rest of DevExpress.XtraGrid that the bulk-upload wizard's form snapshots read:
// the grid's default view, the view's visible columns, row counts and cell texts, the column's
// type, sort order and image alignment.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary>The view the grid shows.</summary>
        public BaseView DefaultView
        {
            get { return MainView; }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        public Type ColumnType { get; set; } = typeof(object);
        public SortOrder SortOrder { get; set; }
        public StringAlignment ImageAlignment { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        public int DataRowCount
        {
            get { return RowCount; }
        }

        public GridColumnCollection VisibleColumns
        {
            get
            {
                GridColumnCollection visible = new GridColumnCollection();
                foreach (GridColumn column in Columns)
                {
                    if (column.Visible)
                        visible.Add(column);
                }
                return visible;
            }
        }

        /// <summary>One row is selected when one is focused.</summary>
        public int SelectedRowsCount
        {
            get { return GetSelectedRows().Length; }
        }

        /// <summary>The view has no editor open.</summary>
        public object EditingValue
        {
            get { return null; }
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return GetRowCellValue(rowHandle, column.FieldName);
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            return Convert.ToString(GetRowCellValue(rowHandle, column));
        }

        /// <summary>The view does not group, so a row's group value is its cell value.</summary>
        public object GetGroupRowValue(int rowHandle, GridColumn column)
        {
            return GetRowCellValue(rowHandle, column);
        }
    }
}
