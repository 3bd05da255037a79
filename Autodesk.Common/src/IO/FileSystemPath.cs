using System;
using System.Diagnostics;
using System.IO;

namespace Autodesk.Common.IO
{
    /// <summary>
    /// This class represents a wrapper around a string that is conceptually a file system path.
    /// The path can represent a file or a folder but the distinction is not encoded in this
    /// class.
    /// 
    /// This abstraction serves a few purposes. It's able to perform argument checking
    /// and guarantee well formed paths. It can provide path related API's in a type
    /// specific manner (type safety). Finally, it can philosophically distinguish file
    /// paths from local paths.<br/>
    /// 
    /// A FileSystemPath is represented by a rooted and normalized path. It is not guaranteed
    /// that the FileSystemPath exists on the file system.
    /// </summary>
    [DebuggerDisplay("{Value}")]
    public class FileSystemPath : IFileSystemPath
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemPath"/> class.
        /// </summary>
        /// <param name="path">The specified path.</param>
        public FileSystemPath(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            string pathToUse = path;

            // A global setting, so the same string can be accepted or rejected depending on this
            // flag.
            if (IOSettings.ExpandEnvironmentVariablesInFileSystemPaths)
            {
                pathToUse = Environment.ExpandEnvironmentVariables(path);
            }

            // replace any AltDirectorySeparatorChar with DirectorySeparatorChar
            pathToUse = pathToUse.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

            if (!Path.IsPathRooted(pathToUse))
            {
                // The message includes both the original and the expanded path, for diagnosis.
                throw new ArgumentOutOfRangeException(nameof(path), $"The specified path is not a rooted file system path.\nPath: {path}\nExpandedPath: {pathToUse}");
            }

            Value = pathToUse;
        }

        /// <inheritdoc />
        public string Value { get; protected private set; }

        /// <inheritdoc />
        public static implicit operator string(FileSystemPath path)
        {
            // A null path throws NullReferenceException here.
            return path.Value;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Lower-cased to match the case-insensitive Equals, so paths equal in Equals get the
            // same hash.
            return Value.ToLowerInvariant().GetHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            var other = obj as FileSystemPath;

            if (other == null)
            {
                return false;
            }

            // Use value of OIC as a indication of no case comparison
            return Value.Equals(other.Value, StringComparison.OrdinalIgnoreCase);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return Value;
        }
    }
}
