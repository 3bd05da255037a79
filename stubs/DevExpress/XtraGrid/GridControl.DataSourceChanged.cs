// Stand-in for DevExpress.XtraGrid's data-source change events of the grid control and its view.
using System;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary> Raised after DataSource is set, after the view's own event. </summary>
        public event EventHandler DataSourceChanged;

        private void OnDataSourceChanged()
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = m_mainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view != null)
                view.OnDataSourceChanged();
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary> Raised after its grid's DataSource is set. </summary>
        public event EventHandler DataSourceChanged;

        internal void OnDataSourceChanged()
        {
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
