// Stand-in for DevExpress.XtraVerticalGrid.Rows.RowOperation of the DevExpress vertical grid: an
// action the rows iterator runs on each row.
namespace DevExpress.XtraVerticalGrid.Rows
{
    public abstract class RowOperation
    {
        public abstract void Execute(BaseRow row);
    }
}
