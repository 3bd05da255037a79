// Stand-in for DevExpress.XtraGrid.GridControl: shows the rows of its DataSource (an IList) in a
// Windows Forms DataGridView, one column per visible column of its GridView (read-only but for a
// string field's plain column that the view and the column let the user edit).
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public partial class GridControl : UserControl
    {
        private object m_dataSource;
        private BaseView m_mainView;

        public GridControl()
        {
            Grid = new RowsGrid
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoGenerateColumns = false,
            };
            // A click or double-click on the rows is one on the grid control.
            Grid.MouseUp += (s, e) => OnMouseUp(e);
            Grid.DoubleClick += (s, e) => OnDoubleClick(e);
            // A press or move on the rows reaches the grid control and its view, and a drag over or
            // dropped on the rows reaches the grid control.
            MouseEventHandler pressed = (s, e) => { OnMouseDown(e); m_mainView?.RaiseMouseDown(e); };
            Grid.MouseDown += pressed;
            ((RowsGrid)Grid).SelectedRowPressed = pressed;
            Grid.MouseMove += (s, e) => { OnMouseMove(e); m_mainView?.RaiseMouseMove(e); };
            Grid.DragOver += (s, e) => OnDragOver(e);
            Grid.DragDrop += (s, e) => OnDragDrop(e);
            Grid.CellClick += (s, e) => OnCheckCellClick(e.RowIndex, e.ColumnIndex);
            Grid.CellValidating += (s, e) => OnCellValidating(e);
            Grid.CellFormatting += (s, e) => ShowDescription(e);
            Grid.CellPainting += (s, e) => PaintImageAndDescription(e);
            // The grid control takes the focus that its rows take.
            Grid.GotFocus += (s, e) => OnGotFocus(e);
            Controls.Add(Grid);
            MainView = m_defaultView = new GridView();
        }

        private readonly BaseView m_defaultView;

        /// <summary> The rows: a right press on a selected row keeps the selection, as in the grid (Mono's DataGridView selects the pressed row alone). </summary>
        private class RowsGrid : DataGridView
        {
            internal MouseEventHandler SelectedRowPressed;

            protected override void OnMouseDown(MouseEventArgs e)
            {
                int row = HitTest(e.X, e.Y).RowIndex;
                if (e.Button == MouseButtons.Right && row >= 0 && Rows[row].Selected)
                    SelectedRowPressed(this, e);
                else
                    base.OnMouseDown(e);
            }
        }

        internal DataGridView Grid { get; private set; }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set { base.AllowDrop = Grid.AllowDrop = value; }
        }

        /// <summary> Whether the grid still shows the view it was made with. </summary>
        internal bool HasDefaultView
        {
            get { return m_mainView == m_defaultView; }
        }

        public BaseView MainView
        {
            get { return m_mainView; }
            set
            {
                m_mainView = value;
                if (value != null)
                    value.Attach(this);
                RefreshDataSource();
            }
        }

        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                if (BindingListOf(m_dataSource) != null)
                    BindingListOf(m_dataSource).ListChanged -= DataSource_ListChanged;
                m_dataSource = value;
                if (BindingListOf(value) != null)
                    BindingListOf(value).ListChanged += DataSource_ListChanged;
                RefreshDataSource();
                OnDataSourceChanged();
            }
        }

        /// <summary> Rebuilds the columns and rows from the view's columns and the data source. </summary>
        public void RefreshDataSource()
        {
            GridView view = m_mainView as GridView;
            Grid.Rows.Clear();
            Grid.Columns.Clear();
            if (view == null)
                return;
            // The view's selection option, also when it was set after the view was attached.
            Grid.MultiSelect = view.OptionsSelection.MultiSelect;
            // A view without columns takes the columns of a table data source, as the grid does ...
            if (view.Columns.Count == 0 && m_dataSource is DataTable)
            {
                foreach (DataColumn column in ((DataTable)m_dataSource).Columns)
                    view.Columns.AddVisible(column.ColumnName, column.Caption);
            }
            // ... and of a list of objects, one column per public property of the listed type (a list-valued one is a detail, no column).
            else if (view.Columns.Count == 0 && m_dataSource is IList)
            {
                foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(m_dataSource))
                {
                    if (!typeof(IList).IsAssignableFrom(property.PropertyType))
                        view.Columns.AddVisible(property.Name, property.Name);
                }
            }
            foreach (Columns.GridColumn column in view.Columns)
            {
                XtraEditors.Repository.RepositoryItemButtonEdit buttons = column.ColumnEdit as XtraEditors.Repository.RepositoryItemButtonEdit;
                // An unbound column edited by a plain button editor shows its first button in each row (a click raises its ButtonClick).
                if (column.Visible && string.IsNullOrEmpty(column.FieldName) && buttons != null && buttons.GetType() == typeof(XtraEditors.Repository.RepositoryItemButtonEdit) && buttons.Buttons.Count > 0)
                    Grid.Columns.Add(new DataGridViewButtonColumn { Name = string.Empty, Tag = column, HeaderText = column.Caption, Text = string.IsNullOrEmpty(buttons.Buttons[0].Caption) ? buttons.Buttons[0].Kind.ToString() : buttons.Buttons[0].Caption });
                else if (column.Visible)
                    Grid.Columns.Add(column.FieldName, column.Caption ?? column.FieldName);
            }
            // A grid with no column edited in place stays read-only as a whole.
            List<DataGridViewColumn> editedInPlace = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn added in Grid.Columns)
            {
                if (EditsInPlace(view, added))
                    editedInPlace.Add(added);
            }
            Grid.ReadOnly = editedInPlace.Count == 0;
            foreach (DataGridViewColumn added in Grid.Columns)
                added.ReadOnly = !editedInPlace.Contains(added);
            IList rows = ListOf(m_dataSource);
            if (rows == null || Grid.Columns.Count == 0)
                return;
            foreach (object row in rows)
            {
                object[] cells = new object[Grid.Columns.Count];
                for (int i = 0; i < cells.Length; i++)
                    cells[i] = CellValue(row, Grid.Columns[i]);
                // The row carries its object before it is added: adding it can focus it, and the view's handlers read the object.
                DataGridViewRow gridRow = new DataGridViewRow();
                gridRow.CreateCells(Grid, cells);
                gridRow.Tag = row;
                Grid.Rows.Add(gridRow);
            }
            Grid.ClearSelection();
            // As the grid does, a new data source focuses its first row.
            Grid.CurrentCell = Grid.Rows.Count > 0 ? Grid.Rows[0].Cells[0] : null;
        }

        /// <summary> The image combo box editing the column, when it has images to show. </summary>
        private static XtraEditors.Repository.RepositoryItemImageComboBox ImagesOf(Columns.GridColumn column)
        {
            XtraEditors.Repository.RepositoryItemImageComboBox edit = column == null ? null : column.ColumnEdit as XtraEditors.Repository.RepositoryItemImageComboBox;
            return edit != null && edit.SmallImages is ImageList ? edit : null;
        }

        /// <summary> The image combo box of the grid's column, if it has one with images. </summary>
        private XtraEditors.Repository.RepositoryItemImageComboBox ImagesAt(int columnIndex)
        {
            GridView view = m_mainView as GridView;
            return view == null || columnIndex < 0 || Grid.Columns[columnIndex] is DataGridViewButtonColumn ? null : ImagesOf(view.Columns[Grid.Columns[columnIndex].Name]);
        }

        /// <summary> A cell of an image combo box column has the description of the item holding its value as its text (none for a value no item holds). </summary>
        private void ShowDescription(DataGridViewCellFormattingEventArgs e)
        {
            XtraEditors.Repository.RepositoryItemImageComboBox images = ImagesAt(e.ColumnIndex);
            if (images == null)
                return;
            XtraEditors.Controls.ImageComboBoxItem item = images.Items.GetItem(e.Value);
            e.Value = item != null ? item.Description : null;
            e.FormattingApplied = true;
        }

        /// <summary> A cell of an image combo box column draws its item's image, then its text, as the editor does. </summary>
        private void PaintImageAndDescription(DataGridViewCellPaintingEventArgs e)
        {
            XtraEditors.Repository.RepositoryItemImageComboBox images = e.RowIndex < 0 ? null : ImagesAt(e.ColumnIndex);
            if (images == null)
                return;
            XtraEditors.Controls.ImageComboBoxItem item = images.Items.GetItem(e.Value);
            e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.ContentForeground);
            int x = e.CellBounds.X + 2;
            if (item != null && item.ImageIndex >= 0)
            {
                System.Drawing.Image image = ((ImageList)images.SmallImages).Images[item.ImageIndex];
                e.Graphics.DrawImage(image, x, e.CellBounds.Y + (e.CellBounds.Height - image.Height) / 2);
                x += image.Width + 2;
            }
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            TextRenderer.DrawText(e.Graphics, e.FormattedValue as string, e.CellStyle.Font, new System.Drawing.Rectangle(x, e.CellBounds.Y, e.CellBounds.Right - x, e.CellBounds.Height - 2),
                selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.Handled = true;
        }

        /// <summary> The rows of a data source: the source itself or the list of a table. </summary>
        private static IList ListOf(object dataSource)
        {
            return dataSource is IListSource ? ((IListSource)dataSource).GetList() : dataSource as IList;
        }

        /// <summary> The rows' list when it tells of its changes. </summary>
        private static IBindingList BindingListOf(object dataSource)
        {
            return ListOf(dataSource) as IBindingList;
        }

        /// <summary> A list that tells of its changes shows rows added, removed or moved, and a changed row's new values. </summary>
        private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.ItemChanged)
                RefreshDataSource();
            else if (e.NewIndex >= 0 && e.NewIndex < Grid.Rows.Count)
            {
                foreach (DataGridViewCell cell in Grid.Rows[e.NewIndex].Cells)
                    cell.Value = CellValue(Grid.Rows[e.NewIndex].Tag, cell.OwningColumn);
            }
        }

        /// <summary> What a row's cell in the column shows: a button column's button text, else the row's field. </summary>
        private static object CellValue(object row, DataGridViewColumn column)
        {
            return column is DataGridViewButtonColumn ? ((DataGridViewButtonColumn)column).Text : GetValue(row, column.Name);
        }

        internal static object GetValue(object row, string fieldName)
        {
            if (row == null)
                return null;
            PropertyDescriptor property = TypeDescriptor.GetProperties(row)[fieldName];
            return property == null ? null : property.GetValue(row);
        }
    }
}
