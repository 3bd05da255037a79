// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView.CalcHitInfo(x, y): the hit test of a point
// given by its coordinates.
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        public GridHitInfo CalcHitInfo(int x, int y)
        {
            return CalcHitInfo(new Point(x, y));
        }
    }
}
