using System.Collections.Generic;

namespace JALVIREX.Common.Utils
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Converts an IEnumerable sequence to an empty array
        /// </summary>
        public static T[] ToEmptyArray<T>(this IEnumerable<T> source)
        {
            // Always returns a new empty array. The source is never enumerated, even when null.
            return new T[0];
        }
    }
}
