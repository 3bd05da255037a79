using System;
using System.Collections.Generic;

namespace Autodesk.DataManagement.Client.Framework.Internal.ExtensionMethods
{
    public static class EnumerableForEachExtensions
    {
        /// <summary> Runs the action on each item of the sequence, in order. </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
                action(item);
        }
    }
}
