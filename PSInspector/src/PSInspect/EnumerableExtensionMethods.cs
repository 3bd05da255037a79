/*
 * Null-tolerant helpers for IEnumerable<T>: a null or empty sequence becomes an empty list or
 * array, or true from IsNullOrEmpty. Any other sequence is returned as it is or copied into an
 * array or list.
 */
using System.Collections.Generic;
using System.Linq;

namespace PSInspect
{
    public static class EnumerableExtensionMethods
    {
        /// <summary>
        /// A non-empty input comes back as the same reference, so callers enumerate the original
        /// sequence again.
        /// </summary>
        public static IEnumerable<T> GetItems<T>(this IEnumerable<T> collection) => collection == null || collection.Count() == 0 ? new List<T>() : collection;

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection) => collection == null || collection.Count() == 0;

        public static T[] ToEnsureArray<T>(this IEnumerable<T> collection) => collection == null || collection.Count() == 0 ? new T[] { } : collection.ToArray();

        public static List<T> ToEnsureList<T>(this IEnumerable<T> collection) => collection == null || collection.Count() == 0 ? new List<T>() : collection.ToList();
    }
}
