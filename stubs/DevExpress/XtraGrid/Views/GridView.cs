// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView: columns, rows and the focused row of a GridControl.
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView : ColumnView
    {
        /// <summary> The handle of "no row". </summary>
        public const int InvalidRowHandle = -2147483648;

        private int m_focusedRowHandle = InvalidRowHandle;

        public GridView()
        {
            Columns = new GridColumnCollection { View = this };
        }

        public GridColumnCollection Columns { get; private set; }

        public event EventHandler DoubleClick;

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public int RowCount
        {
            get { return GridControl == null ? 0 : GridControl.Grid.Rows.Count; }
        }

        public object GetRow(int rowHandle)
        {
            if (GridControl == null || rowHandle < 0 || rowHandle >= RowCount)
                return null;
            return GridControl.Grid.Rows[rowHandle].Tag;
        }

        public object GetFocusedRow()
        {
            return GetRow(FocusedRowHandle);
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            return GridControl.GetValue(GetRow(rowHandle), fieldName);
        }

        public int FocusedRowHandle
        {
            get { return m_focusedRowHandle; }
            set
            {
                if (GridControl != null && value >= 0 && value < RowCount)
                    GridControl.Grid.CurrentCell = GridControl.Grid.Rows[value].Cells[0];
                else
                    SetFocused(InvalidRowHandle);
            }
        }

        internal override void Attach(GridControl grid)
        {
            base.Attach(grid);
            grid.Grid.SelectionChanged += (s, e) =>
            {
                int focused = m_focusedRowHandle;
                SetFocused(grid.Grid.CurrentRow == null || !grid.Grid.CurrentRow.Selected ? InvalidRowHandle : grid.Grid.CurrentRow.Index);
                // With multi-select on, a row selected or unselected beside the focused one changes the selection too.
                if (focused == m_focusedRowHandle && grid.Grid.MultiSelect)
                    OnSelectionChanged();
            };
            grid.Grid.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0)
                    DoubleClick?.Invoke(this, EventArgs.Empty);
            };
        }

        private void SetFocused(int handle)
        {
            if (handle == m_focusedRowHandle)
                return;
            int previous = m_focusedRowHandle;
            m_focusedRowHandle = handle;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, handle));
        }
    }
}
