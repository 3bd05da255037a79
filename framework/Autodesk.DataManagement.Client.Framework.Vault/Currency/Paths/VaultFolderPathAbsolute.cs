/*
 * Wraps a vault folder path, refusing null or empty text and removing any trailing '/' characters.
 */
using System;

namespace Autodesk.DataManagement.Client.Framework.Currency
{
    /// <summary>A full vault path of a folder ("$/folder/sub").</summary>
    public class VaultFolderPathAbsolute
    {
        public VaultFolderPathAbsolute(string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath))
                throw new ArgumentException("A full path is needed.", "fullPath");
            // For example, "$/Designs/" is stored as "$/Designs", so both spellings produce the
            // same FullPath.
            FullPath = fullPath.TrimEnd(VaultFilePathAbsolute.Separator);
        }

        public string FullPath { get; private set; }

        public override string ToString()
        {
            return FullPath;
        }
    }
}
