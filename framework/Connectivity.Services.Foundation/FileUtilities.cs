using System;
using System.IO;

namespace Connectivity.Services.Foundation
{
    /// <summary>Helpers for local copies of vault files.</summary>
    public static class FileUtilities
    {
        /// <summary>Sets the local file's write time to the vault's time.</summary>
        public static void ApplyDateTimeToLocalFile(FileInfo file, DateTime dateTime)
        {
            if (file.Exists)
                file.LastWriteTime = dateTime;
        }

        public static void ApplyDateTimeToLocalFile(string fileName, DateTime dateTime)
        {
            ApplyDateTimeToLocalFile(new FileInfo(fileName), dateTime);
        }

        public static void SetLocalFileReadOnlyStatus(FileInfo file, bool readOnly)
        {
            if (file.Exists)
                file.IsReadOnly = readOnly;
        }

        public static void SetLocalFileReadOnlyStatus(string fileName, bool readOnly)
        {
            SetLocalFileReadOnlyStatus(new FileInfo(fileName), readOnly);
        }
    }

    /// <summary>Paths in one form, so that two spellings of one path compare equal.</summary>
    public static class NormalizedPath
    {
        /// <summary>The full path, without a trailing separator unless it is a root.</summary>
        public static string GetNormalizedPath(string path)
        {
            string full = System.IO.Path.GetFullPath(path);
            string root = System.IO.Path.GetPathRoot(full);
            return full.Length > root.Length ? full.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) : full;
        }
    }
}
