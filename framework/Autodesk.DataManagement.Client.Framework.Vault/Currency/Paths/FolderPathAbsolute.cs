/*
 * Wraps a local folder path, stored exactly as given. Null or empty text throws ArgumentException,
 * so every instance holds non-empty text.
 */
using System;

namespace Autodesk.DataManagement.Client.Framework.Currency
{
    /// <summary>A full local path of a folder.</summary>
    public class FolderPathAbsolute
    {
        public FolderPathAbsolute(string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath))
                throw new ArgumentException("A full path is needed.", "fullPath");
            FullPath = fullPath;
        }

        public string FullPath { get; private set; }

        public override string ToString()
        {
            return FullPath;
        }
    }
}
