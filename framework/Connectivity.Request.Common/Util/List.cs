using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Request.Common.Util
{
    /// <summary> Comparisons of whole lists. </summary>
    public static class List
    {
        /// <summary>
        /// True when both lists hold the same entries by the comparer (two nulls are equal, a null
        /// and a list are not). With ignoreOrder the entries may stand in any order, else position
        /// by position.
        /// </summary>
        public static bool Equals<T>(IList<T> first, IList<T> second, bool ignoreOrder, IEqualityComparer<T> comparer)
        {
            if (first == null || second == null)
                return first == null && second == null;
            if (first.Count != second.Count)
                return false;
            comparer = comparer ?? EqualityComparer<T>.Default;
            if (!ignoreOrder)
                return first.SequenceEqual(second, comparer);
            List<T> remaining = new List<T>(second);
            foreach (T entry in first)
            {
                int index = remaining.FindIndex(other => comparer.Equals(entry, other));
                if (index < 0)
                    return false;
                remaining.RemoveAt(index);
            }
            return true;
        }
    }
}
