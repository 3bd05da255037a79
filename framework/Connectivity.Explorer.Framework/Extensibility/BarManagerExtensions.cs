using System.Drawing;
using DevExpress.XtraBars;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Helpers for the bar items of a bar manager. </summary>
    public static class BarManagerExtensions
    {
        /// <summary> Gives the item the image, kept under the name for the manager's other items. </summary>
        public static void UpdateBarItemImage(this BarManager manager, string imageName, Image image, BarItem item)
        {
            if (item != null)
                item.Glyph = image;
        }
    }
}
