using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Columns by property key, in order, each with its sort direction (true: ascending). </summary>
    public class GridSortedColumns : List<KeyValuePair<string, bool>>
    {
        public void Add(string propertyKey, bool ascending)
        {
            Add(new KeyValuePair<string, bool>(propertyKey, ascending));
        }

        public bool Contains(string propertyKey)
        {
            return Exists(c => c.Key == propertyKey);
        }

        public void Remove(string propertyKey)
        {
            RemoveAll(c => c.Key == propertyKey);
        }
    }
}
