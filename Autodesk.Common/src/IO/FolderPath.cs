using System;
using System.Globalization;
using System.IO;

namespace Autodesk.Common.IO
{
    /// <summary>
    /// This class is a wrapper around a string value representing a folder path.
    ///
    /// This abstraction serves a few purposes. It's able to perform argument checking
    /// and guarantee well formed paths. It can provide path related API's in a type
    /// specific manner (type safety). Finally, it can philosophically distinguish file
    /// paths from local paths.
    ///
    /// A FolderPath is represented by a rooted and normalized path. It is not guaranteed
    /// that the folder exists on the file system.
    /// </summary>
    [Serializable]
    public sealed class FolderPath : FileSystemPath, IFolderPath
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FolderPath"/> class.
        ///
        /// It throws an exception if the value cannot be validated.
        /// </summary>
        /// <param name="path">The value to convert to a FolderPath.</param>
        public FolderPath(string path)
            : base(path)
        {
            // Trim off any trailing '\' from the path
            Value = Value.TrimEnd(Path.DirectorySeparatorChar);

            // Add back a trailing '\' for drive letters
            if (Value.EndsWith(":", StringComparison.InvariantCulture)
                && Path.IsPathRooted(Value))
            {
                // "C:" would mean the current directory on drive C, so the separator is restored:
                // "C:\\\\" becomes "C:\".
                Value += Path.DirectorySeparatorChar;
            }

            // Add back a trailing '\' for directories that are
            // empty and are the root directory
            if (string.IsNullOrEmpty(Value))
            {
                // A path made only of separators, such as "\\", is trimmed to empty and becomes
                // "\" again here.
                Value = Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
