// Stand-in for DevExpress's WinForms controls: the members the ERP import/export wizards (052) use —
// grid updates and hit tests, editor validation, tool-tip delays, tree-list columns and sorting.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.Utils
{
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }

    /// <summary>Mouse arguments a handler can mark handled.</summary>
    public partial class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
        }

        public bool Handled { get; set; }

        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        }
    }

    public enum ToolTipStyle { Default, WindowsXP, Windows7 }

    public partial class ToolTipController
    {
        private static readonly ToolTipController s_default = new ToolTipController();
        private readonly List<Control> m_clients = new List<Control>();

        /// <summary>The controller whose delays and style other controllers copy.</summary>
        public static ToolTipController DefaultController
        {
            get { return s_default; }
        }

        public bool Active { get; set; } = true;
        public int AutoPopDelay { get; set; } = 5000;
        public int InitialDelay { get; set; } = 500;
        public int ReshowDelay { get; set; } = 100;
        public ToolTipStyle Style { get; set; }

        /// <summary>Shows tips for the control's objects.</summary>
        public void AddClientControl(Control control)
        {
            if (!m_clients.Contains(control))
                m_clients.Add(control);
        }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class LabelControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public partial class TextEdit
    {
        public partial class RepositoryItemTextEdit
        {
            /// <summary>Grey text shown while the editor is empty.</summary>
            public string NullValuePrompt { get; set; }
        }
    }

    /// <summary>The icon settings of a form.</summary>
    public partial class FormIconOptions
    {
        private readonly Form m_form;

        public FormIconOptions(Form form)
        {
            m_form = form;
        }

        public Icon Icon
        {
            get { return m_form.Icon; }
            set { m_form.Icon = value; }
        }
    }

    public partial class XtraForm
    {
        private FormIconOptions m_iconOptions;

        public FormIconOptions IconOptions
        {
            get { return m_iconOptions ?? (m_iconOptions = new FormIconOptions(this)); }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);
}

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        private int m_updateLevel;

        /// <summary>Holds repainting until the matching EndUpdate.</summary>
        public void BeginUpdate()
        {
            if (m_updateLevel++ == 0)
                SuspendLayout();
        }

        /// <summary>Ends the update: the grid shows its data source's rows as they now are.</summary>
        public void EndUpdate()
        {
            if (m_updateLevel > 0 && --m_updateLevel == 0)
            {
                ResumeLayout();
                RefreshDataSource();
            }
        }

        /// <summary>The view shown at the point (the main view when the point is on the grid), else null.</summary>
        public BaseView GetViewAt(Point point)
        {
            return ClientRectangle.Contains(point) ? MainView : null;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumnCollection
    {
        /// <summary>The column bound to the field, or null.</summary>
        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }

        /// <summary>Adds a visible column bound to the field.</summary>
        public GridColumn AddField(string fieldName)
        {
            GridColumn column = new GridColumn { FieldName = fieldName, Caption = fieldName, Visible = true, VisibleIndex = Count };
            Add(column);
            return column;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract partial class BaseView
    {
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseMove;

        /// <summary>Passes the grid's mouse events to the view's handlers.</summary>
        protected internal void RaiseMouseDown(MouseEventArgs e)
        {
            MouseDown?.Invoke(this, e);
        }

        protected internal void RaiseMouseMove(MouseEventArgs e)
        {
            MouseMove?.Invoke(this, e);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridViewAppearances
    {
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
    }

    public partial class GridOptionsBehavior
    {
        public EditorShowMode EditorShowMode { get; set; }
    }

    public partial class GridView
    {
        /// <summary>Raised before an edited value is committed; a handler may refuse it.</summary>
        public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;

        /// <summary>Asks the handlers whether the value may be committed (the text of a refusal in errorText).</summary>
        public bool ValidateEditorValue(object value, out string errorText)
        {
            var e = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(value);
            ValidatingEditor?.Invoke(this, e);
            errorText = e.ErrorText;
            return e.Valid;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridHitInfo
    {
        public Point HitPoint { get; set; }
        public BaseView View { get; set; }
    }
}

namespace DevExpress.XtraTreeList
{
    /// <summary>The object a tool tip of a tree-list cell belongs to.</summary>
    public partial class TreeListCellToolTipInfo
    {
        public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object cellObject)
        {
            Node = node;
            Column = column;
            CellObject = cellObject;
        }

        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object CellObject { get; private set; }
    }

    public partial class TreeList
    {
        /// <summary>The visible columns, in order.</summary>
        public List<TreeListColumn> VisibleColumns
        {
            get { return Columns.Where(c => c.Visible).ToList(); }
        }

        /// <summary>Drops the sort order of every column.</summary>
        public void ClearSorting()
        {
            foreach (TreeListColumn column in Columns)
                column.SortOrder = System.Windows.Forms.SortOrder.None;
        }

        /// <summary>Sizes each visible column to its caption.</summary>
        public void BestFitColumns()
        {
            foreach (TreeListColumn column in VisibleColumns)
                column.Width = Math.Max(column.Width, TextRenderer.MeasureText(column.Caption ?? string.Empty, Font).Width + 16);
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListColumn
    {
        /// <summary>The column's position in its collection, whether visible or not.</summary>
        public int AbsoluteIndex { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        /// <summary>The top-level node this node is under (itself at the top).</summary>
        public TreeListNode RootNode
        {
            get
            {
                TreeListNode node = this;
                while (node.ParentNode != null)
                    node = node.ParentNode;
                return node;
            }
        }
    }
}
