// Stand-in for the DevExpress members that the custom object administration (033's CustomObjectsForm) uses:
// a header image kept on the appearance, a bar item's image options and the grid view's layout pass.
// Plain stand-ins, no DevExpress code.
using System.Drawing;

namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        public Image Image { get; set; }
    }
}

namespace DevExpress.XtraBars
{
    /// <summary> The image of a bar item. </summary>
    public class BarItemImageOptions
    {
        public Image Image { get; set; }
    }

    public partial class BarItem
    {
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary> Lays out the view before a hit test; the stand-in's rows are laid out by the list they are shown in, so there is nothing to do. </summary>
        public object GetViewInfo()
        {
            return null;
        }
    }
}
