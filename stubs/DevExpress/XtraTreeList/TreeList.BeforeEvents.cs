// Stand-in for DevExpress's TreeList: the events raised before a node takes focus or collapses.
// The plain tree's focus and collapse do not ask them, so nothing is vetoed.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        public event BeforeFocusNodeEventHandler BeforeFocusNode;

        public event BeforeCollapseEventHandler BeforeCollapse;
    }

    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);

    public class BeforeFocusNodeEventArgs : NodeEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode node) : base(node)
        {
        }

        public bool CanFocus { get; set; } = true;
    }

    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) : base(node)
        {
        }

        public bool CanCollapse { get; set; } = true;
    }
}
