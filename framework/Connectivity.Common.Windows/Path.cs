using System;

namespace Connectivity.Common.Utils
{
    /// <summary>File-name helpers.</summary>
    public static class Path
    {
        /// <summary>Whether the file name ends in the extension (with its dot), ignoring case.</summary>
        public static bool HasExtension(string fileName, string extension)
        {
            return string.Equals(System.IO.Path.GetExtension(fileName), extension, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Whether the file name ends in one of the extensions (with their dots), ignoring case.</summary>
        public static bool HasExtension(string fileName, params string[] extensions)
        {
            return Array.Exists(extensions, e => HasExtension(fileName, e));
        }
    }
}
