// Stand-in for DevExpress.XtraGrid.Columns.GridColumn and GridColumnCollection.
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        private string m_caption;
        private int m_visibleIndex;

        public string FieldName { get; set; }

        /// <summary> The header text; set on a bound grid, the shown header follows at once. </summary>
        public string Caption
        {
            get { return m_caption; }
            set
            {
                m_caption = value;
                Show();
            }
        }

        private bool m_visible;

        /// <summary> Whether the column is shown; hidden on a bound grid at once. </summary>
        public bool Visible
        {
            get { return m_visible; }
            set
            {
                m_visible = value;
                Show();
            }
        }

        /// <summary> The column's place among the shown columns; -1 hides it (on a bound grid at once). </summary>
        public int VisibleIndex
        {
            get { return m_visibleIndex; }
            set
            {
                m_visibleIndex = value;
                if (value < 0)
                    Visible = false;
                Show();
            }
        }

        /// <summary> The view whose Columns hold the column. </summary>
        internal GridView View { get; set; }

        /// <summary> Puts the caption and visibility on the grid column that shows this column, if its view's grid shows one. </summary>
        private void Show()
        {
            GridControl grid = View == null ? null : View.GridControl;
            DataGridViewColumn shown = grid == null || grid.MainView != View || FieldName == null ? null : grid.Grid.Columns[FieldName];
            if (shown == null)
                return;
            shown.HeaderText = Caption ?? FieldName;
            shown.Visible = Visible;
        }
    }

    public partial class GridColumnCollection : Collection<GridColumn>
    {
        /// <summary> The view whose columns these are; null for a list of columns made apart from a view. </summary>
        internal GridView View;

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            if (View != null)
                item.View = View;
        }

        public GridColumn AddVisible(string fieldName, string caption)
        {
            GridColumn column = new GridColumn { FieldName = fieldName, Caption = caption, Visible = true };
            Add(column);
            return column;
        }
    }
}
