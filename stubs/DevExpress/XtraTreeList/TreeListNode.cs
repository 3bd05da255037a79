// Stand-in for DevExpress.XtraTreeList.Nodes.TreeListNode and TreeListNodes: each node is backed
// by a Windows Forms TreeNode.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        private readonly object[] m_values;

        internal TreeListNode(TreeList treeList, TreeListNode parent, object[] values)
        {
            TreeList = treeList;
            ParentNode = parent;
            m_values = values;
            int text = treeList.TextColumnIndex;
            TreeNode = new TreeNode(values.Length > text && values[text] != null ? values[text].ToString() : string.Empty);
            TreeNode.Tag = this;
            Nodes = new TreeListNodes(treeList, this, TreeNode.Nodes);
        }

        internal TreeNode TreeNode { get; private set; }

        public TreeList TreeList { get; private set; }

        public TreeListNode ParentNode { get; private set; }

        public TreeListNodes Nodes { get; private set; }

        public object Tag { get; set; }

        public object GetValue(int columnIndex)
        {
            return columnIndex < m_values.Length ? m_values[columnIndex] : null;
        }

        /// <summary> True shows an expander before the children are loaded (they load on BeforeExpand). </summary>
        public bool HasChildren
        {
            get { return TreeNode.Nodes.Count > 0; }
            set
            {
                if (value && TreeNode.Nodes.Count == 0)
                    TreeNode.Nodes.Add(new TreeNode());
                else if (!value)
                    RemovePlaceholder();
            }
        }

        public bool Expanded
        {
            get { return TreeNode.IsExpanded; }
            set
            {
                if (value)
                    TreeNode.Expand();
                else
                    TreeNode.Collapse();
            }
        }

        internal bool RemovePlaceholder()
        {
            if (TreeNode.Nodes.Count == 1 && TreeNode.Nodes[0].Tag == null)
            {
                TreeNode.Nodes.Clear();
                return true;
            }
            return false;
        }
    }

    public partial class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> m_nodes = new List<TreeListNode>();
        private readonly TreeNodeCollection m_treeNodes;

        internal TreeListNodes(TreeList treeList, TreeListNode parent, TreeNodeCollection treeNodes)
        {
            TreeList = treeList;
            ParentNode = parent;
            m_treeNodes = treeNodes;
        }

        public TreeList TreeList { get; private set; }

        public TreeListNode ParentNode { get; private set; }

        public int Count
        {
            get { return m_nodes.Count; }
        }

        public TreeListNode this[int index]
        {
            get { return m_nodes[index]; }
        }

        internal void Add(TreeListNode node)
        {
            if (ParentNode != null)
                ParentNode.RemovePlaceholder();
            m_nodes.Add(node);
            m_treeNodes.Add(node.TreeNode);
        }

        public void Clear()
        {
            m_nodes.Clear();
            m_treeNodes.Clear();
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return m_nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
