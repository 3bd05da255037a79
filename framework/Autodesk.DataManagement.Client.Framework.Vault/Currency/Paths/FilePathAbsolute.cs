/*
 * Wraps a local file path and refuses null or empty text. The path is stored exactly as given,
 * without normalizing.
 */
using System;
using System.IO;

namespace Autodesk.DataManagement.Client.Framework.Currency
{
    /// <summary>A full local path of a file.</summary>
    public class FilePathAbsolute
    {
        public FilePathAbsolute(string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath))
                throw new ArgumentException("A full path is needed.", "fullPath");
            FullPath = fullPath;
        }

        public string FullPath { get; private set; }

        public string FileName
        {
            // Returns the text after the last separator; for example, "C:\Parts\bolt.ipt" gives
            // "bolt.ipt".
            get { return Path.GetFileName(FullPath); }
        }

        public override string ToString()
        {
            return FullPath;
        }
    }
}
