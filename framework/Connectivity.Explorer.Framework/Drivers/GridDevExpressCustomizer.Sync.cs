using DevExpress.XtraGrid.Columns;

namespace Connectivity.Explorer.Framework
{
    public partial class GridDevExpressCustomizer
    {
        /// <summary> Reads the widths and order the user gave the grid's columns back into the state. </summary>
        public override void SyncGridStates()
        {
            if (View == null)
                return;
            foreach (GridColumn column in View.Columns)
            {
                GridState.GridColumnData data = State.Columns.Find(c => c.PropertyKey == column.FieldName);
                if (data != null)
                {
                    data.Width = column.Width;
                    data.Index = column.VisibleIndex;
                }
            }
        }
    }
}
