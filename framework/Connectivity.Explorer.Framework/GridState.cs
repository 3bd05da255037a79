using System.Collections;
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The layout of an explorer grid: its columns (by property key, in display order, with
    /// width and alignment) and the settings of particular columns (icon columns, fixed widths,
    /// whether a column can be moved, grouped, filtered or sorted). Reset restores the defaults.
    /// </summary>
    public class GridState
    {
        public GridState()
        {
            Columns = new GridColumnDataCollection();
            ColumnSetupInfo = new Hashtable();
            AutoColumnResize = true;
        }

        /// <summary>
        /// Keeps a copy of the state under the key of the application's persisted objects (the
        /// layout of a view saved under a new name): its columns, their order, widths and sorting.
        /// </summary>
        public static void Copy(string key, GridState source)
        {
            if (source == null || ExplorerApp.Application == null)
                return;
            GridState target = ExplorerApp.Application.PersistenceObjMgr.Acquire(key, source.GetType(), null) as GridState;
            if (target == null || ReferenceEquals(target, source))
                return;
            target.Columns.Clear();
            foreach (GridColumnData column in source.Columns)
            {
                GridColumnData copy = target.Columns.Add(column.PropertyKey);
                if (copy != null)
                {
                    copy.Index = column.Index;
                    copy.Width = column.Width;
                    copy.Alignment = column.Alignment;
                }
            }
            target.SortedColumns.Clear();
            target.SortedColumns.AddRange(source.SortedColumns);
            target.AutoColumnResize = source.AutoColumnResize;
            target.GroupByBox = source.GroupByBox;
            target.GridLines = source.GridLines;
        }

        /// <summary> The visible columns, in display order. </summary>
        public GridColumnDataCollection Columns { get; private set; }

        /// <summary> The settings of particular columns: property key to <see cref="ColumnMetaData"/>. </summary>
        public Hashtable ColumnSetupInfo { get; private set; }

        /// <summary> Whether the columns are sized to fit the grid. </summary>
        public bool AutoColumnResize { get; set; }

        /// <summary> Whether the grid shows the box that rows are grouped by. </summary>
        public bool GroupByBox { get; set; }

        /// <summary> The columns the rows are grouped by, in order, each with its sort direction (true: ascending). </summary>
        public GridGroupingCollection Groupings { get; } = new GridGroupingCollection();

        /// <summary> The columns the rows are sorted by, first to last. </summary>
        public SortedColumnCollection SortedColumns { get; } = new SortedColumnCollection();

        /// <summary> The column filters the server evaluates (the search runs again when they change). </summary>
        public List<Connectivity.Request.Foundation.Currency.SearchCondition> ServerFilters { get; } = new List<Connectivity.Request.Foundation.Currency.SearchCondition>();

        public delegate void ServerFilterChangedEventHandler(GridState sender);

        /// <summary> Whether the grid draws lines between its cells. </summary>
        public bool GridLines { get; set; } = true;

        /// <summary> The property shown in the preview line below each row; null for none. </summary>
        public string PreviewColumn { get; set; }

        /// <summary> The number of text lines of the preview below each row. </summary>
        public int PreviewLineCount { get; set; }

        /// <summary> The cell editor of a column; null for the grid's default editor. </summary>
        public virtual object CreateUIElement(string propertyKey)
        {
            return null;
        }

        /// <summary> A sort column: its property key and direction. </summary>
        public class SortedColumn
        {
            public SortedColumn(string propertyKey, bool ascending)
            {
                PropertyKey = propertyKey;
                Ascending = ascending;
            }

            public string PropertyKey { get; private set; }

            public bool Ascending { get; private set; }
        }

        /// <summary> The sort columns, in order (a list of SortedColumn). </summary>
        public class SortedColumnCollection : ArrayList
        {
            public void Add(string propertyKey, bool ascending)
            {
                Add(new SortedColumn(propertyKey, ascending));
            }
        }

        /// <summary> Called when the state is given to a grid's or tree's customizer; a state can adjust its column settings to the grid. </summary>
        public virtual void OnGridAttached(ICustomizer customizer)
        {
        }

        /// <summary> Restores the default layout: the derived states add their default columns. </summary>
        public virtual void Reset()
        {
            Columns.Clear();
            AutoColumnResize = true;
        }

        /// <summary> The settings of one column. </summary>
        public class ColumnMetaData
        {
            public bool CanBeMoved { get; set; } = true;
            public bool CanBeGrouped { get; set; } = true;
            public bool CanBeFiltered { get; set; } = true;
            public bool CanBeSorted { get; set; } = true;
            public bool Editable { get; set; } = true;
            public bool IsSortCustom { get; set; }
            public bool UseNaturalSort { get; set; }

            /// <summary> The width the column always has; 0 when it can be resized. </summary>
            public int FixedWidth { get; set; }

            /// <summary> The width the column starts with; 0 for the default width. </summary>
            public int InitialWidth { get; set; }

            /// <summary> The caption that replaces the property's name; null for none. </summary>
            public string Caption { get; set; }

            /// <summary> For an icon column: the images drawn for the cell values. </summary>
            public ExplorerImageList ExplorerImageList { get; set; }

            /// <summary> The image in the column's header; null for none. </summary>
            public Connectivity.Request.Foundation.Currency.ImageInfo HeaderImageInfo { get; set; }

            /// <summary> For an image column: the cell's height as a share of its width; 0 for the row's height. </summary>
            public double AspectHeightToWidthRatio { get; set; }

            /// <summary> The .NET format of the values (such as "g" for dates); null for the default. </summary>
            public string FormatString { get; set; }

            /// <summary> Whether a cell shows all the lines of its text. </summary>
            public bool ShowMultipleLines { get; set; }
        }

        /// <summary> One visible column. </summary>
        public class GridColumnData
        {
            public enum ColumnAlignment
            {
                Default,
                Left,
                Center,
                Right,
            }

            public GridColumnData(string propertyKey)
            {
                PropertyKey = propertyKey;
            }

            public string PropertyKey { get; private set; }

            /// <summary> The column's position among the shown columns; negative when hidden. </summary>
            public int Index { get; set; }

            /// <summary> The width in pixels; 0 for the default width. </summary>
            public int Width { get; set; }

            public ColumnAlignment Alignment { get; set; }
        }

        /// <summary> The visible columns; a property key stands in one column at most. </summary>
        public class GridColumnDataCollection : List<GridColumnData>
        {
            /// <summary> Adds a column at the end; null when the key already has one. </summary>
            public GridColumnData Add(string propertyKey)
            {
                return Insert(Count, propertyKey);
            }

            /// <summary> Inserts a column at the index; null when the key already has one. </summary>
            public GridColumnData Insert(int index, string propertyKey)
            {
                if (Exists(c => c.PropertyKey == propertyKey))
                    return null;
                GridColumnData column = new GridColumnData(propertyKey);
                Insert(index, column);
                return column;
            }

            /// <summary> Removes the column of the property key, if there is one. </summary>
            public void Remove(string propertyKey)
            {
                RemoveAll(c => c.PropertyKey == propertyKey);
            }

            /// <summary> The property keys of the columns, in order. </summary>
            public static explicit operator System.Collections.ArrayList(GridColumnDataCollection columns)
            {
                return new System.Collections.ArrayList(columns.ConvertAll(c => c.PropertyKey));
            }
        }
    }
}
