using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The columns a grid's rows are grouped by, in order, each with its sort direction (true: ascending). </summary>
    public class GridGroupingCollection : List<KeyValuePair<string, bool>>
    {
        public void Add(string propertyKey, bool ascending)
        {
            Add(new KeyValuePair<string, bool>(propertyKey, ascending));
        }
    }
}
