// Stand-in for the rest of DevExpress.XtraTreeList.Nodes.TreeListNode and TreeListColumn that the
// bulk-upload wizard uses: cell values by column or field name, the node's id, level, images,
// check, selection and visibility; the column's options and editor.
using System;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        private static int s_nextId;
        private Dictionary<int, object> m_extraCells;
        private bool m_visible = true;
        private int m_id = s_nextId++;

        /// <summary> A node's id; a node bound to a list of records has its record's index there. </summary>
        public int Id
        {
            get { return m_id; }
            internal set { m_id = value; }
        }

        public int Level
        {
            get { return ParentNode == null ? 0 : ParentNode.Level + 1; }
        }

        public int StateImageIndex { get; set; } = -1;

        public int SelectImageIndex { get; set; } = -1;

        public int ImageIndex { get; set; } = -1;

        public bool Checked { get { return TreeNode.Checked; } set { TreeNode.Checked = value; } }

        public bool Selected
        {
            get { return TreeList.Selection.Contains(this); }
            set
            {
                if (value)
                    TreeList.Selection.Add(this);
                else
                    TreeList.Selection.Remove(this);
            }
        }

        /// <summary>A hidden node (filtered out) stays in the tree but is not shown.</summary>
        public bool Visible
        {
            get { return m_visible; }
            set
            {
                m_visible = value;
                // Setting Visible to false here only greys the node's text, and the node stays in
                // the view. In the tree list, a node whose Visible is false is not shown at all.
                TreeNode.ForeColor = value ? System.Drawing.SystemColors.WindowText : System.Drawing.SystemColors.GrayText;
            }
        }

        public bool Focused
        {
            get { return TreeList.FocusedNode == this; }
        }

        private int IndexOf(object column)
        {
            TreeListColumn treeListColumn = column as TreeListColumn;
            if (treeListColumn != null)
                return TreeList.Columns.IndexOf(treeListColumn);
            if (column is int)
                return (int)column;
            string name = column as string;
            if (name != null)
            {
                for (int i = 0; i < TreeList.Columns.Count; i++)
                {
                    if (TreeList.Columns[i].FieldName == name || TreeList.Columns[i].Name == name)
                        return i;
                }
            }
            return -1;
        }

        public object GetValue(object column)
        {
            int index = IndexOf(column);
            if (index < 0)
                return null;
            if (index < m_values.Length)
                return m_values[index];
            object value = null;
            if (m_extraCells != null)
                m_extraCells.TryGetValue(index, out value);
            return value;
        }

        public void SetValue(object column, object value)
        {
            int index = IndexOf(column);
            if (index < 0)
                return;
            if (index < m_values.Length)
                m_values[index] = value;
            else
                (m_extraCells ?? (m_extraCells = new Dictionary<int, object>()))[index] = value;
            if (index == TreeList.TextColumnIndex)
                TreeNode.Text = value == null ? string.Empty : value.ToString();
            else if (TreeNode.TreeView != null)
                TreeNode.TreeView.Invalidate();
        }

        public object this[object column]
        {
            get { return GetValue(column); }
            set { SetValue(column, value); }
        }

        public string GetDisplayText(object column)
        {
            object value = GetValue(column);
            // The display text here is the value's ToString, or an empty string for null. The tree
            // list instead formats the value through the column's editor and display settings.
            return value == null ? string.Empty : value.ToString();
        }

        public TreeListNode PrevNode
        {
            get
            {
                TreeListNodes owner = ParentNode == null ? TreeList.Nodes : ParentNode.Nodes;
                int index = owner.IndexOf(this);
                return index > 0 ? owner[index - 1] : null;
            }
        }

        public TreeListNode NextNode
        {
            get
            {
                TreeListNodes owner = ParentNode == null ? TreeList.Nodes : ParentNode.Nodes;
                int index = owner.IndexOf(this);
                return index >= 0 && index + 1 < owner.Count ? owner[index + 1] : null;
            }
        }

        public TreeListNode FirstNode
        {
            get { return Nodes.Count > 0 ? Nodes[0] : null; }
        }
    }

    public partial class TreeListNodes
    {
        public int IndexOf(TreeListNode node)
        {
            return m_nodes.IndexOf(node);
        }

        public void Remove(TreeListNode node)
        {
            if (m_nodes.Remove(node))
                m_treeNodes.Remove(node.TreeNode);
            TreeList.Selection.Remove(node);
        }

        public TreeListNode FirstNode
        {
            get { return m_nodes.Count > 0 ? m_nodes[0] : null; }
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public partial class TreeListColumnFilterInfo
    {
        public DevExpress.Data.Filtering.CriteriaOperator FilterCriteria { get; set; }
    }

    public partial class TreeListColumn
    {
        public string Name { get; set; }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public int VisibleIndex { get; set; }
        public object Tag { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public TreeListColumnFilterInfo FilterInfo { get; } = new TreeListColumnFilterInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
        public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }
        public string ToolTip { get; set; }
        public System.Windows.Forms.SortOrder SortOrder { get; set; }
        public System.Drawing.StringAlignment ImageAlignment { get; set; }
        public TreeListOptionsColumnFilter OptionsFilter { get; } = new TreeListOptionsColumnFilter();
    }

    public partial class TreeListOptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public FilterPopupMode FilterPopupMode { get; set; }
    }

    public partial class TreeListColumnCollection
    {
        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
                Add(column);
        }

        public TreeListColumn this[string fieldName]
        {
            get
            {
                foreach (TreeListColumn column in this)
                {
                    if (column.FieldName == fieldName)
                        return column;
                }
                return null;
            }
        }

        public TreeListColumn ColumnByFieldName(string fieldName)
        {
            return this[fieldName];
        }
    }
}
