using System;
using System.Globalization;
using System.IO;

namespace Autodesk.Common.IO
{
    /// <summary>
    /// This class is a wrapper around a string value representing a file path.
    ///
    /// This abstraction serves a few purposes. It's able to perform argument checking
    /// and guarantee well formed paths. It can provide path related API's in a type
    /// specific manner (type safety). Finally, it can philosophically distinguish file
    /// paths from local paths.
    ///
    /// A FilePath is represented by a rooted and normalized path. It is not guaranteed
    /// that the FilePath exists on the file system.
    /// </summary>
    [Serializable]
    public sealed class FilePath : FileSystemPath, IFilePath
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FilePath"/> class.
        ///
        /// The constructor throws an exception if the value cannot be validated.
        /// </summary>
        /// <param name="path">The value to convert to a FilePath.</param>
        public FilePath(string path)
            : base(path)
        {
            // Only the platform separator is checked; a path ending in the alternate separator has
            // already been converted by the base constructor.
            if (path.EndsWith(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture), StringComparison.InvariantCulture))
            {
                throw new ArgumentOutOfRangeException(nameof(path), "The specified path is a folder path");
            }
        }
    }
}
