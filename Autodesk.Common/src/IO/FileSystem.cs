/*
 * Implements the file-system seam that the static Directory facade receives as new FileSystem():
 * each member forwards one call straight to System.IO's Directory, File, Path or DirectoryInfo.
 * The class keeps no state, so calls can come in any order, and tests can swap in another
 * IFileSystem without touching the disk.
 */
using System.IO;
using System.Linq;
using Autodesk.Common.IO.Implementation;

namespace Autodesk.Common.IO
{
    /// <summary>
    /// This class is an internal implementation of <see cref="IFileSystem">IFileSystem</see>.
    /// This class is a near 1:1 mapping to underlying File System APIs. By having this
    /// abstraction, it allows us to use dependency injection within the Directory.cs implementation
    /// and allows an easier path to unit testing.
    /// </summary>
    internal sealed class FileSystem : IFileSystem
    {
        /// <inheritdoc/>
        public void DirectoryDelete(string path)
        {
            // This overload is non-recursive and throws IOException if the directory still holds
            // entries, so callers must empty it first.
            System.IO.Directory.Delete(path);
        }

        /// <inheritdoc/>
        public bool DirectoryExists(string path)
        {
            return System.IO.Directory.Exists(path);
        }

        /// <inheritdoc/>
        public string[] DirectoryGetDirectories(string path)
        {
            return System.IO.Directory.GetDirectories(path);
        }

        /// <inheritdoc/>
        public string[] DirectoryGetFiles(string path)
        {
            // Returns only the files directly inside path, not those in subdirectories.
            return System.IO.Directory.GetFiles(path);
        }

        /// <inheritdoc/>
        public void FileDelete(string path)
        {
            // System.IO.File.Delete does not throw when the file is already missing, but it does
            // throw for a read-only file.
            System.IO.File.Delete(path);
        }

        /// <inheritdoc/>
        public string PathGetPathRoot(string path)
        {
            return System.IO.Path.GetPathRoot(path);
        }

        /// <inheritdoc/>
        public string PathGetDirectoryName(string path)
        {
            // Yields null for a root such as "C:\", so callers walking up the tree can stop on
            // null.
            return System.IO.Path.GetDirectoryName(path);
        }

        /// <inheritdoc/>
        public string PathCombine(string path1, string path2)
        {
            return System.IO.Path.Combine(path1, path2);
        }

        /// <inheritdoc/>
        public bool IsPathRooted(string path)
        {
            return System.IO.Path.IsPathRooted(path);
        }

        /// <inheritdoc/>
        public string GetFullPath(string path)
        {
            // A relative path is resolved against the process's current working directory, not any
            // library root.
            return System.IO.Path.GetFullPath(path);
        }

        /// <inheritdoc/>
        public string GetFileName(string path)
        {
            return System.IO.Path.GetFileName(path);
        }

        /// <inheritdoc/>
        public void FileCopy(string source, string destination)
        {
            // The two-argument overload never overwrites: it throws IOException if destination
            // already exists.
            System.IO.File.Copy(source, destination);
        }

        /// <inheritdoc/>
        public bool FileExists(string path)
        {
            return System.IO.File.Exists(path);
        }

        /// <inheritdoc/>
        public FileAttributes FileGetAttributes(string path)
        {
            return System.IO.File.GetAttributes(path);
        }

        /// <inheritdoc/>
        public void FileSetAttributes(string path, FileAttributes attributes)
        {
            System.IO.File.SetAttributes(path, attributes);
        }

        /// <inheritdoc/>
        public FileAttributes GetDirectoryAttributes(string path)
        {
            var directoryInfo = new DirectoryInfo(path);
            return directoryInfo.Attributes;
        }

        /// <inheritdoc/>
        public void SetDirectoryAttribute(string path, FileAttributes attribute)
        {
            var directoryInfo = new DirectoryInfo(path);
            directoryInfo.Attributes = directoryInfo.Attributes & attribute;
        }

        /// <inheritdoc/>
        public string[] GetAllPaths(string path, string searchPattern, SearchOption searchOption)
        {
            // Matches files and subdirectories alike; SearchOption.AllDirectories walks the whole
            // tree, and each entry is returned as its full path.
            var directoryInfo = new DirectoryInfo(path);
            return directoryInfo.GetFileSystemInfos(searchPattern, searchOption).Select(x => x.FullName).ToArray();
        }
    }
}
