using System.Collections;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary> What a customizer applies: the whole layout, or its columns only. </summary>
    public enum UpdateType
    {
        All,
        Columns,
    }

    /// <summary>
    /// The column layout of an explorer grid or tree: the context it is kept under, its state (the
    /// columns by property key) and the property provider that names the columns. Apply lays the
    /// state's columns out on the control.
    /// </summary>
    public abstract partial class DevExpressCustomizer : ICustomizer
    {
        protected PropertyProvider m_propertyProvider;
        private GridState m_state = new GridState();

        protected DevExpressCustomizer(string contextName)
        {
            ContextName = contextName;
            Context = contextName;
        }

        /// <summary> The name the layout is kept under. </summary>
        public string ContextName { get; set; }

        /// <summary> The layout's current context (a view style can switch it). </summary>
        public string Context { get; set; }

        public GridState State
        {
            get { return m_state; }
            set { m_state = value ?? new GridState(); }
        }

        public PropertyProvider PropertyProvider
        {
            get { return m_propertyProvider; }
            set { m_propertyProvider = value; }
        }

        public void Apply()
        {
            DoApply(UpdateType.All);
        }

        protected virtual void DoApply(UpdateType updateType)
        {
            ClearColumns();
            ArrayList addedColumns = new ArrayList();
            foreach (GridState.GridColumnData colData in m_state.Columns)
                ApplyIndividualColumn(colData, addedColumns);
        }

        /// <summary> The caption of a column: the state's own caption, else the property's display name. </summary>
        protected string GetCaption(GridState.GridColumnData colData)
        {
            GridState.ColumnMetaData meta = m_state.ColumnSetupInfo[colData.PropertyKey] as GridState.ColumnMetaData;
            if (meta != null && meta.Caption != null)
                return meta.Caption;
            PropertyDefinition definition = m_propertyProvider != null ? m_propertyProvider.Definitions[colData.PropertyKey] : null;
            return definition != null ? definition.DisplayName : colData.PropertyKey;
        }

        protected abstract void ClearColumns();

        protected abstract void ApplyIndividualColumn(GridState.GridColumnData colData, ArrayList addedColumns);
    }

    /// <summary> The layout of an explorer tree list. </summary>
    public partial class TreeDevExpressCustomizer : DevExpressCustomizer
    {
        protected TreeList m_treeList;

        public TreeDevExpressCustomizer(TreeList treeList, string contextName)
            : base(contextName)
        {
            m_treeList = treeList;
        }

        protected override void ClearColumns()
        {
            m_treeList.Columns.Clear();
        }

        protected override void ApplyIndividualColumn(GridState.GridColumnData colData, ArrayList addedColumns)
        {
            TreeListColumn column = m_treeList.Columns.AddField(colData.PropertyKey);
            column.Caption = GetCaption(colData);
            column.Visible = true;
            foreach (GridState.SortedColumn sorted in State.SortedColumns)
            {
                if (sorted.PropertyKey == colData.PropertyKey)
                    column.SortOrder = sorted.Ascending ? System.Windows.Forms.SortOrder.Ascending : System.Windows.Forms.SortOrder.Descending;
            }
            addedColumns.Add(column);
        }
    }

    /// <summary> The layout of an explorer grid. </summary>
    public partial class GridDevExpressCustomizer : DevExpressCustomizer
    {
        protected GridControl m_gridControl;

        public GridDevExpressCustomizer(GridControl gridControl, string contextName)
            : base(contextName)
        {
            m_gridControl = gridControl;
        }

        private GridView View
        {
            get { return m_gridControl.MainView as GridView; }
        }

        protected override void ClearColumns()
        {
            if (View != null)
                View.Columns.Clear();
        }

        protected override void ApplyIndividualColumn(GridState.GridColumnData colData, ArrayList addedColumns)
        {
            if (View == null)
                return;
            GridColumn column = new GridColumn();
            column.FieldName = colData.PropertyKey;
            column.Name = colData.PropertyKey;
            column.Caption = GetCaption(colData);
            column.Visible = true;
            View.Columns.Add(column);
            addedColumns.Add(column);
        }
    }
}
