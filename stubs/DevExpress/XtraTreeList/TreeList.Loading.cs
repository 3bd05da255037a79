// Stand-in for DevExpress's TreeList: batch loading and sorting brackets, the multi-select mode,
// and the behaviour and appearance options the drive browser sets (kept, not drawn).
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum TreeListMultiSelectMode
    {
        RowSelect,
        CellSelect
    }

    public partial class TreeList
    {
        public void BeginUnboundLoad()
        {
            BeginUpdate();
        }

        public void EndUnboundLoad()
        {
            EndUpdate();
        }

        public void BeginSort()
        {
            BeginUpdate();
        }

        public void EndSort()
        {
            EndUpdate();
        }
    }

    public partial class TreeListOptionsSelection
    {
        public TreeListMultiSelectMode MultiSelectMode { get; set; }
    }

    public partial class TreeListOptionsBehavior
    {
        public bool AutoChangeParent { get; set; } = true;
        public bool AutoNodeHeight { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
        public bool SmartMouseHover { get; set; } = true;
    }

    public partial class TreeListAppearanceCollection
    {
        public AppearanceObject OddRow { get; } = new AppearanceObject();
    }

    /// <summary> The nodes selected in a tree. </summary>
    public interface TreeListSelection : IEnumerable<TreeListNode>
    {
        int Count { get; }

        void Remove(TreeListNode node);
    }

    /// <summary> A selection, or a copy of one made for a tree. </summary>
    public partial class TreeListMultiSelection : TreeListSelection
    {
        public TreeListMultiSelection()
        {
        }

        public TreeListMultiSelection(TreeList treeList)
        {
        }

        public void Add(IEnumerable<TreeListNode> nodes)
        {
            foreach (TreeListNode node in new List<TreeListNode>(nodes))
                Add(node);
        }
    }
}
