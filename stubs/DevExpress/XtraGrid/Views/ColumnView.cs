// Stand-in for DevExpress.XtraGrid.Views.Base.ColumnView: the kind of grid view that has columns
// (the grid view derives from it).
namespace DevExpress.XtraGrid.Views.Base
{
    public abstract partial class ColumnView : BaseView
    {
    }
}
