// Stand-in for the DevExpress members that the document features' change-state, change-revision
// and add-property dialogs (033) use: tool tip hints and their size and drawing events, drawing on
// a graphics cache, string formats, the combo box's pop-up query, the grid's display-text event,
// row lookup by value and level tree; a click in a grid cell edited by a combo box opens its editor
// and drops down the editor's items. Built on Windows Forms, no DevExpress code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public delegate void ToolTipControllerCalcSizeEventHandler(object sender, ToolTipControllerCalcSizeEventArgs e);

    public delegate void ToolTipControllerCustomDrawEventHandler(object sender, ToolTipControllerCustomDrawEventArgs e);

    public partial class ToolTipController
    {
        private Control m_hintControl;

        /// <summary> Raised to size a tip before it shows. </summary>
        public event ToolTipControllerCalcSizeEventHandler CalcSize;

        /// <summary> Raised to draw a tip; a handler that draws it sets Handled. </summary>
        public event ToolTipControllerCustomDrawEventHandler CustomDraw;

        /// <summary> Shows the text as a hint at the mouse, over the active form's control under it. </summary>
        public void ShowHint(string text)
        {
            Form form = Form.ActiveForm;
            if (form == null)
                return;
            Point point = form.PointToClient(Control.MousePosition);
            m_hintControl = form.GetChildAtPoint(point) ?? form;
            ToolTipControllerCalcSizeEventArgs args = new ToolTipControllerCalcSizeEventArgs { SelectedControl = m_hintControl };
            CalcSize?.Invoke(this, args);
            m_toolTip.Show(text, m_hintControl, m_hintControl.PointToClient(Control.MousePosition));
        }

        /// <summary> Hides the hint ShowHint showed. </summary>
        public void HideHint()
        {
            if (m_hintControl != null)
                m_toolTip.Hide(m_hintControl);
            m_hintControl = null;
        }
    }

    public partial class AppearanceObject
    {
        /// <summary> The string format the appearance draws text with. </summary>
        public StringFormat GetStringFormat()
        {
            return new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary> The drawing calls of a graphics cache with a brush. </summary>
    public static class GraphicsCacheBrushDrawing
    {
        public static void FillRectangle(this DevExpress.Utils.Drawing.GraphicsCache cache, Brush brush, Rectangle bounds)
        {
            cache.Graphics.FillRectangle(brush, bounds);
        }

        public static void DrawString(this DevExpress.Utils.Drawing.GraphicsCache cache, string text, Font font, Brush brush, Rectangle bounds, StringFormat format)
        {
            cache.Graphics.DrawString(text, font, brush, bounds, format);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemComboBox
    {
        /// <summary> Raised before the item list of an editor of this item drops down; a handler may cancel it. </summary>
        public event CancelEventHandler QueryPopUp;
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary> Raised for the text a cell shows; a handler may replace it. </summary>
        public event DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

        /// <summary> The handle of the first row whose cell in the field holds the value, else InvalidRowHandle. </summary>
        public int LocateByValue(string fieldName, object value)
        {
            for (int row = 0; row < RowCount; row++)
            {
                if (Equals(GetRowCellValue(row, fieldName), value))
                    return row;
            }
            return InvalidRowHandle;
        }

        internal bool RaiseShowingEditor()
        {
            CancelEventArgs args = new CancelEventArgs();
            ShowingEditor?.Invoke(this, args);
            return !args.Cancel;
        }

        /// <summary> The editor opens in the focused cell: it is the ActiveEditor, and ShownEditor is raised. </summary>
        internal void RaiseShownEditor(Control editor)
        {
            ActiveEditor = editor;
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary> A level of a grid's detail views. </summary>
    public class GridLevelNode
    {
        public GridLevelNode()
        {
            Nodes = new GridLevelNodeCollection();
        }

        public string RelationName { get; set; }
        public DevExpress.XtraGrid.Views.Base.BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; private set; }
    }

    public class GridLevelNodeCollection : List<GridLevelNode>
    {
    }

    public partial class GridControl
    {
        private GridLevelNode m_levelTree;

        /// <summary>
        /// A click in an editable cell of a column edited with a (text) combo box focuses the cell and,
        /// unless ShowingEditor cancels, opens its editor (ShownEditor) and drops down the editor's list; a pick raises the item's
        /// SelectedIndexChanged (the sender is an editor holding the pick) and is posted to the row.
        /// </summary>
        private void OnComboCellClick(Views.Grid.GridView view, Columns.GridColumn column, int rowIndex, int columnIndex)
        {
            var item = column.ColumnEdit as DevExpress.XtraEditors.Repository.RepositoryItemComboBox;
            if (item == null || item is DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox || !view.OptionsBehavior.Editable || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly)
                return;
            view.FocusedRowHandle = rowIndex;
            Grid.CurrentCell = Grid.Rows[rowIndex].Cells[columnIndex];
            if (!view.RaiseShowingEditor())
                return;
            // The cell's editor holds the item's list, which ShownEditor handlers may fill; the list drops down its items.
            var shown = new DevExpress.XtraEditors.ComboBoxEdit();
            shown.Properties.Items.AddRange(item.Items);
            view.RaiseShownEditor(shown);
            ContextMenuStrip list = new ContextMenuStrip();
            list.Closed += (s, e) => view.HideEditor();
            foreach (object value in shown.Properties.Items)
            {
                object pick = value;
                list.Items.Add(Convert.ToString(value), null, (s, e) =>
                {
                    var editor = new DevExpress.XtraEditors.ComboBoxEdit();
                    editor.Properties.Items.AddRange(new[] { pick });
                    editor.SelectedItem = pick;
                    item.RaiseSelected(editor);
                    view.SetRowCellValue(rowIndex, column, pick);
                });
            }
            Rectangle cell = Grid.GetCellDisplayRectangle(columnIndex, rowIndex, false);
            list.Show(Grid, new Point(cell.Left, cell.Bottom));
        }

        /// <summary> The root of the grid's detail levels. </summary>
        public GridLevelNode LevelTree
        {
            get { return m_levelTree ?? (m_levelTree = new GridLevelNode()); }
        }
    }
}
