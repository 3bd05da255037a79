// Stand-in for the rest of DevExpress.XtraGrid that the batch-plot lists use: view, column and
// grid options (held), the selection (the focused row, as the rest of this stand-in has it),
// cell edits with their events, custom-draw and sort events (raised by nobody: the Windows Forms
// grid draws and sorts itself), copying and exporting the visible cells, and hit testing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.Data
{
    /// <summary>
    /// Imitates the grid view's option, column, sort and export types for the batch-plot lists.
    /// Most option properties only hold their values. Selection maps onto the Windows Forms grid:
    /// without multi-select it is the focused row alone, and with it the grid's selected rows.
    /// SetRowCellValue writes the row object's property through TypeDescriptor and then rebuilds
    /// the grid. The text, HTML and XML exports all build their cells from HeaderTexts and
    /// RowTexts, which walk the same visible columns in the same order, so each row's cells line up
    /// with the headers.
    /// </summary>
    public enum ColumnSortOrder { None, Ascending, Descending }

    public partial class SelectionChangedEventArgs : EventArgs
    {
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    public partial class GridControl
    {
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();

        public ToolTipController ToolTipController { get; set; }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public Control EmbeddedNavigator { get; } = new Control();
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, DevExpress.Data.ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; private set; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; private set; }
    }

    public partial class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
    }

    public partial class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public partial class GridColumn
    {
        public string Name { get; set; }
        public object Tag { get; set; }
        public int MinWidth { get; set; }
        public int Width { get; set; }
        public int GroupIndex { get; set; } = -1;
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public ColumnSortMode SortMode { get; set; }
    }

    public partial class GridColumnCollection
    {
        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns)
                Add(column);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem
    {
        /// <summary> The number of columns and editors that use this item (one here: whoever holds it). </summary>
        public int LinkCount { get { return 1; } }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public partial class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public partial class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool FocusLeaveOnTab { get; set; }
        public bool AutoExpandAllGroups { get; set; }
    }

    public partial class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public partial class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
    }

    public partial class GridOptionsPrint
    {
        public bool UsePrintStyles { get; set; }
    }

    public partial class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool MultiSelect { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    public partial class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; } = true;
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
    }

    public partial class GridViewAppearances : IEnumerable<AppearanceObject>
    {
        public IEnumerator<AppearanceObject> GetEnumerator()
        {
            yield return Row;
            yield return GroupRow;
            yield return FocusedRow;
            yield return SelectedRow;
            yield return HeaderPanel;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    public partial class GridView
    {
        public string Name { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        /// <summary>
        /// Entries added here are only stored and the rows are not reordered by them, unlike
        /// DevExpress, where adding sort info sorts the view.
        /// </summary>
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();

        public event CellValueChangedEventHandler CellValueChanging;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CancelEventHandler ShowingEditor;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event RowCellStyleEventHandler RowCellStyle;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event CustomColumnSortEventHandler CustomColumnGroup;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        /// <summary> Raised when the focused row changes, and with multi-select on when the rows selected beside it change. </summary>
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged
        {
            add { m_selectionChanged += value; EnsureSelectionHook(); }
            remove { m_selectionChanged -= value; }
        }

        private DevExpress.Data.SelectionChangedEventHandler m_selectionChanged;

        private void OnSelectionChanged()
        {
            m_selectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs());
        }

        private bool m_selectionHooked;

        private void EnsureSelectionHook()
        {
            if (m_selectionHooked)
                return;
            m_selectionHooked = true;
            FocusedRowChanged += (s, e) => OnSelectionChanged();
        }

        /// <summary> The number of grouping columns; this view shows its rows ungrouped. </summary>
        public int GroupCount { get; set; }

        /// <summary> The grid that shows this view; setting it makes this view the grid's view unless the grid was given another. </summary>
        public new GridControl GridControl
        {
            get { return base.GridControl; }
            set
            {
                if (value != null && value.MainView != this && value.HasDefaultView)
                    value.MainView = this;
            }
        }

        /// <summary>
        /// BeginUpdate and EndUpdate do nothing in this stub, unlike DevExpress, which holds off
        /// repainting the view between the two calls.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        /// <summary>
        /// Does nothing in this stub, unlike DevExpress, which holds off data updates until
        /// EndDataUpdate; here EndDataUpdate alone rebuilds the rows.
        /// </summary>
        public void BeginDataUpdate() { }

        /// <summary> Shows the updated data; the focused row stays focused, as in the grid. </summary>
        public void EndDataUpdate()
        {
            int focused = FocusedRowHandle;
            RefreshData();
            FocusedRowHandle = focused;
        }

        public void RefreshData()
        {
            if (GridControl != null)
                GridControl.RefreshDataSource();
        }

        public void Invalidate()
        {
            if (GridControl != null)
                GridControl.Invalidate(true);
        }

        public void InvalidateRows()
        {
            Invalidate();
        }

        /// <summary> The focused row, or with multi-select on the selected rows (a ctrl-click unfocuses the focused row it unselects). </summary>
        public int[] GetSelectedRows()
        {
            if (GridControl == null || !GridControl.Grid.MultiSelect)
                return FocusedRowHandle == InvalidRowHandle ? new int[0] : new[] { FocusedRowHandle };
            List<int> rows = new List<int>();
            foreach (DataGridViewRow row in GridControl.Grid.SelectedRows)
                rows.Add(row.Index);
            rows.Sort();
            return rows.ToArray();
        }

        public bool IsRowSelected(int rowHandle)
        {
            return rowHandle != InvalidRowHandle && Array.IndexOf(GetSelectedRows(), rowHandle) >= 0;
        }

        /// <summary> Focuses the row; with multi-select on, adds it to the selection of the focused row. </summary>
        public void SelectRow(int rowHandle)
        {
            if (FocusedRowHandle != InvalidRowHandle && GridControl != null && GridControl.Grid.MultiSelect && IsValidRowHandle(rowHandle))
                GridControl.Grid.Rows[rowHandle].Selected = true;
            else
                FocusedRowHandle = rowHandle;
        }

        public void SelectAll()
        {
            if (GridControl != null)
                GridControl.Grid.SelectAll();
        }

        public void ClearSelection()
        {
            GridControl?.Grid.ClearSelection();
            FocusedRowHandle = InvalidRowHandle;
        }

        public bool IsValidRowHandle(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < RowCount;
        }

        /// <summary> This view shows no group rows. </summary>
        public bool IsGroupRow(int rowHandle)
        {
            return false;
        }

        public bool GetRowExpanded(int rowHandle)
        {
            return true;
        }

        /// <summary>
        /// These do nothing in this stub, unlike DevExpress, which expands or collapses the view's
        /// group rows.
        /// </summary>
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void CollapseGroupRow(int rowHandle) { }

        /// <summary> Sets a cell of a row's object (by the column's field name), raising the change events. </summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            object row = GetRow(rowHandle);
            if (row == null)
                return;
            CellValueChangedEventArgs args = new CellValueChangedEventArgs(rowHandle, column, value);
            if (CellValueChanging != null)
                CellValueChanging(this, args);
            PropertyDescriptor property = TypeDescriptor.GetProperties(row)[column.FieldName];
            if (property != null && !property.IsReadOnly)
                property.SetValue(row, value);
            if (CellValueChanged != null)
                CellValueChanged(this, args);
            RefreshData();
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            GridHitInfo info = new GridHitInfo { HitPoint = point };
            if (GridControl != null)
            {
                DataGridView.HitTestInfo hit = GridControl.Grid.HitTest(point.X, point.Y);
                // Mono's hit test counts the rows from the first, whether scrolled out of view or not.
                int row = hit.RowIndex < 0 || Type.GetType("Mono.Runtime") == null ? hit.RowIndex : hit.RowIndex + Math.Max(0, GridControl.Grid.FirstDisplayedScrollingRowIndex);
                if (row >= 0 && row < GridControl.Grid.Rows.Count)
                    info.RowHandle = row;
                info.InColumnPanel = hit.Type == DataGridViewHitTestType.ColumnHeader;
                if (hit.ColumnIndex >= 0)
                {
                    foreach (GridColumn column in Columns)
                    {
                        if (column.Visible && column.FieldName == GridControl.Grid.Columns[hit.ColumnIndex].Name)
                            info.Column = column;
                    }
                }
            }
            return info;
        }

        /// <summary> Copies the selected row's visible cells, tab-separated. </summary>
        public void CopyToClipboard()
        {
            StringBuilder text = new StringBuilder();
            foreach (int row in GetSelectedRows())
                text.AppendLine(string.Join("\t", RowTexts(row).ToArray()));
            if (text.Length > 0)
                Clipboard.SetText(text.ToString());
        }

        public void ExportToText(string filePath)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Join("\t", HeaderTexts().ToArray()));
            for (int row = 0; row < RowCount; row++)
                text.AppendLine(string.Join("\t", RowTexts(row).ToArray()));
            File.WriteAllText(filePath, text.ToString());
        }

        /// <summary> Writes the visible cells as tab-separated text, which spreadsheet programs open. </summary>
        public void ExportToXls(string filePath)
        {
            // The file gets tab-separated text whatever its extension, unlike DevExpress, which
            // writes an Excel workbook.
            ExportToText(filePath);
        }

        public void ExportToHtml(string filePath)
        {
            StringBuilder html = new StringBuilder("<html><body><table>\n<tr>");
            foreach (string header in HeaderTexts())
                html.Append("<th>").Append(System.Net.WebUtility.HtmlEncode(header)).Append("</th>");
            html.Append("</tr>\n");
            for (int row = 0; row < RowCount; row++)
            {
                html.Append("<tr>");
                foreach (string cell in RowTexts(row))
                    html.Append("<td>").Append(System.Net.WebUtility.HtmlEncode(cell)).Append("</td>");
                html.Append("</tr>\n");
            }
            html.Append("</table></body></html>\n");
            File.WriteAllText(filePath, html.ToString());
        }

        public DevExpress.XtraExport.ExportLink CreateExportLink(DevExpress.XtraExport.ExportXmlProvider provider)
        {
            return new DevExpress.XtraExport.ExportLink(this, provider);
        }

        internal List<string> HeaderTexts()
        {
            List<string> texts = new List<string>();
            foreach (GridColumn column in VisibleColumns)
                texts.Add(column.Caption ?? column.FieldName);
            return texts;
        }

        internal List<string> RowTexts(int rowHandle)
        {
            List<string> texts = new List<string>();
            foreach (GridColumn column in VisibleColumns)
                texts.Add(Convert.ToString(GetRowCellValue(rowHandle, column.FieldName)));
            return texts;
        }
    }
}

namespace DevExpress.XtraExport
{
    /// <summary> Where a grid's XML export goes: a file. </summary>
    public partial class ExportXmlProvider : IDisposable
    {
        public ExportXmlProvider(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }

        public void Dispose()
        {
        }
    }

    /// <summary> Writes a grid view's visible cells as XML rows to its provider's file. </summary>
    public partial class ExportLink
    {
        private readonly GridView m_view;
        private readonly ExportXmlProvider m_provider;

        internal ExportLink(GridView view, ExportXmlProvider provider)
        {
            m_view = view;
            m_provider = provider;
        }

        public void ExportTo(bool createDefaultStyles)
        {
            List<string> headers = m_view.HeaderTexts();
            System.Xml.Linq.XElement root = new System.Xml.Linq.XElement("Rows");
            for (int row = 0; row < m_view.RowCount; row++)
            {
                List<string> cells = m_view.RowTexts(row);
                System.Xml.Linq.XElement element = new System.Xml.Linq.XElement("Row");
                for (int i = 0; i < cells.Count; i++)
                    element.Add(new System.Xml.Linq.XElement("Cell", new System.Xml.Linq.XAttribute("Name", headers[i]), cells[i]));
                root.Add(element);
            }
            root.Save(m_provider.FileName);
        }
    }
}
