using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Shows explorer objects in a grid: one row an object, one column a property of the layout
    /// (the customizer's state), the cells filled by the property provider. Apply rebuilds the
    /// rows; the grid's focus and selection are passed on to the selection set.
    /// </summary>
    public partial class GridDriver : BaseDriver
    {
        protected GridControl m_gridControl;
        private readonly List<IExplorerObject> m_objects = new List<IExplorerObject>();
        private Dictionary<DataRow, IExplorerObject> m_rowsToObjects = new Dictionary<DataRow, IExplorerObject>();
        private Dictionary<IExplorerObject, DataRow> m_objectsToRows = new Dictionary<IExplorerObject, DataRow>();
        private DataTable m_table;

        public GridDriver(GridControl gridControl, string contextName)
        {
            m_gridControl = gridControl;
            Customizer = CreateCustomizer(gridControl, contextName);
            if (View != null)
            {
                View.FocusedRowChanged += (s, e) => OnFocusChanged();
                View.SelectionChanged += (s, e) => OnSelectionChanged();
            }
            m_gridControl.MouseDown += (s, e) => MouseDown?.Invoke(this, e);
            m_gridControl.MouseUp += (s, e) =>
            {
                MouseUp?.Invoke(this, e);
                ShowExplorerObjectMenu(m_gridControl, e);
            };
        }

        /// <summary> The layout of the grid; drivers with their own layout rules override it. </summary>
        protected virtual DevExpressCustomizer CreateCustomizer(GridControl gridControl, string contextName)
        {
            return new GridDevExpressCustomizer(gridControl, contextName);
        }

        public delegate void FocusChangedHandler(GridDriver sender, object o);

        public event FocusChangedHandler FocusChanged;

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public event MouseEventHandler MouseDown;

        public event MouseEventHandler MouseUp;

        /// <summary> The grid's selection, as its explorer objects. </summary>
        public class SelectionChangedEventArgs : EventArgs
        {
            public SelectionChangedEventArgs(IList<IExplorerObject> selection)
            {
                Selection = selection;
            }

            public IList<IExplorerObject> Selection { get; private set; }
        }

        protected GridView View
        {
            get { return m_gridControl.MainView as GridView; }
        }

        /// <summary> A row handle whose object the context menu acts on instead of the focused row; int.MinValue for none. </summary>
        public int OverrideFocusRowHandle { get; set; } = int.MinValue;

        public Dictionary<DataRow, IExplorerObject> RowsToExplorerObjects
        {
            get { return m_rowsToObjects; }
        }

        public Dictionary<IExplorerObject, DataRow> ExplorerObjectsToRows
        {
            get { return m_objectsToRows; }
        }

        public void AddObject(IExplorerObject obj)
        {
            m_objects.Add(obj);
        }

        public void AddObjects(IEnumerable objects)
        {
            // An object the grid holds already keeps its one row (rows are found by object).
            foreach (object obj in objects)
            {
                IExplorerObject explorerObject = obj as IExplorerObject;
                if (explorerObject != null && !m_objects.Contains(explorerObject))
                    m_objects.Add(explorerObject);
            }
        }

        public void ClearObjects()
        {
            m_objects.Clear();
        }

        public void ReplaceObject(IExplorerObject oldObject, IExplorerObject newObject, bool apply)
        {
            int index = m_objects.IndexOf(oldObject);
            if (index >= 0)
                m_objects[index] = newObject;
            if (apply)
                Apply();
        }

        public bool ContainsObject(IExplorerObject obj)
        {
            return m_objects.Contains(obj);
        }

        public ICollection GetObjects()
        {
            return new ArrayList(m_objects);
        }

        /// <summary> Rebuilds the rows from the objects added, with the layout's columns. </summary>
        public virtual void Apply()
        {
            Customizer.Apply();
            DataTable table = new DataTable();
            foreach (GridState.GridColumnData column in Customizer.State.Columns)
            {
                if (!table.Columns.Contains(column.PropertyKey))
                    table.Columns.Add(column.PropertyKey, typeof(object));
            }
            PropertyProvider.PropertyRetrievalValues values = GetValues(m_objects);
            m_rowsToObjects = new Dictionary<DataRow, IExplorerObject>();
            m_objectsToRows = new Dictionary<IExplorerObject, DataRow>();
            foreach (IExplorerObject obj in m_objects)
            {
                DataRow row = table.NewRow();
                foreach (DataColumn column in table.Columns)
                {
                    object value = values != null ? values.GetValue(obj, column.ColumnName) : null;
                    row[column] = value ?? DBNull.Value;
                }
                table.Rows.Add(row);
                m_rowsToObjects[row] = obj;
                m_objectsToRows[obj] = row;
            }
            m_table = table;
            m_gridControl.DataSource = table.DefaultView;
            OnPopulateComplete();
        }

        /// <summary> The object of a row of the grid; null for none. </summary>
        public IExplorerObject GetRowExplorerObject(int rowHandle)
        {
            if (View == null)
                return null;
            DataRowView rowView = View.GetRow(rowHandle) as DataRowView;
            IExplorerObject obj;
            if (rowView != null && m_rowsToObjects.TryGetValue(rowView.Row, out obj))
                return obj;
            return null;
        }

        public IExplorerObject GetFocusedObject()
        {
            if (View == null)
                return null;
            return GetRowExplorerObject(OverrideFocusRowHandle != int.MinValue ? OverrideFocusRowHandle : View.FocusedRowHandle);
        }

        public List<IExplorerObject> GetSelectedObjects()
        {
            if (View == null)
                return new List<IExplorerObject>();
            return View.GetSelectedRows().Select(GetRowExplorerObject).Where(o => o != null).ToList();
        }

        private int FindRowHandle(IExplorerObject obj)
        {
            for (int i = 0; View != null && i < View.RowCount; i++)
            {
                if (Equals(GetRowExplorerObject(i), obj))
                    return i;
            }
            return GridView.InvalidRowHandle;
        }

        /// <summary> Focuses and selects the row of the object; the callback hears whether it is shown. </summary>
        public void SetSelection(IExplorerObject obj, SetSelectionCallback callback)
        {
            int rowHandle = FindRowHandle(obj);
            if (rowHandle != GridView.InvalidRowHandle)
            {
                View.ClearSelection();
                View.FocusedRowHandle = rowHandle;
                View.SelectRow(rowHandle);
            }
            if (callback != null)
                callback(rowHandle != GridView.InvalidRowHandle);
        }

        public void SetFocus(IExplorerObject obj)
        {
            int rowHandle = FindRowHandle(obj);
            if (rowHandle != GridView.InvalidRowHandle)
                View.FocusedRowHandle = rowHandle;
        }

        private void OnFocusChanged()
        {
            if (SelectionLocked)
                return;
            if (FocusChanged != null)
                FocusChanged(this, GetFocusedObject());
        }

        /// <summary> A grid given a fresh context starts without the objects added before. </summary>
        protected override void OnContextReset()
        {
            ClearObjects();
        }

        protected override void OnSelectionReleased()
        {
            OnSelectionChanged();
        }

        private void OnSelectionChanged()
        {
            if (SelectionLocked)
                return;
            List<IExplorerObject> selected = GetSelectedObjects();
            UpdateSelectionSet(selected);
            if (SelectionChanged != null)
                SelectionChanged(this, new SelectionChangedEventArgs(selected));
        }
    }
}
