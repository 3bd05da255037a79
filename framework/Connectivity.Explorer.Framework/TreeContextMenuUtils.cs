using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The context menu that any tree list of the client shows on a right click: expand all and collapse all. </summary>
    public static class TreeContextMenuUtils
    {
        /// <summary>
        /// The context menu of a tree node, brought up to date for the node: the configured menu
        /// holds the node's entries, so it is returned as it is.
        /// </summary>
        public static ExplorerContextMenu UpdateDynamicContext(DevExpress.XtraTreeList.Nodes.TreeListNode node, TreeList tree, ExplorerContextMenu menu)
        {
            return menu;
        }

        /// <summary> A MouseUp handler: on the right button, opens the menu at the pointer. </summary>
        public static void ShowGenericTreeContextMenu(object sender, MouseEventArgs e)
        {
            TreeList tree = sender as TreeList;
            if (tree == null || e.Button != MouseButtons.Right)
                return;
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("Expand All", null, delegate { tree.ExpandAll(); });
            menu.Items.Add("Collapse All", null, delegate { tree.CollapseAll(); });
            menu.Show(tree, e.Location);
        }

        /// <summary> Whether the node has a collapsed node at or below it. </summary>
        public static bool ExpandAllEnable(TreeNode node)
        {
            return node.Nodes.Count > 0 && (!node.IsExpanded || node.Nodes.Cast<TreeNode>().Any(ExpandAllEnable));
        }

        /// <summary> Whether the node has an expanded node at or below it. </summary>
        public static bool CollapseAllEnable(TreeNode node)
        {
            return node.Nodes.Count > 0 && (node.IsExpanded || node.Nodes.Cast<TreeNode>().Any(CollapseAllEnable));
        }

        public static void ExpandAll(TreeNode node)
        {
            node.ExpandAll();
        }

        public static void CollapseAll(TreeNode node)
        {
            node.Collapse(false);
        }
    }
}
