using System;
using System.IO;

namespace Connectivity.Common
{
    /// <summary> Local path and file-date helpers. </summary>
    public static class FileSystemUtils
    {
        /// <summary> The full path, without a trailing separator. </summary>
        public static string GetNormalizedPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            string full = Path.GetFullPath(path);
            return full.Length > Path.GetPathRoot(full).Length ? full.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) : full;
        }

        /// <summary> Sets the file's creation and last-write dates; false when the file is read-only or missing. </summary>
        public static bool ApplyDateTimeToFile(FileInfo file, DateTime dateTime)
        {
            file.Refresh();
            if (!file.Exists || file.IsReadOnly)
                return false;
            file.CreationTime = dateTime;
            file.LastWriteTime = dateTime;
            return true;
        }
    }
}
