using System;

namespace Autodesk.Common.IO
{
    /// <summary>
    /// This class is a specific type of RelativePath designed to represent paths to folders.
    /// It can be used to help support designs with more type safety. Even though this object
    /// represents paths to folders, it is more like a file system path than a folder path.
    /// It may be easier to refer to this as a FolderLikeRelativePath.
    /// 
    /// A FolderRelativePath is represented by a relative and normalized path. It is not guaranteed
    /// that the FolderRelativePath represents a relative path that exists on the file system.
    /// The underlying path may still contain '..' character sequences. That is allowed since it
    /// for tooling scenarios (i.e. - navigate up from current directory). The underlying path will
    /// be normalized, but that doesn't change the functionality and meaning of the '..' character
    /// sequence.
    /// </summary>
    [Serializable]
    public sealed class FolderRelativePath : RelativePath, IFolderRelativePath
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FolderRelativePath"/> class.
        /// </summary>
        /// <param name="path">
        /// The specified path to a relative path. The constructor will throw exceptions
        /// for invalid input. The string can be empty and can still be considered to be
        /// a relative path. The specified value cannot be a rooted path.
        /// </param>
        public FolderRelativePath(string path)
            : base(path)
        {
        }
    }
}
