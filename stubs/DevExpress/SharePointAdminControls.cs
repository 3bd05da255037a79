// Stand-in for the DevExpress member the collaboration-site folder dialog sets: the grid view's group footer mode.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GroupFooterShowMode { Hidden }

    public partial class GridView
    {
        public GroupFooterShowMode GroupFooterShowMode { get; set; }
    }
}
