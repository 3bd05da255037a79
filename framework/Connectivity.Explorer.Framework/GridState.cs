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

            /// <summary> The caption that replaces the property's name; null for none. </summary>
            public string Caption { get; set; }

            /// <summary> For an icon column: the images drawn for the cell values. </summary>
            public ExplorerImageList ExplorerImageList { get; set; }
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
        }
    }
}
