// Stand-in for DevExpress.XtraTreeList.TreeList: a tree of nodes shown in a Windows Forms TreeView.
// A node holds the value of its first column not drawn as an image (a data row appended as a node
// gives each column its field) and shows its visible columns side by side (TreeList.Cells.cs); BeforeExpand is raised before each expand (AfterExpand after it), so nodes marked HasChildren load their children
// when first expanded.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList : UserControl
    {
        private readonly TreeView m_view = new TreeView();
        private TreeListNode m_focusedNode;

        public TreeList()
        {
            Columns = new TreeListColumnCollection { TreeList = this };
            Nodes = new TreeListNodes(this, null, m_view.Nodes);
            m_view.Dock = DockStyle.Fill;
            m_view.HideSelection = false;
            m_view.BeforeExpand += OnViewBeforeExpand;
            m_view.AfterSelect += OnViewAfterSelect;
            m_view.AfterExpand += (s, e) => { if (e.Node.Tag is TreeListNode) RaiseAfterExpand((TreeListNode)e.Node.Tag); };
            // A left or right click anywhere on a row focuses its node, as one on the node's text does.
            m_view.MouseDown += (s, e) =>
            {
                TreeListNode node = e.Button == MouseButtons.Left || e.Button == MouseButtons.Right ? CalcHitInfo(ToListPoint(e).Location).Node : null;
                if (node != null && node != m_focusedNode)
                    FocusedNode = node;
            };
            // A click (or double-click) on the nodes is one on the tree list.
            m_view.MouseUp += (s, e) => OnMouseUp(ToListPoint(e));
            m_view.DoubleClick += (s, e) => OnDoubleClick(e is MouseEventArgs ? ToListPoint((MouseEventArgs)e) : e);
            // A node with more than its text column shown is drawn cell by cell (TreeList.Cells.cs).
            m_view.DrawNode += OnViewDrawNode;
            m_view.Resize += (s, e) => m_view.Invalidate();
            m_header.Paint += OnHeaderPaint;
            m_header.Resize += (s, e) => m_header.Invalidate();
            Controls.Add(m_view);
            Controls.Add(m_header);
        }

        public TreeListColumnCollection Columns { get; private set; }

        /// <summary>The column a node shows: the first one not drawn as an image (an image combo box).</summary>
        internal int TextColumnIndex
        {
            get { return Math.Max(0, Columns.Cast<TreeListColumn>().ToList().FindIndex(c => !(c.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox))); }
        }

        public TreeListNodes Nodes { get; private set; }

        public event BeforeExpandEventHandler BeforeExpand;

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public TreeListNode FocusedNode
        {
            get { return m_focusedNode; }
            set
            {
                m_view.SelectedNode = value == null ? null : value.TreeNode;
                // The view raises no selection event for none.
                if (value == null)
                    SetFocused(null);
            }
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            TreeListNodes nodes = parentNode == null ? Nodes : parentNode.Nodes;
            // A data row gives the value of each column's field.
            System.Data.DataRow row = nodeData as System.Data.DataRow;
            if (row != null)
                nodeData = Columns.Cast<TreeListColumn>().Select(c => row.Table.Columns.Contains(c.FieldName ?? "") ? row[c.FieldName] : null).ToArray();
            TreeListNode node = new TreeListNode(this, parentNode, nodeData as object[] ?? new object[] { nodeData });
            nodes.Add(node);
            return node;
        }

        public void ClearNodes()
        {
            Nodes.Clear();
            SetFocused(null);
        }

        public void BeginUpdate()
        {
            m_view.BeginUpdate();
        }

        public void EndUpdate()
        {
            m_view.EndUpdate();
        }

        private void OnViewBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            TreeListNode node = e.Node.Tag as TreeListNode;
            if (node != null)
            {
                node.RemovePlaceholder();
                BeforeExpandEventArgs args = new BeforeExpandEventArgs(node);
                BeforeExpand?.Invoke(this, args);
                e.Cancel = !args.CanExpand;
            }
        }

        private void OnViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            SetFocused(e.Node == null ? null : e.Node.Tag as TreeListNode);
        }

        private void SetFocused(TreeListNode node)
        {
            if (node == m_focusedNode)
                return;
            TreeListNode old = m_focusedNode;
            m_focusedNode = node;
            // As in the tree list, the node that takes the focus is selected, the others not (unless it is one of them).
            if (node != null && !Selection.Contains(node))
            {
                Selection.Clear();
                Selection.Add(node);
            }
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
        }
    }

    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public partial class BeforeExpandEventArgs : EventArgs
    {
        public BeforeExpandEventArgs(TreeListNode node)
        {
            Node = node;
            CanExpand = true;
        }

        public TreeListNode Node { get; private set; }

        public bool CanExpand { get; set; }
    }

    public partial class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
        {
            OldNode = oldNode;
            Node = node;
        }

        public TreeListNode OldNode { get; private set; }

        public TreeListNode Node { get; private set; }
    }
}
