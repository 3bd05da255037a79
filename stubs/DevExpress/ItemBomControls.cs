// Stand-in for the DevExpress members the item BOM view uses: a look-up editor whose list is a
// grid (GridLookUpEdit), a date editor, image collections, and the tree list's selection, editor,
// filter, navigation and layout members and the grid's row filter and hit areas.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemGridLookUpEdit : RepositoryItemButtonEdit
    {
        private GridView m_view = new GridView();

        public string NullText { get; set; }

        /// <summary> The grid the drop-down list shows. </summary>
        public GridView View
        {
            get { return m_view; }
            set { m_view = value ?? new GridView(); }
        }

        public GridView PopupView
        {
            get { return m_view; }
            set { m_view = value ?? new GridView(); }
        }

        public Size PopupFormMinSize { get; set; }

        /// <summary> The rows the list offers. </summary>
        public object DataSource { get; set; }
    }

    public partial class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;

        public RepositoryItemButtonEdit CalendarTimeProperties { get; } = new RepositoryItemButtonEdit();

        public DateTime MinValue { get; set; } = DateTime.MinValue;
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary> A text box whose value is a row picked from a grid list; the text shows the row. </summary>
    public partial class GridLookUpEdit : ButtonEdit
    {
        private object m_editValue;

        protected override RepositoryItemButtonEdit CreateProperties()
        {
            return new RepositoryItemGridLookUpEdit();
        }

        public new RepositoryItemGridLookUpEdit Properties
        {
            get { return (RepositoryItemGridLookUpEdit)base.Properties; }
        }

        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }

        /// <summary> The row picked; setting it shows the row's text. </summary>
        public new object EditValue
        {
            get { return m_editValue; }
            set
            {
                if (Equals(m_editValue, value))
                    return;
                m_editValue = value;
                Text = value == null ? (Properties.NullText ?? string.Empty) : value.ToString();
                OnEditValueChanged();
            }
        }

        protected virtual void OnEditValueChanged()
        {
        }

        public object GetSelectedDataRow()
        {
            return m_editValue;
        }

        /// <summary> The drop-down form while it is shown (the stand-in shows none). </summary>
        protected Form PopupForm
        {
            get { return null; }
        }

        protected virtual Size CalcPopupFormSize()
        {
            return Properties.PopupFormMinSize;
        }

        public event CancelEventHandler QueryPopUp;

        /// <summary> Opens the list: asks QueryPopUp, then lays the list out. </summary>
        public void ShowPopup()
        {
            CancelEventArgs args = new CancelEventArgs();
            if (QueryPopUp != null)
                QueryPopUp(this, args);
            if (args.Cancel)
                return;
            CalcPopupFormSize();
            OnPopupShown();
        }

        protected virtual void OnPopupShown()
        {
        }
    }

    /// <summary> A date box: DateTime is its value, the text its short date. </summary>
    public partial class DateEdit : ButtonEdit
    {
        private DateTime m_dateTime = DateTime.Today;

        protected override RepositoryItemButtonEdit CreateProperties()
        {
            return new RepositoryItemDateEdit();
        }

        public new RepositoryItemDateEdit Properties
        {
            get { return (RepositoryItemDateEdit)base.Properties; }
        }

        public DateTime DateTime
        {
            get { return m_dateTime; }
            set
            {
                m_dateTime = value < Properties.MinValue ? Properties.MinValue : value;
                EditValue = m_dateTime;
                Text = m_dateTime.ToShortDateString();
            }
        }

        public event ConvertEditValueEventHandler ParseEditValue;

        /// <summary> Takes typed text: ParseEditValue may handle it, else a date in it becomes the value. </summary>
        public void ParseText(string text)
        {
            ConvertEditValueEventArgs args = new ConvertEditValueEventArgs(text);
            if (ParseEditValue != null)
                ParseEditValue(this, args);
            DateTime date;
            if (!args.Handled && DateTime.TryParse(text, out date))
                DateTime = date;
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary> The serialized images of an image collection (the stand-in keeps none). </summary>
    [Serializable]
    public partial class ImageCollectionStreamer
    {
    }

    public partial class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection()
        {
        }

        public ImageCollection(IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        public List<Image> Images { get; } = new List<Image>();

        public ImageCollectionStreamer ImageStream { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        private EventHandler m_selectionChanged;
        private bool m_selectionHooked;
        private int m_moveIndex = -1;

        /// <summary> Raised when the selected nodes change (the stand-in selects the focused node). </summary>
        public event EventHandler SelectionChanged
        {
            add
            {
                if (!m_selectionHooked)
                {
                    m_selectionHooked = true;
                    FocusedNodeChanged += (s, e) =>
                    {
                        if (e.Node != null && !Selection.Contains(e.Node))
                        {
                            Selection.Clear();
                            Selection.Add(e.Node);
                        }
                        if (m_selectionChanged != null)
                            m_selectionChanged(this, EventArgs.Empty);
                    };
                }
                m_selectionChanged += value;
            }
            remove { m_selectionChanged -= value; }
        }

        public event CancelEventHandler ShowingEditor;

        public event BaseContainerValidateEditorEventHandler ValidatingEditor;

        public event EventHandler HiddenEditor;

        public event CellValueChangedEventHandler CellValueChanging;

        public int TopVisibleNodeIndex { get; set; }

        public TreeListColumn FocusedColumn { get; set; }

        public bool UseDisabledStatePainter { get; set; } = true;

        public bool IsFindPanelVisible
        {
            get { return false; }
        }

        public TreeListNodesIterator NodesIterator
        {
            get { return new TreeListNodesIterator(this); }
        }

        /// <summary> The node's position among its siblings. </summary>
        public int GetNodeIndex(TreeListNode node)
        {
            TreeListNodes siblings = node.ParentNode != null ? node.ParentNode.Nodes : Nodes;
            return siblings.IndexOf(node);
        }

        public TreeListNode GetNodeByVisibleIndex(int index)
        {
            List<TreeListNode> nodes = AllNodes().FindAll(n => n.Visible);
            return index >= 0 && index < nodes.Count ? nodes[index] : null;
        }

        /// <summary> The column sorted by at the position given; null when the tree is not sorted. </summary>
        public TreeListColumn GetSortColumn(int index)
        {
            List<TreeListColumn> sorted = new List<TreeListColumn>();
            foreach (TreeListColumn column in Columns)
            {
                if (column.SortOrder != SortOrder.None)
                    sorted.Add(column);
            }
            return index >= 0 && index < sorted.Count ? sorted[index] : null;
        }

        public TreeListNode MoveFirst()
        {
            m_moveIndex = 0;
            List<TreeListNode> nodes = AllNodes();
            return nodes.Count > 0 ? nodes[0] : null;
        }

        public TreeListNode MoveNext()
        {
            List<TreeListNode> nodes = AllNodes();
            m_moveIndex++;
            return m_moveIndex < nodes.Count ? nodes[m_moveIndex] : null;
        }

        public void ClearSelection()
        {
            Selection.Clear();
        }

        /// <summary> Commits the value of the open editor (the stand-in edits cells directly). </summary>
        public void PostEditor()
        {
        }

        /// <summary> Asks FilterNode for every node whether it is shown. </summary>
        public void FilterNodes()
        {
            foreach (TreeListNode node in AllNodes())
            {
                FilterNodeEventArgs args = new FilterNodeEventArgs(node);
                if (FilterNode != null)
                    FilterNode(this, args);
            }
        }

        /// <summary> Opens the editor of the focused cell unless a ShowingEditor handler cancels; then validates and closes it with the value. </summary>
        public bool EditFocusedCell(object value)
        {
            CancelEventArgs showing = new CancelEventArgs();
            if (ShowingEditor != null)
                ShowingEditor(this, showing);
            if (showing.Cancel || FocusedNode == null || FocusedColumn == null)
                return false;
            BaseContainerValidateEditorEventArgs validating = new BaseContainerValidateEditorEventArgs(value);
            if (ValidatingEditor != null)
                ValidatingEditor(this, validating);
            if (validating.Valid)
            {
                if (CellValueChanging != null)
                    CellValueChanging(this, new CellValueChangedEventArgs(FocusedNode, FocusedColumn, validating.Value));
                FocusedNode.SetValue(FocusedColumn, validating.Value);
            }
            if (HiddenEditor != null)
                HiddenEditor(this, EventArgs.Empty);
            return validating.Valid;
        }
    }

    /// <summary> Runs an operation on every node of a tree. </summary>
    public partial class TreeListNodesIterator
    {
        private readonly TreeList m_treeList;

        public TreeListNodesIterator(TreeList treeList)
        {
            m_treeList = treeList;
        }

        public void DoOperation(Action<TreeListNode> operation)
        {
            foreach (TreeListNode node in m_treeList.AllNodes())
                operation(node);
        }
    }

    public partial class TreeListOptionsBehavior
    {
        public bool KeepSelectedOnClick { get; set; } = true;
    }

    public partial class TreeListAppearanceCollection
    {
        public AppearanceObject HorzLine { get; } = new AppearanceObject();

        public AppearanceObject VertLine { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        public void ExpandAll()
        {
            Expanded = true;
            foreach (TreeListNode child in Nodes)
                child.ExpandAll();
        }
    }

    public partial class TreeListNodes
    {
        public void RemoveAt(int index)
        {
            Remove(this[index]);
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListColumn
    {
        public DevExpress.XtraTreeList.ShowButtonModeEnum ShowButtonMode { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        public event DevExpress.XtraGrid.Views.Base.RowFilterEventHandler CustomRowFilter;
    }

    public partial class GridViewAppearances
    {
        public AppearanceObject HorzLine { get; } = new AppearanceObject();

        public AppearanceObject VertLine { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridHitInfo
    {
        public bool InGroupPanel { get; set; }

        public bool InGroupColumn { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class ListBoxControl
    {
        /// <summary> Raised to draw an item of an owner-drawn list (the stand-in's list draws its items as text and does not raise it). </summary>
        public new event ListBoxDrawItemEventHandler DrawItem;
    }
}

namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        /// <summary> Fills the bounds with the back color. </summary>
        public void DrawBackground(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds)
        {
            using (SolidBrush brush = new SolidBrush(BackColor))
                cache.Graphics.FillRectangle(brush, bounds);
        }
    }
}

namespace DevExpress.Utils.Paint
{
    /// <summary> Drawing helpers: XPaint.Graphics draws focus rectangles. </summary>
    public class XPaint
    {
        public static XPaint Graphics { get; } = new XPaint();

        public void DrawFocusRectangle(System.Drawing.Graphics graphics, Rectangle bounds, Color foreColor, Color backColor)
        {
            ControlPaint.DrawFocusRectangle(graphics, bounds, foreColor, backColor);
        }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class ComboBoxEdit
    {
        /// <summary> Raised when the drop-down list closes (the stand-in has no drop-down list and does not raise it). </summary>
        public event DevExpress.XtraEditors.Controls.ClosedEventHandler Closed;
    }
}
