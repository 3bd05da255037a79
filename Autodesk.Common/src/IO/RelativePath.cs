using System;
using System.IO;

namespace Autodesk.Common.IO
{
    /// <summary>
    /// Relative path representation
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{Value}")]
    public class RelativePath : IRelativePath
    {
        /// <summary>
        /// Create a relative path with no leading or trailing backslashes
        /// </summary>
        public RelativePath(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            // Forward slashes become the platform separator first so that the Trim below strips
            // both kinds. For example, on Windows "/a/b/" becomes "a\b".
            path = path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            Value = path.Trim(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Gets the value of the relative path
        /// </summary>
        public string Value { get; }

        /// <summary>
        /// Gets the parent directory of the path
        /// </summary>
        IRelativePath IRelativePath.GetParentFolder()
        {
            return GetParentFolder();
        }

        /// <summary>
        /// Gets the parent directory of the path
        /// </summary>
        public RelativePath GetParentFolder()
        {
            // The parent of "a\b\c" is "a\b". A single segment such as "a" has no separator, so
            // its parent is the empty path, and the parent of the empty path is again empty.
            int index = Value.LastIndexOf(Path.DirectorySeparatorChar);
            if (index < 0)
            {
                return new RelativePath(string.Empty);
            }

            return new RelativePath(Value.Substring(0, index));
        }

        /// <summary>
        /// Determine if this path is a descendent of the specified path
        /// </summary>
        public bool IsDescendentOf(IRelativePath path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            // Appending the separator stops "ab" from counting as a descendant of "a", and a path
            // is never its own descendant. Since Value is trimmed, it never starts with a
            // separator, so nothing descends from the empty path.
            return Value.StartsWith(path.Value + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Allow implicit conversion to a string
        /// </summary>
        public static implicit operator string(RelativePath path)
        {
            // A null RelativePath throws here instead of converting to a null string.
            return path.Value;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        public override int GetHashCode()
        {
            // Not really case-insensitive, but implicit casts will often occur, which could lead to 
            // unexpected / inconsistent behavior.
            return Value.ToLowerInvariant().GetHashCode();
        }

        /// <summary>
        /// Determine if two objects are equal with case-insensitivity
        /// </summary>
        public override bool Equals(object obj)
        {
            // Only another RelativePath can be equal, so a string with the same text is not equal
            // even though the implicit conversion exists.
            RelativePath other = obj as RelativePath;
            if (other == null)
            {
                // No implicit conversion.  Keep usage simple
                return false;
            }

            return Value.Equals(other.Value, StringComparison.OrdinalIgnoreCase);
        }
    }
}
