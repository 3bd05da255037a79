/*
 * Wraps an untyped list as a read-only sequence of explorer objects, treating a null list as
 * empty. Count and the indexer see every element, so a non-explorer element reads as null by
 * index. Enumeration skips such elements, so a foreach can yield fewer objects than Count reports.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The explorer objects of a selection set (its Objects list), read in order. </summary>
    public class IExplorerObjectCollection : IEnumerable<IExplorerObject>
    {
        private readonly IList m_objects;

        public IExplorerObjectCollection(IList objects)
        {
            m_objects = objects ?? new ArrayList();
        }

        public static implicit operator IExplorerObjectCollection(ArrayList objects)
        {
            return new IExplorerObjectCollection(objects);
        }

        public int Count
        {
            get { return m_objects.Count; }
        }

        public IExplorerObject this[int index]
        {
            get { return m_objects[index] as IExplorerObject; }
        }

        public IEnumerator<IExplorerObject> GetEnumerator()
        {
            return m_objects.OfType<IExplorerObject>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
