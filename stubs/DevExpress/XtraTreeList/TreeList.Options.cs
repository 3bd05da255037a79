// Stand-in for the rest of DevExpress.XtraTreeList.TreeList that the bulk-upload wizard uses: view,
// selection, filter and menu options and appearances (plain holders), image lists, hit tests,
// virtual mode (VirtualTreeGetChildNodes / VirtualTreeGetCellValue fill the nodes from DataSource
// on RefreshDataSource), the image and cell events, and multi-selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public enum LineStyle { None, Percent50, Dark, Light, Solid }

    public enum FilterPopupMode { Default, List, CheckedList, Date }

    public enum FilterMode { Default, Standard, Smart, Extended }

    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public enum NodeChangeTypeEnum { Add, Remove, Expanded, Collapsed, NodeCountChanged, StructureChanged, Tag, ImageIndex, SelectImageIndex, StateImageIndex, User1 }

    public enum HitInfoType { None, Cell, Button, StateImage, SelectImage, Column, Empty, Row, Image, BehindColumn, RowIndicator, ColumnButton }

    public partial class TreeListOptionsView
    {
        public bool ShowVertLines { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowIndentAsRowStyle { get; set; }
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool AutoWidth { get; set; } = true;
        public DrawFocusRectStyle FocusRectStyle { get; set; }
    }

    public partial class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool MultiSelect { get; set; }
        public bool InvertSelection { get; set; }
    }

    public partial class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }

    public partial class TreeListOptionsFilter
    {
        public FilterPopupMode FilterPopupMode { get; set; }
        public FilterMode FilterMode { get; set; }
        public int ColumnFilterPopupRowCount { get; set; }
    }

    public partial class TreeListOptionsBehavior
    {
        public bool EnableFiltering { get; set; }
        public bool Editable { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool ImmediateEditor { get; set; } = true;
    }

    public partial class TreeListAppearanceCollection
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject TreeLine { get; } = new AppearanceObject();
    }

    /// <summary>The nodes the user selected (several when OptionsSelection.MultiSelect is set).</summary>
    public partial class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> m_nodes = new List<TreeListNode>();

        public int Count
        {
            get { return m_nodes.Count; }
        }

        /// <summary>The selected node at the index; null past the selection.</summary>
        public TreeListNode this[int index]
        {
            get { return index >= 0 && index < m_nodes.Count ? m_nodes[index] : null; }
        }

        public void Add(TreeListNode node)
        {
            if (node != null && !m_nodes.Contains(node))
                m_nodes.Add(node);
        }

        public void Remove(TreeListNode node)
        {
            m_nodes.Remove(node);
        }

        public void Clear()
        {
            m_nodes.Clear();
        }

        public bool Contains(TreeListNode node)
        {
            return m_nodes.Contains(node);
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

    public partial class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public HitInfoType HitInfoType { get; internal set; }
    }

    public partial class TreeList : System.ComponentModel.ISupportInitialize
    {
        private object m_dataSource;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private TreeListViewInfo m_viewInfo;

        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public TreeListMultiSelection Selection { get; } = new TreeListMultiSelection();
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();

        public object StateImageList { get; set; }
        public object SelectImageList { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public LineStyle TreeLineStyle { get; set; }
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }

        public event GetStateImageEventHandler GetStateImage;
        public event GetSelectImageEventHandler GetSelectImage;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        public event NodeChangedEventHandler NodeChanged;
        public event NodeClickEventHandler StateImageClick;
        public event FilterNodeEventHandler FilterNode;
        public event FilterPopupCheckedListBoxEventHandler ShowFilterPopupCheckedListBox;
        public event VirtualTreeGetChildNodesEventHandler VirtualTreeGetChildNodes;
        public event VirtualTreeGetCellValueEventHandler VirtualTreeGetCellValue;

        /// <summary>The paint information of the rows; made once by CreateViewInfo.</summary>
        public TreeListViewInfo ViewInfo
        {
            get { return m_viewInfo ?? (m_viewInfo = CreateViewInfo()); }
        }

        protected virtual TreeListViewInfo CreateViewInfo()
        {
            return new TreeListViewInfo(this);
        }

        /// <summary>In virtual mode, the root object whose children the VirtualTreeGetChildNodes handler gives.</summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                RefreshDataSource();
            }
        }

        /// <summary>Rebuilds the nodes from DataSource through the virtual-tree events.</summary>
        public void RefreshDataSource()
        {
            // A list of records with no key field (and no virtual-tree handler) shows one root node per record.
            if (m_dataSource is System.Collections.IList && (!string.IsNullOrEmpty(KeyFieldName) || VirtualTreeGetChildNodes == null))
                BindRecords((System.Collections.IList)m_dataSource);
            if (m_dataSource == null || VirtualTreeGetChildNodes == null)
                return;
            BeginUpdate();
            try
            {
                ClearNodes();
                // Loads the whole tree at once by recursing into every child, unlike DevExpress's
                // virtual mode, which asks VirtualTreeGetChildNodes for a node's children only
                // when that node is first needed or expanded. Because of this, the seen set holds
                // just the chain of ancestors being walked, since each object is removed again on
                // the way out. An object that shows up among its own descendants stops the
                // recursion there, while the same object under two separate branches still gets a
                // node in each.
                AppendVirtualChildren(m_dataSource, null, new HashSet<object>());
            }
            finally
            {
                EndUpdate();
            }
            RaiseNodeChanged(null, NodeChangeTypeEnum.StructureChanged);
        }

        private void AppendVirtualChildren(object data, TreeListNode parent, HashSet<object> seen)
        {
            if (!seen.Add(data))
                return;
            VirtualTreeGetChildNodesInfo info = new VirtualTreeGetChildNodesInfo(data);
            VirtualTreeGetChildNodes(this, info);
            if (info.Children == null)
                return;
            foreach (object child in info.Children)
            {
                object[] values = new object[Columns.Count];
                for (int i = 0; i < Columns.Count; i++)
                {
                    VirtualTreeGetCellValueInfo cell = new VirtualTreeGetCellValueInfo(child, Columns[i]);
                    if (VirtualTreeGetCellValue != null)
                        VirtualTreeGetCellValue(this, cell);
                    values[i] = cell.CellData;
                }
                TreeListNode node = AppendNode(values, parent);
                node.Tag = child;
                AppendVirtualChildren(child, node, seen);
            }
            seen.Remove(data);
        }

        /// <summary>Appends a node under the node with the id (none for -1 or an unknown id).</summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            return AppendNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId));
        }

        public void ExpandAll()
        {
            foreach (TreeListNode node in AllNodes())
                node.Expanded = true;
        }

        public void CollapseAll()
        {
            foreach (TreeListNode node in AllNodes())
                node.Expanded = false;
        }

        public void SetFocusedNode(TreeListNode node)
        {
            FocusedNode = node;
        }

        /// <summary>Every node, depth first.</summary>
        public List<TreeListNode> AllNodes()
        {
            List<TreeListNode> all = new List<TreeListNode>();
            Collect(Nodes, all);
            return all;
        }

        private static void Collect(TreeListNodes nodes, List<TreeListNode> all)
        {
            foreach (TreeListNode node in nodes)
            {
                all.Add(node);
                Collect(node.Nodes, all);
            }
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            TreeListHitInfo info = new TreeListHitInfo();
            // The point is the tree list's; the rows lie below the column header.
            point.Offset(-m_view.Left, -m_view.Top);
            if (point.Y < 0)
            {
                info.HitInfoType = HitInfoType.Column;
                info.Column = ColumnAt(point.X);
                return info;
            }
            TreeNode treeNode = m_view.GetNodeAt(point);
            // Right of a node's text the point is still on its row.
            for (TreeNode row = m_view.TopNode; treeNode == null && row != null; row = row.NextVisibleNode)
            {
                if (row.Bounds.Top <= point.Y && point.Y < row.Bounds.Bottom)
                    treeNode = row;
            }
            if (treeNode != null)
            {
                info.Node = treeNode.Tag as TreeListNode;
                // The visible columns lie side by side (see Cells); right of them is the row.
                info.HitInfoType = Columns.Count > 0 ? HitInfoType.Row : HitInfoType.Cell;
                info.Column = ColumnAt(point.X);
                if (info.Column != null)
                    info.HitInfoType = HitInfoType.Cell;
            }
            return info;
        }

        public TreeListNode FindNodeByID(int id)
        {
            return AllNodes().Find(n => n.Id == id);
        }

        /// <summary>Asks the GetStateImage handlers for the node's state image.</summary>
        public int RaiseGetStateImage(TreeListNode node)
        {
            GetStateImageEventArgs args = new GetStateImageEventArgs(node) { NodeImageIndex = node.StateImageIndex };
            if (GetStateImage != null)
                GetStateImage(this, args);
            return args.NodeImageIndex;
        }

        public int RaiseGetSelectImage(TreeListNode node, bool focused)
        {
            GetSelectImageEventArgs args = new GetSelectImageEventArgs(node, focused) { NodeImageIndex = node.SelectImageIndex };
            if (GetSelectImage != null)
                GetSelectImage(this, args);
            return args.NodeImageIndex;
        }

        /// <summary>True when the FilterNode handlers keep the node visible.</summary>
        public bool RaiseFilterNode(TreeListNode node)
        {
            FilterNodeEventArgs args = new FilterNodeEventArgs(node);
            if (FilterNode != null)
                FilterNode(this, args);
            // The result is always the node's Visible flag as the handlers left it, and
            // args.Handled is never read. In DevExpress, Handled set to true tells the control to
            // keep the handler's visibility instead of applying its own filter.
            return node.Visible;
        }

        public void RaiseAfterExpand(TreeListNode node)
        {
            if (AfterExpand != null)
                AfterExpand(this, new NodeEventArgs(node));
        }

        public void RaiseStateImageClick(TreeListNode node)
        {
            // Passes Point.Empty as the click point, unlike DevExpress, which reports where the
            // state image was clicked.
            if (StateImageClick != null)
                StateImageClick(this, new NodeClickEventArgs(node, Point.Empty));
        }

        internal void RaiseNodeChanged(TreeListNode node, NodeChangeTypeEnum change)
        {
            if (NodeChanged != null)
                NodeChanged(this, new NodeChangedEventArgs(node, change));
        }

        public DevExpress.XtraEditors.Repository.RepositoryItem RaiseCustomNodeCellEdit(TreeListNode node, TreeListColumn column)
        {
            GetCustomNodeCellEditEventArgs args = new GetCustomNodeCellEditEventArgs(node, column, column.ColumnEdit);
            if (CustomNodeCellEdit != null)
                CustomNodeCellEdit(this, args);
            return args.RepositoryItem;
        }

        public void RaiseCustomDrawNodeCell(CustomDrawNodeCellEventArgs args)
        {
            if (CustomDrawNodeCell != null)
                CustomDrawNodeCell(this, args);
        }

        public void RaiseShowFilterPopupCheckedListBox(FilterPopupCheckedListBoxEventArgs args)
        {
            if (ShowFilterPopupCheckedListBox != null)
                ShowFilterPopupCheckedListBox(this, args);
        }

        public void NodesIterator_DoOperation(Action<TreeListNode> operation)
        {
            foreach (TreeListNode node in AllNodes())
                operation(node);
        }
    }

    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
    public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);
    public delegate void NodeClickEventHandler(object sender, NodeClickEventArgs e);
    public delegate void FilterNodeEventHandler(object sender, FilterNodeEventArgs e);
    public delegate void FilterPopupCheckedListBoxEventHandler(object sender, FilterPopupCheckedListBoxEventArgs e);
    public delegate void VirtualTreeGetChildNodesEventHandler(object sender, VirtualTreeGetChildNodesInfo e);
    public delegate void VirtualTreeGetCellValueEventHandler(object sender, VirtualTreeGetCellValueInfo e);

    public partial class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public partial class GetStateImageEventArgs : NodeEventArgs
    {
        public GetStateImageEventArgs(TreeListNode node) : base(node)
        {
        }

        public int NodeImageIndex { get; set; }
    }

    public partial class GetSelectImageEventArgs : GetStateImageEventArgs
    {
        public GetSelectImageEventArgs(TreeListNode node, bool focused) : base(node)
        {
            FocusedNode = focused;
        }

        public bool FocusedNode { get; private set; }
    }

    public partial class NodeChangedEventArgs : NodeEventArgs
    {
        public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum changeType) : base(node)
        {
            ChangeType = changeType;
        }

        public NodeChangeTypeEnum ChangeType { get; private set; }
    }

    public partial class NodeClickEventArgs : NodeEventArgs
    {
        public NodeClickEventArgs(TreeListNode node, Point point) : base(node)
        {
            Point = point;
        }

        public Point Point { get; private set; }
    }

    public partial class FilterNodeEventArgs : NodeEventArgs
    {
        public FilterNodeEventArgs(TreeListNode node) : base(node)
        {
        }

        public bool Handled { get; set; }
    }

    public partial class CustomDrawNodeCellEventArgs : NodeEventArgs
    {
        public CustomDrawNodeCellEventArgs(TreeListNode node, TreeListColumn column, Graphics graphics, Rectangle bounds, AppearanceObject appearance) : base(node)
        {
            Column = column;
            Graphics = graphics;
            Bounds = bounds;
            Appearance = appearance;
            CellText = node == null || column == null ? string.Empty : Convert.ToString(node.GetValue(column));
        }

        public TreeListColumn Column { get; private set; }
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public string CellText { get; set; }
        public EditViewInfo EditViewInfo { get { return new EditViewInfo(Bounds); } }
        public object CellValue { get { return Node == null || Column == null ? null : Node.GetValue(Column); } }
        public bool Handled { get; set; }
    }

    /// <summary>Where a cell's editor draws: its content rectangle.</summary>
    public partial class EditViewInfo
    {
        public EditViewInfo(Rectangle contentRect)
        {
            ContentRect = contentRect;
        }

        public Rectangle ContentRect { get; private set; }
    }

    public partial class GetCustomNodeCellEditEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellEditEventArgs(TreeListNode node, TreeListColumn column, DevExpress.XtraEditors.Repository.RepositoryItem item) : base(node)
        {
            Column = column;
            RepositoryItem = item;
        }

        public TreeListColumn Column { get; private set; }
        public DevExpress.XtraEditors.Repository.RepositoryItem RepositoryItem { get; set; }
    }

    public partial class FilterPopupCheckedListBoxEventArgs : EventArgs
    {
        public FilterPopupCheckedListBoxEventArgs(TreeListColumn column)
        {
            Column = column;
            CheckedComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
        }

        public TreeListColumn Column { get; private set; }
        public DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit CheckedComboBox { get; private set; }
    }

    public partial class VirtualTreeGetChildNodesInfo
    {
        public VirtualTreeGetChildNodesInfo(object node)
        {
            Node = node;
        }

        public object Node { get; private set; }
        public IList Children { get; set; }
    }

    public partial class VirtualTreeGetCellValueInfo
    {
        public VirtualTreeGetCellValueInfo(object node, TreeListColumn column)
        {
            Node = node;
            Column = column;
        }

        public object Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object CellData { get; set; }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>One row's paint data: its node and the appearance it is drawn with.</summary>
    public partial class RowInfo
    {
        public RowInfo(TreeListNode node)
        {
            Node = node;
            Appearance = new AppearanceObject();
        }

        public TreeListNode Node { get; private set; }
        public AppearanceObject Appearance { get; private set; }

        public void SetAppearance(AppearanceObject appearance)
        {
            Appearance.Assign(appearance);
        }
    }

    /// <summary>Works out each row's appearance; derived classes change it in UpdateRowPaintAppearance.</summary>
    public partial class TreeListViewInfo
    {
        public TreeListViewInfo(TreeList treeList)
        {
            TreeList = treeList;
        }

        public TreeList TreeList { get; private set; }

        public virtual void UpdateRowPaintAppearance(RowInfo ri)
        {
            ri.SetAppearance(TreeList.Appearance.Row);
        }

        /// <summary>The appearance the row of the node is painted with.</summary>
        public AppearanceObject GetRowAppearance(TreeListNode node)
        {
            RowInfo row = new RowInfo(node);
            UpdateRowPaintAppearance(row);
            return row.Appearance;
        }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo.Internal
{
    public enum RowPaintKind { Normal, Selected, Focused }
}
