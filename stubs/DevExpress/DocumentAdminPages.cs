// Stand-in for the DevExpress settings, events and helpers that the document features'
// administration pages (033's Admin folder) use: grid, tab, bar, editor and tree options kept as
// plain values, and the grid and tab events forwarded from the Windows Forms controls the
// stand-ins are built on. Plain stand-ins, no DevExpress code.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    /// <summary> The looks of a tab page: its header and its client area. </summary>
    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    public partial class XtraTabPage
    {
        public PageAppearance Appearance { get; } = new PageAppearance();

        /// <summary> Whether the page is shown; a tab control leaves hidden pages out of its tabs. </summary>
        public bool PageVisible { get; set; } = true;
    }

    public partial class XtraTabControl
    {
        private XtraTabPage m_lastPage;

        public XtraTabControl()
        {
            SelectedIndexChanged += (s, e) =>
            {
                XtraTabPage previous = m_lastPage;
                m_lastPage = SelectedTabPage;
                SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, m_lastPage));
            };
        }

        public event TabPageChangedEventHandler SelectedPageChanged;

        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        public partial class RepositoryItemTextEdit
        {
            public int MaxLength
            {
                get { return m_owner.MaxLength; }
                set { m_owner.MaxLength = value > 0 ? value : 32767; }
            }

            public bool ReadOnly
            {
                get { return m_owner.ReadOnly; }
                set { m_owner.ReadOnly = value; }
            }

            public ScrollBars ScrollBars
            {
                get { return m_owner.ScrollBars; }
                set { m_owner.ScrollBars = value; }
            }
        }
    }

    public partial class GroupControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public partial class ListBoxControl : System.ComponentModel.ISupportInitialize
    {
        void System.ComponentModel.ISupportInitialize.BeginInit()
        {
        }

        void System.ComponentModel.ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemTextEdit
    {
        /// <summary> The longest text the editor takes; 0 for no limit. </summary>
        public int MaxLength { get; set; }
    }

    public partial class RepositoryItemButtonEdit
    {
        public bool ShowPopupCloseButton { get; set; } = true;
    }

    public partial class RepositoryItemComboBox
    {
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
        public bool HotTrackItems { get; set; } = true;
        public bool Sorted { get; set; }
    }

    public partial class RepositoryItemImageComboBox
    {
        public bool AllowFocused { get; set; } = true;
    }

    /// <summary> The colour dialog settings of a colour editor. </summary>
    public class ColorDialogOptions
    {
        public bool AllowTransparency { get; set; } = true;
    }

    public partial class RepositoryItemColorEdit
    {
        public Color AutomaticColor { get; set; } = Color.Black;
        public HorzAlignment ColorAlignment { get; set; }
        public ColorDialogOptions ColorDialogOptions { get; } = new ColorDialogOptions();
    }

    public partial class RepositoryItemPictureEdit
    {
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public bool ShowMenu { get; set; } = true;
        public DevExpress.XtraEditors.Controls.PictureSizeMode SizeMode { get; set; }
        public double ZoomAccelerationFactor { get; set; } = 1;
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary> How a picture fills its editor. </summary>
    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze, StretchHorizontal, StretchVertical }

    /// <summary> How a check editor shows a null value. </summary>
    public enum StyleIndeterminate { Inactive, Grayed, Unchecked }

    /// <summary> An entry of a combo box: its value, shown as text. </summary>
    public class ComboBoxItem
    {
        public ComboBoxItem()
        {
        }

        public ComboBoxItem(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        public override string ToString()
        {
            return Convert.ToString(Value);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary> The filter settings of a column. </summary>
    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
    }

    public partial class OptionsColumn
    {
        public bool AllowFocus { get; set; } = true;
        public bool TabStop { get; set; } = true;
    }

    public partial class GridColumn
    {
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public int ImageIndex { get; set; } = -1;
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary> When a view shows its filter panel. </summary>
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary> The master-detail settings of a view. </summary>
    public class GridOptionsDetail
    {
        public bool AllowZoomDetail { get; set; } = true;
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
        public bool SmartDetailExpand { get; set; } = true;
    }

    /// <summary> The hint settings of a view. </summary>
    public class GridOptionsHint
    {
        public bool ShowCellHints { get; set; } = true;
        public bool ShowColumnHeaderHints { get; set; } = true;
    }

    /// <summary> The keyboard navigation settings of a view. </summary>
    public class GridOptionsNavigation
    {
        public bool AutoFocusNewRow { get; set; }
        public bool UseTabKey { get; set; } = true;
    }

    /// <summary> The kind of element a grid's context menu is opened on. </summary>
    public enum GridMenuType { User, Summary, Column, Group, Row }

    public partial class GridOptionsBehavior
    {
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool KeepGroupExpandedOnSorting { get; set; } = true;
    }

    public partial class GridOptionsCustomization
    {
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
    }

    public partial class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
    }

    public partial class GridOptionsView
    {
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public DefaultBoolean ShowVerticalLines { get; set; } = DefaultBoolean.Default;
    }

    public partial class GridViewAppearances
    {
        public AppearanceObject Empty { get; } = new AppearanceObject();

        /// <summary> Puts every look of the view back to its default colours. </summary>
        public void Reset()
        {
            foreach (AppearanceObject appearance in this)
            {
                appearance.ForeColor = Color.Empty;
                appearance.BackColor = Color.Empty;
            }
        }
    }

    public partial class GridView
    {
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsHint OptionsHint { get; } = new GridOptionsHint();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public int ColumnPanelRowHeight { get; set; } = -1;
        public int RowHeight { get; set; } = -1;
        public string PaintStyleName { get; set; }
        public object Images { get; set; }

        /// <summary> The view this one is a detail of; views here are never details. </summary>
        public DevExpress.XtraGrid.Views.Base.BaseView ParentView
        {
            get { return null; }
        }

        /// <summary> The data row behind a row of a table-bound view; null otherwise. </summary>
        public DataRow GetDataRow(int rowHandle)
        {
            object row = GetRow(rowHandle);
            DataRowView rowView = row as DataRowView;
            return rowView != null ? rowView.Row : row as DataRow;
        }

        /// <summary> The row showing a data-source entry (rows follow the data source's order). </summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            return dataSourceIndex >= 0 && dataSourceIndex < RowCount ? dataSourceIndex : InvalidRowHandle;
        }

        /// <summary> Takes the row out of the selection (here the selection is the focused row). </summary>
        public void UnselectRow(int rowHandle)
        {
            if (rowHandle != InvalidRowHandle && rowHandle == FocusedRowHandle)
                ClearSelection();
        }

        public void MoveNext()
        {
            if (FocusedRowHandle + 1 < RowCount)
                FocusedRowHandle = FocusedRowHandle == InvalidRowHandle ? 0 : FocusedRowHandle + 1;
        }

        public void MovePrev()
        {
            if (FocusedRowHandle > 0)
                FocusedRowHandle = FocusedRowHandle - 1;
        }

        /// <summary> Whether a cell editor is open. </summary>
        public bool IsEditing
        {
            get { return GridControl != null && GridControl.Grid.IsCurrentCellInEditMode; }
        }

        /// <summary> Commits and closes the open cell editor. </summary>
        public void CloseEditor()
        {
            if (GridControl != null && GridControl.Grid.IsCurrentCellInEditMode)
                GridControl.Grid.EndEdit();
        }

        /// <summary> Opens the editor of the focused cell. </summary>
        public void ShowEditor()
        {
            if (GridControl != null && GridControl.Grid.CurrentCell != null)
                GridControl.Grid.BeginEdit(true);
        }

        public event MouseEventHandler MouseUp
        {
            add { if (GridControl != null) GridControl.Grid.MouseUp += value; }
            remove { if (GridControl != null) GridControl.Grid.MouseUp -= value; }
        }
    }
}

namespace DevExpress.XtraBars
{
    public partial class OptionsBar
    {
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
    }

    public partial class Bar
    {
        public int BarItemHorzIndent { get; set; }
    }

    public partial class BarManager
    {
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public BarAndDockingController Controller { get; set; }
    }

    public partial class BarDockControl
    {
        public BarManager Manager { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        public DevExpress.XtraEditors.Controls.StyleIndeterminate NullStyle { get; set; }

        /// <summary> Raised when a check editor of this item changes its check (the stand-in grid edits check cells natively and does not raise it). </summary>
        public event EventHandler CheckedChanged;
    }

    public partial class RepositoryItemComboBox
    {
        /// <summary> Raised to draw an item of the drop-down list (the stand-in's list draws its items as text and does not raise it). </summary>
        public event DevExpress.XtraEditors.ListBoxDrawItemEventHandler DrawItem;

        /// <summary> Raised before the edit value changes; setting Cancel keeps the old value (the stand-in's bar editors set their value directly and do not raise it). </summary>
        public event DevExpress.XtraEditors.Controls.ChangingEventHandler EditValueChanging;
    }
}

namespace DevExpress.XtraEditors
{
    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);
}

namespace DevExpress.XtraEditors.Controls
{
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    /// <summary> How a drop-down was closed. </summary>
    public enum PopupCloseMode { Normal, Immediate, Cancel, ButtonClick, CloseUpKey }

    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode closeMode)
        {
            CloseMode = closeMode;
        }

        public PopupCloseMode CloseMode { get; private set; }
    }

    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);
}

namespace DevExpress.Utils
{
    public partial class ToolTipController
    {
        /// <summary> Shows the text as the control's tool tip. </summary>
        public void SetToolTip(Control control, string toolTip)
        {
            m_toolTip.SetToolTip(control, toolTip);
        }
    }
}

namespace DevExpress.Utils.Menu
{
    public partial class DXMenuItem
    {
        public object Tag { get; set; }
        public bool BeginGroup { get; set; }
    }
}

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        public const int InvalidRowHandle = DevExpress.XtraGrid.Views.Grid.GridView.InvalidRowHandle;

        /// <summary> The bar manager whose look the grid's menus take. </summary>
        public object MenuManager { get; set; }

        public bool ShowOnlyPredefinedDetails { get; set; }

        /// <summary> The view that has the focus: the main view (the stand-in grid has no detail views). </summary>
        public DevExpress.XtraGrid.Views.Base.BaseView FocusedView
        {
            get { return MainView; }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary> What part of a grid a point is on. </summary>
    public enum GridHitTest { None, Row, RowCell, Column, ColumnButton, EmptyRow, GroupPanel }

    public partial class GridHitInfo
    {
        /// <summary> The column at the point; null off the cells and headers. </summary>
        public DevExpress.XtraGrid.Columns.GridColumn Column { get; set; }

        public bool InRowCell
        {
            get { return InRow && Column != null; }
        }

        public GridHitTest HitTest
        {
            get { return InRowCell ? GridHitTest.RowCell : InRow ? GridHitTest.Row : Column != null ? GridHitTest.Column : GridHitTest.None; }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class PopupMenuShowingEventArgs
    {
        public GridMenuType MenuType { get; set; } = GridMenuType.Row;
        public Point Point { get; set; }
    }

    public partial class GridView
    {
        /// <summary> The column of the focused cell; setting it moves the focus to that column in the focused row. </summary>
        public DevExpress.XtraGrid.Columns.GridColumn FocusedColumn
        {
            get
            {
                if (GridControl == null || GridControl.Grid.CurrentCell == null)
                    return null;
                string fieldName = GridControl.Grid.Columns[GridControl.Grid.CurrentCell.ColumnIndex].Name;
                foreach (DevExpress.XtraGrid.Columns.GridColumn column in Columns)
                {
                    if (column.FieldName == fieldName)
                        return column;
                }
                return null;
            }
            set
            {
                if (GridControl == null || value == null || GridControl.Grid.CurrentRow == null)
                    return;
                DataGridViewColumn gridColumn = GridControl.Grid.Columns[value.FieldName];
                if (gridColumn != null)
                    GridControl.Grid.CurrentCell = GridControl.Grid.CurrentRow.Cells[gridColumn.Index];
            }
        }
    }
}

namespace DevExpress.XtraBars
{
    public partial class PopupMenu
    {
        public PopupMenu(BarManager manager) : this()
        {
            Manager = manager;
        }

        /// <summary> Whether the menu is open. </summary>
        public bool Visible { get; private set; }

        /// <summary> Raised when the menu closes. </summary>
        public event EventHandler CloseUp;

        public LinkPersistInfo AddItem(BarItem item)
        {
            LinkPersistInfo link = new LinkPersistInfo(item);
            LinksPersistInfo.Add(link);
            return link;
        }

        public void AddItems(BarItem[] items)
        {
            foreach (BarItem item in items)
                AddItem(item);
        }

        public void HidePopup()
        {
            if (!Visible)
                return;
            Visible = false;
            m_shown.Close();
            CloseUp?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraTreeList
{
    /// <summary> What a tree list is doing. </summary>
    public enum TreeListState { Regular, Editing, ColumnDragging, ColumnSizing, NodePressed }

    public delegate void CompareNodeValuesEventHandler(object sender, CompareNodeValuesEventArgs e);

    public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);

    public partial class TreeList
    {
        /// <summary> Raised to compare two nodes' values when sorting by a column (the stand-in tree keeps its nodes in insertion order and does not raise it). </summary>
        public event CompareNodeValuesEventHandler CompareNodeValues;

        /// <summary> Raised to draw a column header (the stand-in tree shows no column headers, so it is not raised). </summary>
        public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;

        public int RowHeight { get; set; } = -1;

        /// <summary> The stand-in tree is idle between user actions. </summary>
        public TreeListState State
        {
            get { return TreeListState.Regular; }
        }

        /// <summary> Repaints the node. </summary>
        public void InvalidateNode(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            Invalidate(true);
        }
    }
}

namespace DevExpress.XtraTreeList.Localization
{
    /// <summary> The texts of the tree list's menus: each id's name. </summary>
    public class TreeListLocalizer
    {
        private static readonly TreeListLocalizer s_active = new TreeListLocalizer();

        public static TreeListLocalizer Active
        {
            get { return s_active; }
        }

        public string GetLocalizedString(TreeListStringId id)
        {
            return id.ToString();
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary> The image a column header shows. </summary>
    public class GridColumnImageOptions
    {
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
    }

    public partial class GridColumn
    {
        public GridColumnImageOptions ImageOptions { get; } = new GridColumnImageOptions();
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);

    /// <summary> The object a grid tool tip belongs to: a cell, by row and column. </summary>
    public class CellToolTipInfo
    {
        public CellToolTipInfo(int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column, object cellObject)
        {
            RowHandle = rowHandle;
            Column = column;
            CellObject = cellObject;
        }

        public int RowHandle { get; private set; }
        public DevExpress.XtraGrid.Columns.GridColumn Column { get; private set; }
        public object CellObject { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public partial class GridView
    {
        /// <summary> Raised to draw the empty area of the view (the stand-in grid paints it natively and does not raise it). </summary>
        public event DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler CustomDrawEmptyForeground;

        /// <summary> Raised to draw a column header (the stand-in grid paints headers natively and does not raise it). </summary>
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;

        /// <summary> Raised to choose a cell's editor (the stand-in grid edits cells with their column's editor and does not raise it). </summary>
        public event CustomRowCellEditEventHandler CustomRowCellEdit;

        /// <summary> Raised when the rows are sorted anew (by a click on a column header). </summary>
        public event EventHandler Layout
        {
            add { if (GridControl != null) GridControl.Grid.Sorted += value; }
            remove { if (GridControl != null) GridControl.Grid.Sorted -= value; }
        }

        /// <summary> The columns the rows are sorted by: those of the sort info, and the column the user sorted by. </summary>
        public System.Collections.Generic.List<DevExpress.XtraGrid.Columns.GridColumn> SortedColumns
        {
            get
            {
                System.Collections.Generic.List<DevExpress.XtraGrid.Columns.GridColumn> sorted = new System.Collections.Generic.List<DevExpress.XtraGrid.Columns.GridColumn>();
                foreach (DevExpress.XtraGrid.Columns.GridColumnSortInfo info in SortInfo)
                    sorted.Add(info.Column);
                if (GridControl != null && GridControl.Grid.SortedColumn != null)
                {
                    foreach (DevExpress.XtraGrid.Columns.GridColumn column in Columns)
                    {
                        if (column.FieldName == GridControl.Grid.SortedColumn.Name && !sorted.Contains(column))
                            sorted.Add(column);
                    }
                }
                return sorted;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridHitInfo
    {
        /// <summary> Whether the point is on a column header. </summary>
        public bool InColumn
        {
            get { return Column != null && !InRow; }
        }
    }
}

namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        /// <summary> Fills the bounds with the back colour. </summary>
        public void FillRectangle(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds)
        {
            using (SolidBrush brush = new SolidBrush(BackColor.IsEmpty ? SystemColors.Window : BackColor))
                cache.Graphics.FillRectangle(brush, bounds);
        }

        /// <summary> Draws the text in the bounds with the font and fore colour. </summary>
        public void DrawString(DevExpress.Utils.Drawing.GraphicsCache cache, string text, Rectangle bounds)
        {
            TextRenderer.DrawText(cache.Graphics, text, Font ?? Control.DefaultFont, bounds,
                ForeColor.IsEmpty ? SystemColors.WindowText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary> The drawing calls of a graphics cache. </summary>
    public static class GraphicsCacheDrawing
    {
        public static void DrawImage(this GraphicsCache cache, Image image, Rectangle bounds)
        {
            cache.Graphics.DrawImage(image, bounds);
        }

        public static void DrawString(this GraphicsCache cache, string text, Font font, Brush brush, Rectangle bounds)
        {
            cache.Graphics.DrawString(text, font, brush, bounds);
        }

        public static void FillRectangle(this GraphicsCache cache, Color color, Rectangle bounds)
        {
            using (SolidBrush brush = new SolidBrush(color))
                cache.Graphics.FillRectangle(brush, bounds);
        }

        /// <summary> A brush of the colour (the caller does not dispose it). </summary>
        public static Brush GetSolidBrush(this GraphicsCache cache, Color color)
        {
            return new SolidBrush(color);
        }
    }

    /// <summary> Draws an object with its painter. </summary>
    public static class ObjectPainter
    {
        public static void DrawObject(GraphicsCache cache, DevExpress.Skins.SkinElementPainter painter, DevExpress.Skins.SkinElementInfo info)
        {
            painter.Draw(cache, info);
        }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class ImageComboBoxEdit
    {
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();

        /// <summary> Raised to draw an item of the drop-down list (the stand-in has no drop-down list and does not raise it). </summary>
        public event ListBoxDrawItemEventHandler DrawItem;

        /// <summary> Raised when the drop-down list opens (the stand-in has no drop-down list and does not raise it). </summary>
        public event EventHandler Popup;

        /// <summary> Raised when the drop-down list closes (the stand-in has no drop-down list and does not raise it). </summary>
        public event DevExpress.XtraEditors.Controls.ClosedEventHandler Closed;

        /// <summary> The text an item is shown with: an image item's description, else the item as text. </summary>
        public string GetItemDescription(object item)
        {
            DevExpress.XtraEditors.Controls.ImageComboBoxItem imageItem = item as DevExpress.XtraEditors.Controls.ImageComboBoxItem;
            return imageItem != null ? imageItem.Description : Convert.ToString(item);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public partial class ImageComboBoxItem : ComboBoxItem
    {
        public ImageComboBoxItem(object value, int imageIndex) : this(Convert.ToString(value), value, imageIndex)
        {
        }
    }

    public partial class ImageComboBoxItemCollection
    {
        /// <summary> Adds the item and returns its index. </summary>
        public new int Add(ImageComboBoxItem item)
        {
            base.Add(item);
            return Count - 1;
        }
    }
}
