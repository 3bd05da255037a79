// Stand-in for DevExpress WinForms: the grid, editor, button, bar and tab members the item screens
// (041: item master, numbering, edit dialog, file links) use. Editors shown in cells, selection
// batches and custom drawing keep plain state; nothing here is drawn by a renderer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary> How much of a row the view shows. </summary>
    public enum RowVisibleState { Hidden, Visible, Partially }

    public partial class GridView
    {
        private int m_selectionLock;

        /// <summary> The editor open in the focused cell; none opens in the stand-in. </summary>
        public Control ActiveEditor { get; private set; }

        /// <summary> The first row shown. </summary>
        public int TopRowIndex { get; set; }

        public event EventHandler ShownEditor;

        public event EventHandler HiddenEditor;

        public void HideEditor()
        {
            if (ActiveEditor == null)
                return;
            ActiveEditor = null;
            HiddenEditor?.Invoke(this, EventArgs.Empty);
        }

        public void BeginSelection()
        {
            m_selectionLock++;
        }

        public void EndSelection()
        {
            if (m_selectionLock > 0)
                m_selectionLock--;
        }

        /// <summary> Scrolls so the row shows. </summary>
        public void MakeRowVisible(int rowHandle, bool invalidate)
        {
            if (rowHandle < 0)
                return;
            if (rowHandle < TopRowIndex)
                TopRowIndex = rowHandle;
        }

        public RowVisibleState IsRowVisible(int rowHandle)
        {
            return rowHandle >= TopRowIndex && rowHandle < RowCount ? RowVisibleState.Visible : RowVisibleState.Hidden;
        }

        /// <summary> Removes the selected rows from the grid's row list. </summary>
        public void DeleteSelectedRows()
        {
            System.Collections.IList rows = GridControl == null ? null : GridControl.DataSource as System.Collections.IList;
            if (rows == null)
                return;
            List<object> selected = new List<object>();
            foreach (int rowHandle in GetSelectedRows())
                selected.Add(GetRow(rowHandle));
            foreach (object row in selected)
                rows.Remove(row);
            GridControl.RefreshDataSource();
        }

        /// <summary> A column for each public property of the rows' type, when the view has none. </summary>
        public void PopulateColumns()
        {
            if (Columns.Count > 0 || RowCount == 0)
                return;
            object row = GetRow(0);
            foreach (System.ComponentModel.PropertyDescriptor property in System.ComponentModel.TypeDescriptor.GetProperties(row))
                Columns.AddVisible(property.Name, property.DisplayName);
        }
    }

    public partial class GridViewAppearances
    {
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary> A cell being drawn: the layout of its editor. </summary>
    public partial class GridCellInfo
    {
        public object ViewInfo { get; set; }
    }

    public partial class GridHitInfo
    {
        public bool InColumnPanel { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class RowCellCustomDrawEventArgs
    {
        /// <summary> The cell being drawn (a GridCellInfo). </summary>
        public object Cell { get; set; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        /// <summary> The width the column takes on screen: its width when shown, else 0. </summary>
        public int VisibleWidth
        {
            get { return Visible ? Width : 0; }
        }

        public string ToolTip { get; set; }

        /// <summary> The width that fits the caption. </summary>
        public int GetBestWidth()
        {
            return Math.Max(Width, TextRenderer.MeasureText(Caption ?? FieldName ?? string.Empty, Control.DefaultFont).Width + 8);
        }
    }

    public partial class OptionsColumn
    {
        public bool AllowShowHide { get; set; } = true;

        public bool AllowIncrementalSearch { get; set; } = true;
    }
}

namespace DevExpress.XtraEditors
{
    public partial class SimpleButton
    {
        private AppearanceObject m_appearance;

        public AppearanceObject Appearance
        {
            get { return m_appearance ?? (m_appearance = new AppearanceObject()); }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemComboBox
    {
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();

        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();

        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();

        public ContextMenu ContextMenu { get; set; }

        public bool Enabled { get; set; } = true;

        /// <summary> Batches changes to the items; the stand-in applies each change at once. </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public event DevExpress.XtraEditors.Controls.CloseUpEventHandler CloseUp;

        public event EventHandler Enter;

        public event EventHandler Leave;

        public event KeyEventHandler KeyDown;

        public event DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler ParseEditValue;
    }

    public partial class RepositoryItemTextEdit
    {
        public ContextMenu ContextMenu { get; set; }

        public event EventHandler Leave;

        public event MouseEventHandler MouseUp;

        public event KeyPressEventHandler KeyPress;

        public event KeyEventHandler KeyDown;
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public partial class EditorButton
    {
        public string ToolTip { get; set; }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary> How one editor button is drawn: the button and its state. </summary>
    public class EditorButtonObjectInfoArgs
    {
        public EditorButtonObjectInfoArgs(DevExpress.XtraEditors.Controls.EditorButton button)
        {
            Button = button;
        }

        public DevExpress.XtraEditors.Controls.EditorButton Button { get; private set; }

        public ObjectState State { get; set; }
    }
}

namespace DevExpress.XtraBars
{
    public partial class BarItem
    {
        public string Description { get; set; }
    }
}
