// Stand-in for DevExpress.XtraTreeList.TreeList's node checking (SetNodeCheckState raising
// AfterCheckNode) and filtering of a node collection, as the check-box tree combo uses them.
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        public event NodeEventHandler AfterCheckNode;

        /// <summary> Checks or unchecks a node as a click on its check box does, then raises AfterCheckNode. </summary>
        public void SetNodeCheckState(TreeListNode node, CheckState state)
        {
            node.Checked = state == CheckState.Checked;
            if (AfterCheckNode != null)
                AfterCheckNode(this, new NodeEventArgs(node));
        }

        /// <summary> Asks FilterNode for each node of the collection and their children. </summary>
        public void FilterNodes(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                if (FilterNode != null)
                    FilterNode(this, new FilterNodeEventArgs(node));
                FilterNodes(node.Nodes);
            }
        }
    }
}
