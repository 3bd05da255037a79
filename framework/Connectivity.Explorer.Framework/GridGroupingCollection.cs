using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The columns a grid's rows are grouped by, in order, each with its sort direction (true: ascending). </summary>
    public class GridGroupingCollection : GridSortedColumns
    {
    }
}
