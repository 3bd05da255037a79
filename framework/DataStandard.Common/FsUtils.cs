/*
 * Wraps the static File calls behind one shared instance, so data-standard code reads files
 * through a single object.
 */
using System;
using System.IO;

namespace Common
{
    /// <summary>The file system as the data standard reads it.</summary>
    public class FsUtils
    {
        private static readonly FsUtils s_instance = new FsUtils();

        public static FsUtils Instance
        {
            get { return s_instance; }
        }

        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// For a missing file this returns a fixed early date rather than throwing; check Exists
        /// first.
        /// </summary>
        public DateTime GetLastWriteTime(string path)
        {
            return File.GetLastWriteTime(path);
        }

        public string ReadAllText(string path)
        {
            return File.ReadAllText(path);
        }
    }
}
