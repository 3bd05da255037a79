using System.Windows.Forms;

namespace Connectivity.Common.Windows
{
    public static partial class Api
    {
        /// <summary>
        /// Asks the control for the current common-controls look (icons with alpha). Windows Forms
        /// already creates its controls with the current version, so nothing more is asked.
        /// </summary>
        public static void CommonControlSetVersion(Control control)
        {
            if (control != null && !control.IsHandleCreated)
                control.CreateControl();
        }

        /// <summary> Sets the height of the tree's rows in pixels; a negative height restores the height its font gives. </summary>
        public static void SetItemHeight(TreeView treeView, int height)
        {
            if (treeView != null)
                treeView.ItemHeight = height < 0 ? treeView.Font.Height + 3 : height;
        }
    }
}
