using Autodesk.Common.Logging;
using Autodesk.Common.IO.Implementation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace Autodesk.Common.IO
{
    /// <summary>
    /// This class is designed as a facade API abstraction over System.IO.Directory.  This
    /// class was created to make it easier to unit test non-I/O code that interacts with
    /// directories and to expand the capabilities offered by System.IO.Directory.  System.IO
    /// wasn't designed for testability and has some design decisions (i.e. - note that
    /// DeleteDirectoryWithReadOnlyFiles(...) says read-ONLY, not read-WRITE)
    /// that we don't agree with so we designed our own methods that are testable.
    /// </summary>
    public static class Directory
    {
        /// <summary>
        /// One shared instance over the real file system. Every static member here forwards to it.
        /// </summary>
        private static Implementation.Directory _instance = new Implementation.Directory(new FileSystem());

        /// <summary>
        /// Gets the assembly location of the process without the 'file:///' prefix.
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                return _instance.AssemblyDirectory;
            }
        }

        /// <summary>
        /// Returns a relative path from a full path.
        /// </summary>
        /// <param name="root">Root.</param>
        /// <param name="fullPath">Full path.</param>
        /// <param name="mappings">Directory mappings.</param>
        /// <param name="pathRelativeTo">If true, path is relative to the last directory in the root.</param>
        /// <param name="mappingsWereUsed">Set to true if mappings were needed to find relative version of path.</param>
        /// <param name="maxPathLength">Max path length in characters.</param>
        /// <returns>Path relative to root.</returns>
        [CLSCompliant(false)]
        public static string RelativePathFromFullPath(string root, string fullPath, IEnumerable<Mapping<string, string>> mappings, RelativePath pathRelativeTo, out bool mappingsWereUsed, int maxPathLength)
        {
            return _instance.RelativePathFromFullPath(root, fullPath, mappings, pathRelativeTo, out mappingsWereUsed, maxPathLength);
        }

        /// <summary>
        /// Returns a relative path from a full path.
        /// </summary>
        /// <param name="root">Root dir.</param>
        /// <param name="fullPath">Full path with root dir.</param>
        /// <param name="mappings">Directory mappings.</param>
        /// <param name="maxPathLength">Max path length in characters.</param>
        /// <returns>Path relative to root.</returns>
        public static string RelativePathFromFullPath(string root, string fullPath, IEnumerable<Mapping<string, string>> mappings, int maxPathLength)
        {
            // An empty RelativePath is passed as the default, and the mappings flag is thrown
            // away.
            return _instance.RelativePathFromFullPath(root, fullPath, mappings, new RelativePath(string.Empty), out bool mappingsDontCare, maxPathLength);
        }

        /// <summary>
        /// Returns a relative path from a full path.
        /// </summary>
        /// <param name="root">Root dir.</param>
        /// <param name="fullPath">Full path with root dir.</param>
        /// <returns>Path relative to root.</returns>
        public static string RelativePathFromFullPath(string root, string fullPath)
        {
            // Passes no mappings and 0 as maxPathLength. What 0 means is decided by the
            // implementation.
            return _instance.RelativePathFromFullPath(root, fullPath, null, 0);
        }

        /// <summary>
        /// Returns a path relative to root path.  Will return the original path if not found.
        /// </summary>
        /// <param name="root">Root.</param>
        /// <param name="fullPath">Full path.</param>
        /// <param name="mappings">Directory mappings.</param>
        /// <param name="pathRelativeTo">If true, path is relative to the last directory in the root.</param>
        /// <param name="mappingsWereUsed">Set to true if mappings were needed to find relative version of path.</param>
        /// <param name="maxPathLength">Max path length in characters.</param>
        /// <returns>Path relative to root.</returns>
        [CLSCompliant(false)]
        public static string TryGetRelativePathFromFullPath(string root, string fullPath, IEnumerable<Mapping<string, string>> mappings, RelativePath pathRelativeTo, out bool mappingsWereUsed, int maxPathLength)
        {
            return _instance.TryGetRelativePathFromFullPath(root, fullPath, mappings, pathRelativeTo, out mappingsWereUsed, maxPathLength);
        }

        /// <summary>
        /// Returns a path relative to root path.  Will return the original path if not found.
        /// </summary>
        /// <param name="root">Root.</param>
        /// <param name="fullPath">Full path.</param>
        /// <param name="mappings">Directory mappings.</param>
        /// <param name="maxPathLength">Max path length in characters.</param>
        /// <returns>Path relative to root.</returns>
        public static string TryGetRelativePathFromFullPath(string root, string fullPath, IEnumerable<Mapping<string, string>> mappings, int maxPathLength)
        {
            // Same defaults as the four-argument RelativePathFromFullPath.
            return _instance.TryGetRelativePathFromFullPath(root, fullPath, mappings, new RelativePath(string.Empty), out bool mappingsDontCare, maxPathLength);
        }

        /// <summary>
        /// Returns true if candidateFileOrFolder is a descendent of parentFolder
        /// </summary>
        /// <param name="candidateFileOrFolder">The file/folder to test</param>
        /// <param name="parentFolder">The parent folder</param>
        /// <returns>True if candidateFileOrFolder is a descendent of parentFolder</returns>
        public static bool IsDescendentOf(string candidateFileOrFolder, string parentFolder)
        {
            return _instance.IsDescendentOf(candidateFileOrFolder, parentFolder);
        }

        /// <summary>
        /// Returns true if candidateFileOrFolder is a descendent of parentFolder
        /// </summary>
        /// <param name="candidateFileOrFolder">The file/folder to test</param>
        /// <param name="parentFolder">The parent folder</param>
        /// <param name="expandEnvironmentVariablesInPaths">Indicates whether this method should expand environment variables before comparison</param>
        /// <returns>True if candidateFileOrFolder is a descendent of parentFolder</returns>
        public static bool IsDescendentOf(string candidateFileOrFolder, string parentFolder, bool expandEnvironmentVariablesInPaths)
        {
            return _instance.IsDescendentOf(candidateFileOrFolder, parentFolder, expandEnvironmentVariablesInPaths);
        }

        /// <summary>
        /// Removes the drive including ':' and leading '\' from the path if present.
        /// </summary>
        /// <param name="path">The path to remote the root drive from.</param>
        /// <returns>The path without a drive letter and leading '\'.</returns>
        public static string RemovePathRoot(string path)
        {
            return _instance.RemovePathRoot(path);
        }

        /// <summary>
        /// Returns a new path relative to a new default location if the path cannot be found
        /// at the source path directory.
        /// </summary>
        /// <param name="sourcePath">The original source path.  It may not exist anymore.</param>
        /// <param name="defaultLocation">The default location to use if the path cannot be found at the source path directory.</param>
        /// <param name="mappings">Directory mappings.</param>
        /// <returns>The path relative to the new location.</returns>
        [CLSCompliant(false)]
        public static RelativePath RelativePathFromRelativePath(RelativePath sourcePath, RelativePath defaultLocation, IEnumerable<Mapping<string, string>> mappings)
        {
            return _instance.RelativePathFromRelativePath(sourcePath, defaultLocation, mappings);
        }

        /// <summary>
        /// Returns whether the specified path is a valid relative path.
        /// </summary>
        public static bool IsValidRelativePath(string path)
        {
            return _instance.IsValidRelativePath(path);
        }

        /// <summary>
        /// Deletes a directory, no matter if the contained files are read-only or not.
        /// </summary>
        /// <param name="path">The directory path.</param>
        /// <param name="recursive">Indicates whether to delete the directory contents recursively.</param>
        public static void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive)
        {
            _instance.DeleteDirectoryWithReadOnlyFiles(path, recursive);
        }

        /// <summary>
        /// Deletes a directory, no matter if the contained files are read-only or not.
        /// </summary>
        /// <param name="path">The directory path.</param>
        /// <param name="recursive">Indicates whether to delete the directory contents recursively.</param>
        /// <param name="logger">Record delete results if not null.</param>
        public static void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, ILogger logger)
        {
            // Deletes the directory itself, not only its contents.
            _instance.DeleteDirectoryWithReadOnlyFiles(path, recursive, contentsOnly: false, logger);
        }

        /// <summary>
        /// Deletes a directory, no matter if the contained files are read-only or not.
        /// </summary>
        /// <param name="path">The directory path.</param>
        /// <param name="recursive">Indicates whether to delete the directory contents recursively.</param>
        /// <param name="contentsOnly">Indicates whether to delete the directory or just its contents</param>
        public static void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly)
        {
            // No logger is passed.
            _instance.DeleteDirectoryWithReadOnlyFiles(path, recursive, contentsOnly, null);
        }

        /// <summary>
        /// Deletes a directory, no matter if the contained files are read-only or not.
        /// </summary>
        /// <param name="path">The directory path.</param>
        /// <param name="recursive">Indicates whether to delete the directory contents recursively.</param>
        /// <param name="contentsOnly">Indicates whether to delete the directory or just its contents</param>
        /// <param name="logger">Record delete results if not null.</param>
        public static void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly, ILogger logger)
        {
            // Passing no filter, no callback data and no failure set leaves the choice per file to
            // the implementation.
            _instance.DeleteDirectoryWithReadOnlyFiles(path, recursive, contentsOnly, null, null, null, logger);
        }

        /// <summary>
        /// Deletes a directory, no matter if the contained files are read-only or not.
        /// </summary>
        /// <param name="path">The directory path.</param>
        /// <param name="recursive">Indicates whether to delete the directory contents recursively.</param>
        /// <param name="contentsOnly">Indicates whether to delete the directory or just its contents</param>
        /// <param name="okToDeleteFilter">The callback action to determine if the target path should be delete permanently or sent to the recycle bin. Param: full fileName</param>
        /// <param name="callbackData">The callback data used by the callback. Defaults to null.</param>
        /// <param name="filesNotDeleted">Filenames that could not be deleted</param>
        public static void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly, Func<string, HashSet<string>, object, DeleteFilterResult> okToDeleteFilter, object callbackData, HashSet<string> filesNotDeleted)
        {
            // Forwards with a null logger.
            DeleteDirectoryWithReadOnlyFiles(path, recursive, contentsOnly, okToDeleteFilter, callbackData, filesNotDeleted, null);
        }

        /// <summary>
        /// Deletes a directory, no matter if the contained files are read-only or not.
        /// </summary>
        /// <param name="path">The directory path.</param>
        /// <param name="recursive">Indicates whether to delete the directory contents recursively.</param>
        /// <param name="contentsOnly">Indicates whether to delete the directory or just its contents</param>
        /// <param name="okToDeleteFilter">The callback action to determine if the target path should be delete permanently or sent to the recycle bin. Param: full fileName</param>
        /// <param name="callbackData">The callback data used by the callback. Defaults to null.</param>
        /// <param name="filesNotDeleted">Filenames that could not be deleted</param>
        /// <param name="logger">Record delete results if not null.</param>
        public static void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly, Func<string, HashSet<string>, object, DeleteFilterResult> okToDeleteFilter, object callbackData, HashSet<string> filesNotDeleted, ILogger logger)
        {
            _instance.DeleteDirectoryWithReadOnlyFiles(path, recursive, contentsOnly, okToDeleteFilter, callbackData, filesNotDeleted, logger);
        }

        /// <summary>
        /// Normalizes a file path. Removes upper case directory characters
        /// </summary>
        /// <remarks>
        /// If the folder on disk is Foo\Bar, this function will return
        /// Foo\Bar, even if "foo\bar" was passed in.
        /// </remarks>
        /// <param name="path">The path to normalize.</param>
        /// <returns>Normalized path (proper capitization of directories)</returns>
        public static string NormalizePath(string path)
        {
            return _instance.NormalizePath(path);
        }

        /// <summary>
        /// Copies a directory from the source path to the destination path.
        /// </summary>
        /// <param name="sourcePath">The path of the directory to copy.</param>
        /// <param name="destinationPath">The path of the directory to copy to. The directory will be created if it does not exist.</param>
        public static void CopyDirectory(string sourcePath, string destinationPath)
        {
            _instance.CopyDirectory(sourcePath, destinationPath);
        }

        /// <summary>
        /// Checks that the path is a valid folder and contains no files or folders.
        /// </summary>
        /// <param name="path">The folder path to check.</param>
        /// <returns>True if the path is valid folder and contains no files or folders. False otherwise.</returns>
        public static bool IsDirectoryEmpty(string path)
        {
            return _instance.IsDirectoryEmpty(path);
        }

        /// <summary>
        /// A wrapper method for retrieving a <see cref="System.IO.DriveType"/> of a specified path.
        /// </summary>
        /// <param name="path">A file path utilized to retrieve the path drive.</param>
        /// <returns>The <see cref="System.IO.DriveType"/> of the specified path.</returns>
        public static DriveType GetPathDriveType(string path)
        {
            return _instance.GetPathDriveType(path);
        }

        /// <summary>
        /// Deletes a file or sends it to the recycle bin.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <param name="sendToRecycleBin">Indicates whether the file is sent to the recycle bin instead of being deleted.</param>
        /// <param name="logger">Record delete results if not null.</param>
        /// <param name="callerMemberName">The name of the calling member.</param>
        /// <returns>Whether the deletion was successful or not.</returns>
        internal static bool FileDelete(string path, bool sendToRecycleBin, ILogger logger, [CallerMemberName] string callerMemberName = "")
        {
            // callerMemberName is filled in by the compiler at the call site, so the
            // implementation can log who asked for the delete.
            return _instance.FileDelete(path, sendToRecycleBin, logger, callerMemberName);
        }

        /// <summary>
        /// Attempts to reduce a full path so that it fits within the given maximum path length.
        /// </summary>
        /// <param name="path">The file path to reduce.</param>
        /// <param name="maxPathLength">Max path length in characters.</param>
        /// <returns>A reduced path to reference a file, even if it doesn't contain the original file name.</returns>
        internal static string TryShortenPath(string path, int maxPathLength)
        {
            // The result may no longer contain the original file name.
            return _instance.TryShortenPath(path, maxPathLength);
        }

        /// <summary>
        /// The expected set of return values from a clientside callback as an indication of what
        /// to do when processing a file when doing a recursive delete of an entire directory
        /// using <see cref="Directory.DeleteDirectoryWithReadOnlyFiles(string,bool,bool,Func{string,HashSet{string},object,Directory.DeleteFilterResult},object,HashSet{string})"/>
        /// </summary>
        public enum DeleteFilterResult
        {
            /// <summary>
            /// The file being processed should be left alone and not deleted.
            /// </summary>
            DoNotDelete,
            /// <summary>
            /// The file being processed should be put in the recycle bin.
            /// </summary>
            SendToRecycleBin,
            /// <summary>
            /// The file being processed should be permanently deleted.
            /// </summary>
            DeletePermanently
        }
    }
}
