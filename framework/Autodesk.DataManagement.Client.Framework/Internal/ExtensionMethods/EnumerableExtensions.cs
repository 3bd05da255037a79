using System;
using System.Collections.Generic;

namespace Autodesk.DataManagement.Client.Framework.Internal.ExtensionMethods
{
    public static class EnumerableExtensions
    {
        /// <summary> The object as a sequence of one. </summary>
        public static IEnumerable<T> ToSingleItemEnumerable<T>(this T item)
        {
            yield return item;
        }
    }

    public static class StringExtensions
    {
        /// <summary> Whether the file name ends in the extension ("a.PDF" has ".pdf"), case ignored. </summary>
        public static bool HasExtension(this string fileName, string extension)
        {
            return fileName != null && !string.IsNullOrEmpty(extension)
                && string.Equals(System.IO.Path.GetExtension(fileName), extension, StringComparison.OrdinalIgnoreCase);
        }
    }
}
