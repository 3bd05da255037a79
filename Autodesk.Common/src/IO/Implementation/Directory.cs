using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;
using Autodesk.Common.Logging;
using DeleteFilterResult = Autodesk.Common.IO.Directory.DeleteFilterResult;

namespace Autodesk.Common.IO.Implementation
{
    /// <summary>
    /// Class for performing common directory operations.
    /// </summary>
    public sealed class Directory : IDirectory
    {
        /// <summary>
        /// Cached once and used by the last check in IsValidRelativePath, which rejects any path
        /// holding one of these characters.
        /// </summary>
        private static readonly char[] InvalidCharsForRelativePaths = System.IO.Path.GetInvalidPathChars();

        /// <summary>
        /// Classic path length limit. IsDescendentOf appends a trailing separator to the candidate
        /// only while the result stays under this length.
        /// </summary>
        private const int MaxPath = 260;
        private static readonly char[] BackSlash = {System.IO.Path.DirectorySeparatorChar};

        /// <summary>
        /// Initializes a new instance of the <see cref="Directory"/> class.
        /// </summary>
        /// <param name="fs">File system to use.</param>
        public Directory(IFileSystem fs)
        {
            // A null file system is rejected here, so every member below can use _fs without
            // checking it.
            _fs = fs ?? throw new ArgumentNullException(nameof(fs));
        }

        public string AssemblyDirectory
        {
            get
            {
                // CodeBase is a file URI, so spaces and other characters come back escaped.
                // UnescapeDataString turns "%20" back into a space before the folder is taken.
                UriBuilder uriBuilder = new UriBuilder(new Uri(Assembly.GetExecutingAssembly().CodeBase));
                string path = Uri.UnescapeDataString(uriBuilder.Path);
                return _fs.PathGetDirectoryName(path);
			}
        }

        /// <summary>
        /// Returns the relative path of a full path based on a root path.
        /// </summary>
        /// <param name="root">The root path.</param>
        /// <param name="fullPath">The full path.</param>
        /// <param name="mappings">The mappings between source and destination directories to use when creating the relative path.</param>
        /// <param name="pathRelativeTo">The path relative to which source paths are interpreted. If a mapping path is relative, it is interpreted relative to this path.</param>
        /// <param name="mappingsWereUsed">When the method returns, indicates if mappings were used to create the relative path.</param>
        /// <param name="maxPathLength">The maximum allowed length in characters of the result.</param>
        /// <returns>The relative path.</returns>
        public string RelativePathFromFullPath(string root, string fullPath, IEnumerable<Mapping<string, string>> mappings, RelativePath pathRelativeTo, out bool mappingsWereUsed, int maxPathLength)
        {
            // The Try variant returns null when neither the root nor any mapping applies. This
            // overload turns that into an exception naming fullPath.
            return TryGetRelativePathFromFullPath(root, fullPath, mappings, pathRelativeTo, out mappingsWereUsed, maxPathLength) ?? throw new ArgumentOutOfRangeException(nameof(fullPath));
        }

        /// <summary>
        /// Returns the relative path of a full path based on a root path.
        /// </summary>
        /// <param name="root">The root path.</param>
        /// <param name="fullPath">The full path.</param>
        /// <param name="mappings">The mappings between source and destination directories to use when creating the relative path.</param>
        /// <param name="maxPathLength">The maximum allowed length in characters of the result, or zero to indicate unlimited length.</param>
        /// <returns>The relative path.</returns>
        public string RelativePathFromFullPath(string root, string fullPath, IEnumerable<Mapping<string,string>> mappings, int maxPathLength) {
            // An empty RelativePath means mapping destinations are combined with nothing in front.
            // Whether mappings were used is discarded.
            return RelativePathFromFullPath(root, fullPath, mappings, new RelativePath(""), out _, maxPathLength);
        }

        /// <summary>
        /// Returns the relative path of a full path based on a root path.
        /// </summary>
        /// <param name="root">The root path.</param>
        /// <param name="fullPath">The full path.</param>
        /// <returns>The relative path.</returns>
        public string RelativePathFromFullPath(string root, string fullPath)
        {
            // With no mappings, only paths under root resolve; anything else throws. A zero limit
            // keeps every mapped remainder whole.
            return RelativePathFromFullPath(root, fullPath, null, 0);
        }

        /// <summary>
        /// Returns "" when fullPath is the root itself, the part after root when fullPath is under
        /// it, or a mapped path. Returns null when none of these applies. Blank root or fullPath
        /// and a null pathRelativeTo throw.
        /// </summary>
        public string TryGetRelativePathFromFullPath(string root, string fullPath, IEnumerable<Mapping<string, string>> mappings, RelativePath pathRelativeTo, out bool mappingsWereUsed, int maxPathLength)
        {
            if (string.IsNullOrWhiteSpace(root))
            {
                throw new ArgumentNullException(nameof(root));
            }

            if (string.IsNullOrWhiteSpace(fullPath))
            {
                throw new ArgumentNullException(nameof(fullPath));
            }

            if (pathRelativeTo == null)
            {
                throw new ArgumentNullException(nameof(pathRelativeTo));
            }

            string delimiter = System.IO.Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture);
            string path = string.Empty;
            mappingsWereUsed = false;

            // These trimmed copies serve only the equality test, so "C:\a\" and "C:\a" both count
            // as the root itself.
            string parsedRoot = root.TrimEnd(System.IO.Path.DirectorySeparatorChar); 
            string parsedFullPath = fullPath.TrimEnd(System.IO.Path.DirectorySeparatorChar);

            // The trailing separator makes the prefix test match whole folder names: root "C:\a"
            // matches "C:\a\x" but not "C:\ab\x".
            if (!root.EndsWith(delimiter, true, CultureInfo.InvariantCulture))
            {
                root += delimiter;
            }

            if (parsedFullPath.Equals(parsedRoot, StringComparison.OrdinalIgnoreCase))
            {
                path = string.Empty;
            }
            else if (fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                // Example: root "C:\a\" and fullPath "C:\a\b\c.txt" give "b\c.txt".
                path = fullPath.Remove(0, root.Length);
            }
            else if (mappings != null && mappings.Any())
            {
                // The first mapping whose source prefixes fullPath wins through the break below. A
                // "*" mapping sets a result but does not stop the loop, so a later matching
                // mapping still replaces it.
                foreach (Mapping<string, string> mapping in mappings)
                {
                    string relativeSource = Trim(mapping.Source, delimiter);
                    bool isAllFilesAndSubFolderMapping = relativeSource.Equals("*", StringComparison.OrdinalIgnoreCase);
                    if (!isAllFilesAndSubFolderMapping)
                    {
                        // As with root, the separator keeps source "C:\src" from matching
                        // "C:\src2\x".
                        relativeSource = relativeSource + delimiter;
                    }
                    string relativeDestination = Trim(mapping.Destination, delimiter);
                    if (fullPath.StartsWith(relativeSource, StringComparison.OrdinalIgnoreCase))
                    {
                        string remainingPath = fullPath.Remove(0, relativeSource.Length);
                        path = TryShortenPathWithMappings(remainingPath, pathRelativeTo, relativeDestination, delimiter, maxPathLength);
                        mappingsWereUsed = true;
                        break;
                    }

                    if (isAllFilesAndSubFolderMapping)
                    {
                        // For "*", the user profile and the path root are both stripped. The
                        // remainder goes under the destination: "D:\data\a.txt" becomes
                        // "data\a.txt" placed under the destination.
                        string remainingPath = RemovePathRoot(fullPath);
                        path = TryShortenPathWithMappings(remainingPath, pathRelativeTo, relativeDestination, delimiter, maxPathLength);
                        mappingsWereUsed = true;
                    }
                }

                // Mappings were given but none applied, so the path cannot be made relative.
                if (!mappingsWereUsed)
                {
                    return null;
                }

            }
            else
            {
                return null;
            }

            if (path.StartsWith(delimiter, StringComparison.OrdinalIgnoreCase))
            {
                path = path.Remove(0, delimiter.Length);
            }

            // From here the result never starts or ends with a separator.
            path = path.Trim(System.IO.Path.DirectorySeparatorChar);
            return path;
        }

        public string TryGetRelativePathFromFullPath(string root, string fullPath, IEnumerable<Mapping<string, string>> mappings, int maxPathLength)
        {
            return TryGetRelativePathFromFullPath(root, fullPath, mappings, new RelativePath(""), out bool _, maxPathLength);
        }

        /// <summary>
        /// The destination prefix is always kept whole; only the leading folders of the remainder
        /// are dropped to fit. Example: destination "out" gives the prefix "out\" (4 characters).
        /// With a limit of 12, the remainder gets 8. "a\b\file.txt" loses "a" and then "b", leaving
        /// "file.txt".
        /// </summary>
        private string TryShortenPathWithMappings(string path, RelativePath pathRelativeTo, string mappingRelativePath, string delimiter, int maxPathLength)
        {
                string shortenedRelativePath = System.IO.Path.Combine(pathRelativeTo.Value, mappingRelativePath);
                if (!shortenedRelativePath.EndsWith(delimiter, StringComparison.OrdinalIgnoreCase))
                {
                    shortenedRelativePath = shortenedRelativePath + delimiter;
                }
                string shortenedPathRemainder = path;
                                               
                int relativePathLength = shortenedRelativePath.Length;
                // When the prefix alone reaches the limit, and always when maxPathLength is 0, the
                // remainder is kept unshortened.
                if (relativePathLength <= maxPathLength)
                {
                    int remainingMaxPathLength = maxPathLength - relativePathLength;
                    shortenedPathRemainder = TryShortenPath(path, remainingMaxPathLength);
                }

                return _fs.PathCombine(shortenedRelativePath, shortenedPathRemainder);
        }

        /// <summary>
        /// Removes at most one delimiter from each end, unlike string.Trim, which removes all of
        /// them.
        /// </summary>
        private string Trim(string stringToTrim, string delimiter)
        {
            if (stringToTrim.StartsWith(delimiter, StringComparison.OrdinalIgnoreCase))
            {
                stringToTrim = stringToTrim.Remove(0, delimiter.Length);
            }

            if (stringToTrim.EndsWith(delimiter, StringComparison.OrdinalIgnoreCase))
            {
                stringToTrim = stringToTrim.Substring(0, stringToTrim.Length - delimiter.Length);
            }

            return stringToTrim;
        }

        /// <summary>
        /// Determines if the candidate file or folder path is a descendent of the parent folder path.
        /// </summary>
        /// <param name="candidateFileOrFolder">The path to the file or folder to test for descendency of the parent.</param>
        /// <param name="parentFolder">The parent folder.</param>
        /// <returns>True if the candidate is a descendent of the parent, false otherwise.</returns>
        public bool IsDescendentOf(string candidateFileOrFolder, string parentFolder)
        {
            // Whether environment variables are expanded comes from the IOSettings default.
            return IsDescendentOf(candidateFileOrFolder, parentFolder, IOSettings.DirectoryIsDescendentOfDefaultForExpandEnvironmentVariables);
        }

        /// <summary>
        /// Determines if the candidate file or folder path is a descendent of the parent folder path.
        /// </summary>
        /// <param name="candidateFileOrFolder">The path to the file or folder to test for descendancy of the parent.</param>
        /// <param name="parentFolder">The parent folder.</param>
        /// <param name="expandEnvironmentVariablesInPaths">True if environment variables should be expanded in the paths being compared, false otherwise.</param>
        /// <returns>True if the candidate is a descendent of the parent, false otherwise.</returns>
        public bool IsDescendentOf(string candidateFileOrFolder, string parentFolder, bool expandEnvironmentVariablesInPaths)
        {
            if (candidateFileOrFolder == null)
                throw new ArgumentNullException(nameof(candidateFileOrFolder));
            if (parentFolder == null)
                throw new ArgumentNullException(nameof(parentFolder));

            string candidate = expandEnvironmentVariablesInPaths ? Environment.ExpandEnvironmentVariables(candidateFileOrFolder) : candidateFileOrFolder;
            string parent = expandEnvironmentVariablesInPaths ? Environment.ExpandEnvironmentVariables(parentFolder) : parentFolder;

            if (!_fs.IsPathRooted(candidate))
                throw new ArgumentException("path must be rooted", nameof(candidateFileOrFolder));
            if (!_fs.IsPathRooted(candidate))
                throw new ArgumentException("path must be rooted", nameof(parentFolder));

            // Trailing separators are removed first, so the separator appended below is the only
            // one.
            candidate = candidate.TrimEnd(BackSlash);
            parent = parent.TrimEnd(BackSlash);

            //Checks if the adding another / won't go over the max path length, adds a / to be sure the candidate is definitely not a sibling of the parent (e.g. C:\temp3 is not a descendent 
            //of C:\temp but C:\temp\3 is but if there already is a / at the end of a path we're good as is.
            if (candidate.Length + 1 < MaxPath)
            {
                candidate = candidate + System.IO.Path.DirectorySeparatorChar;
            }

            // The parent always ends in a separator, so "C:\temp" cannot match the sibling
            // "C:\temp3".
            parent = parent + System.IO.Path.DirectorySeparatorChar;

            //get the full path after calling getfullpath (which will normalize the path)
            candidate = this.GetFullPathChecked(candidate, candidateFileOrFolder);
            parent = this.GetFullPathChecked(parent, parentFolder);

            // The Equals test excludes the folder itself: "C:\temp" is not a descendent of
            // "C:\temp".
            return candidate.StartsWith(parent, StringComparison.OrdinalIgnoreCase) &&
                   !candidate.Equals(parent, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Drops leading segments until the length fits or one segment is left. The last segment is
        /// never cut, so the result can still exceed maxPathLength. A negative limit throws.
        /// </summary>
        internal string TryShortenPath(string path, int maxPathLength)
        {
            if (maxPathLength < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(maxPathLength)); 
            }

            if (path.Length > maxPathLength)
            {
                string delimiter = System.IO.Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture);
                string[] sections = path.Split(new[] { delimiter }, StringSplitOptions.None);
                int size = path.Length;
                while (size > maxPathLength)
                {
                    if (sections.Length == 1)
                    {
                        break;
                    }

                    // Only the segment's characters are subtracted, not its separator, so the
                    // tracked size stays above the real joined length.
                    size -= sections[0].Length;
                    sections = sections.Skip(1).ToArray();
                }

                path = string.Join(delimiter, sections);
            }

            return path;
        }

        /// <summary>
        /// The user profile prefix is removed first, then the drive or UNC root. Example:
        /// "&lt;profile&gt;\Docs\a.txt" becomes "Docs\a.txt".
        /// </summary>
        public string RemovePathRoot(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            string newPath = path;
            string userProfilePath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            if (newPath.StartsWith(userProfilePath, StringComparison.OrdinalIgnoreCase))
            {
                newPath = newPath.Remove(0, userProfilePath.Length).TrimStart(System.IO.Path.DirectorySeparatorChar);
            }

            if (_fs.IsPathRooted(newPath))
            {
                string root = _fs.PathGetPathRoot(newPath);
                int rootIndex = newPath.IndexOf(root, StringComparison.OrdinalIgnoreCase);
                if (rootIndex >= 0)
                {
                    newPath = newPath.Remove(0, rootIndex + root.Length).TrimStart(System.IO.Path.DirectorySeparatorChar);
                }
            }

            return newPath;
        }

        /// <summary>
        /// Get the destination path.
        /// </summary>
        /// <param name="sourcePath">Source path.</param>
        /// <param name="defaultLocation">Default path.</param>
        /// <param name="mappings">Path mappings to potentially use for modifying source paths.</param>
        /// <returns>The resulting path after applying mappings or the default path.</returns>
        public RelativePath RelativePathFromRelativePath(RelativePath sourcePath, RelativePath defaultLocation, IEnumerable<Mapping<string,string>> mappings)
        {
            // An empty source counts as missing, as does null.
            if (sourcePath == null || string.IsNullOrEmpty(sourcePath.Value))
            {
                throw new ArgumentNullException(nameof(sourcePath));
            }
            if (defaultLocation == null )
            {
                throw new ArgumentNullException(nameof(defaultLocation));
            }

            if (mappings == null)
            {
                mappings = Enumerable.Empty<Mapping<string, string>>();
            }
            RelativePath destinationPath = null;

            foreach (Mapping<string, string> mapping in mappings)
            {
                RelativePath mappingDestination = new RelativePath(mapping.Destination);
                RelativePath mappingSource = new RelativePath(mapping.Source);
                bool isAllFilesAndSubFolderMapping = mappingSource.Value.Equals("*", StringComparison.OrdinalIgnoreCase);

                // We don't start with getting the full path because that would resolve the path 
                // relative to the hosting application. We will handle the relative nature of the
                // paths ourselves. 
                if (sourcePath.IsDescendentOf(mappingSource))
                {
                    // The +1 skips the separator after the source prefix. Example: source "src",
                    // path "src\a\b" and destination "dst" give "dst\a\b".
                    destinationPath = new RelativePath(_fs.PathCombine(mappingDestination.Value, sourcePath.Value.Remove(0, mappingSource.Value.Length + 1)));
                    break;
                }

                // A "*" source takes any path not matched earlier. The break means mappings after
                // it are never consulted.
                if (isAllFilesAndSubFolderMapping)
                {
                    destinationPath = new RelativePath(_fs.PathCombine(mappingDestination.Value, sourcePath.Value));
                    break;
                }
            }

            if (destinationPath == null)
            {
                // We don't start with getting the full path because the handling of empty paths and
                // parent directory relative paths can't be done by the File.GetFullPath(...) method.
                // It will make things work but in the wrong way.
                if (string.IsNullOrEmpty(defaultLocation.Value))
                {
                    // With no default location, the source comes back as the same instance.
                    destinationPath = sourcePath;
                }
                else
                {
                    destinationPath = new RelativePath(_fs.PathCombine(defaultLocation.Value, sourcePath.Value));
                }
            }

            return destinationPath;
        }

        /// <summary>
        /// Determines whether it is safe to resolve the relative path to the full path using the relative path.
        /// </summary>
        /// <param name="path">The path to test.</param>
        /// <returns>True if the path is safe and false otherwise.</returns>
        public bool IsValidRelativePath(string path)
        {
            if (path == null)
            {
                return false;
            }

            string newPath = path;

            // We want to fail early for UNC based paths. It is not a good idea to let relative paths
            // get converted to UNC based paths through the Path.GetPath(...) method. 
            if (newPath.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (newPath.StartsWith(@"//", StringComparison.OrdinalIgnoreCase))
            {
                // To prevent the Path.GetPath(...) from resolving it as UNC path we will trim
                // the first forward slash. With the forward slash removed we know that it will be
                // resolved to a relative path.
                newPath = newPath.Substring(1);
            }

            if (newPath.StartsWith(@"\", StringComparison.OrdinalIgnoreCase))
            {
                // We trim the leading backslash so that the path is
                // resolved to a relative path.
                newPath = newPath.Substring(1);
            }

            // Starting a relative path with double dot ('..') means that we want to move up at least
            // one directory, so we fail. 
            if (newPath.StartsWith(@"..", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // The Path.GetPath(...) works in some strange ways for relative paths that contain
            // parent directories references. It removes the file name. The resulting path will
            // be resolved to the wrong path, so we fail.
            if (newPath.IndexOf('.') >= 0 && newPath.Contains(@".."))
            {
                // Both separator kinds are normalised. Each ".." segment lowers the depth, "."
                // segments are skipped, and every other segment raises it. Example: "a\..\..\b"
                // runs 1, 0, -1 and returns false.
                string[] parts = newPath.Replace('/', '\\').Split('\\');
                int depth = 0;
                foreach (string part in parts)
                {
                    if (part == ".")
                    {
                        continue;
                    }

                    if (part.StartsWith(@"..", StringComparison.OrdinalIgnoreCase) ||
                        part.EndsWith(@"..", StringComparison.OrdinalIgnoreCase))
                    {
                        depth--;
                    }
                    else
                    {
                        depth++;
                    }

                    if (depth < 0)
                    {
                        return false;
                    }
                }
            }

            return newPath.IndexOfAny(InvalidCharsForRelativePaths) < 0;
        }

        /// <summary>
        /// Returns true on success. IOException and UnauthorizedAccessException are logged when a
        /// logger is given and turned into false. All other exceptions propagate.
        /// </summary>
        private bool DoIoAction(Action action, ILogger logger, string scope)
        {
            try
            {
                action();
                return true;
            }
            catch (IOException ex)
            {
                // Only an exact FileLoadException is rethrown; types derived from it are logged
                // like any other IOException.
                if (ex.GetType() == typeof(FileLoadException))
                {
                    throw;
                }

                if (logger != null)
                {
                    logger.Log(
                        LogType.Warning,
                        null,
                        null,
                        ex,
                        "IOException during " + scope);
                }

                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                if (logger != null)
                {
                    logger.Log(
                        LogType.Error,
                        null,
                        null,
                        ex,
                        "UnauthorizedAccessException during " + scope);
                }
                return false;
            }
        }

        /// <summary>
        /// The caller's member name becomes the scope text in the log message.
        /// </summary>
        internal bool FileDelete(string path, bool sendToRecycleBin, ILogger logger, [CallerMemberName] string callerMemberName = "")
        {
            return DoIoAction(
                () =>
                {
                    // The read-only flag is cleared first, because deleting a read-only file fails
                    // with an access error. XOR clears only that bit, since it is known to be set.
                    FileAttributes attributes = _fs.FileGetAttributes(path);
                    if (attributes.HasFlag(FileAttributes.ReadOnly))
                    {
                        _fs.FileSetAttributes(path, attributes ^ FileAttributes.ReadOnly);
                    }

                    if (sendToRecycleBin)
                    {
                        File.SilentRecycle(path);
                    }
                    else
                    {
                        _fs.FileDelete(path);
                    }
                },
                logger,
                callerMemberName);
        }

        private bool DirectoryDelete(string path, ILogger logger, [CallerMemberName] string callerMemberName = "")
        {
            return DoIoAction(
                () =>
                {
                    FileAttributes attributes = _fs.GetDirectoryAttributes(path);
                    if (attributes.HasFlag(FileAttributes.ReadOnly))
                    {
                        _fs.SetDirectoryAttribute(path, ~FileAttributes.ReadOnly);
                    }

                    _fs.DirectoryDelete(path);
                },
                logger,
                callerMemberName);
        }

        /// <summary>
        /// Deletes the directory with the given path. Any read-only file contained within the directory will be deleted.
        /// Will not send files to the recycle bin.
        /// </summary>
        /// <param name="path">Directory to delete.</param>
        /// See also <see cref="DeleteDirectoryWithReadOnlyFiles(string, bool, bool, Func{string, HashSet{string}, object, DeleteFilterResult}, object, HashSet{string}, ILogger)"/>
        public void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive)
        {
            this.DeleteDirectoryWithReadOnlyFiles(path, recursive, false, null);
        }

        public void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, ILogger logger)
        {
            this.DeleteDirectoryWithReadOnlyFiles(path, recursive, false, logger);
        }

        /// <summary>
        /// Deletes the directory with the given path. Any read-only file contained within the directory will be deleted.
        /// Will not send files to the recycle bin.
        /// </summary>
        /// <param name="path">Directory to delete.</param>
        /// <param name="recursive">True if contents should be recursively deleted.</param>
        /// <param name="contentsOnly">True if the directory itself should not be deleted as opposed to the contents within the folder.</param>
        /// See also <see cref="DeleteDirectoryWithReadOnlyFiles(string, bool, bool, Func{string, HashSet{string}, object, DeleteFilterResult}, object, HashSet{string}, ILogger)"/>
        public void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly)
        {
            this.DeleteDirectoryWithReadOnlyFiles(path, recursive, contentsOnly, null);
        }

        /// <summary>
        /// Deletes the directory with the given path. Any read-only file contained within the directory will be deleted.
        /// Will not send files to the recycle bin.
        /// </summary>
        /// <param name="path">Directory to delete.</param>
        /// <param name="recursive">True if contents should be recursively deleted.</param>
        /// <param name="contentsOnly">True if the directory itself should not be deleted as opposed to the contents within the folder.</param>
        /// <param name="logger">Logger for onscreen status.</param>
        /// See also <see cref="DeleteDirectoryWithReadOnlyFiles(string, bool, bool, Func{string, HashSet{string}, object, DeleteFilterResult}, object, HashSet{string}, ILogger)"/>
        public void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly, ILogger logger)
        {
            this.DeleteDirectoryWithReadOnlyFiles(path, recursive, contentsOnly, null, null, null, logger);
        }

        public void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly, Func<string, HashSet<string>, object,DeleteFilterResult> okToDeleteFilter, object callbackData, HashSet<string> filesNotDeleted)
        {
            this.DeleteDirectoryWithReadOnlyFiles(path, recursive, contentsOnly, okToDeleteFilter, callbackData, filesNotDeleted, logger: null);
        }

        /// <summary>
        /// Deletes the directory with the given path. Any read-only file contained within the directory will be deleted.
        /// Will not send files to the recycle bin.
        /// </summary>
        /// <param name="path">Directory to delete.</param>
        /// <param name="recursive">True if contents should be recursively deleted.</param>
        /// <param name="contentsOnly">True if the directory itself should not be deleted as opposed to the contents within the folder.</param>
        /// <param name="okToDeleteFilter">
        /// If this parameter is not null, this function is called for each file that is to be deleted.
        /// It should return true if the file should be deleted, false if it should not, and SendToRecycleBin if deletion should be performed by
        /// sending the file to the recycle bin instead of permanently deleting it.
        /// </param>
        /// <param name="callbackData">Data to be passed to filter.</param>
        /// <param name="filesNotDeleted">The names of each file that was not deleted.</param>
        /// <param name="logger">Logger for onscreen status.</param>
        public void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly, Func<string, HashSet<string>, object, DeleteFilterResult> okToDeleteFilter, object callbackData, HashSet<string> filesNotDeleted, ILogger logger)
        {
            // One set is shared through the whole recursion. A caller passing its own set sees
            // every path that was kept.
            if (filesNotDeleted == null)
            {
                filesNotDeleted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            }

            // A missing directory is a no-op, not an error.
            if (!_fs.DirectoryExists(path))
            {
                return;
            }

            try
            {
                foreach (var file in _fs.DirectoryGetFiles(path))
                {
                    bool sendToRecycleBin = false;
                    if (okToDeleteFilter != null)
                    {
                        // The filter sees the running set of kept paths, so it can base decisions
                        // on earlier results.
                        DeleteFilterResult result = okToDeleteFilter(file, filesNotDeleted, callbackData);
                        if (result == DeleteFilterResult.DoNotDelete)
                        {
                            filesNotDeleted.Add(file);
                            continue;
                        }
                        else if (result == DeleteFilterResult.SendToRecycleBin)
                        {
                            sendToRecycleBin = true;
                        }
                    }

                    if (!FileDelete(file, sendToRecycleBin, logger))
                    {
                        filesNotDeleted.Add(file);
                    }
                }

                // Existence is checked again because the file pass or the filter may have removed
                // the folder.
                if (recursive && _fs.DirectoryExists(path))
                {
                    var subFolders = _fs.DirectoryGetDirectories(path);
                    foreach (var folder in subFolders)
                    {
                        // Subfolders are always deleted themselves (contentsOnly false), even when
                        // only the top folder's contents were requested.
                        this.DeleteDirectoryWithReadOnlyFiles(folder, recursive, false, okToDeleteFilter, callbackData, filesNotDeleted, logger);
                    }
                }

                // A folder is removed only when no recorded path starts with its path; any kept
                // file below keeps every ancestor.
                if (!contentsOnly && !filesNotDeleted.Any(f => f.StartsWith(path, StringComparison.OrdinalIgnoreCase)))
                {
                    if (!this.DirectoryDelete(path, logger))
                    {
                        filesNotDeleted.Add(path);
                    }
                }
                else if (!contentsOnly)
                {
                    // The kept folder is recorded too, so its parents also remain.
                    filesNotDeleted.Add(path);
                }
            }
            catch (DirectoryNotFoundException ex)
            {
                // We are OK with this and we just log it.
                if (logger != null)
                {
                    logger.Log(
                        LogType.Debug,
                        null,
                        null,
                        ex,
                        "DirectoryNotFoundException during DeleteDirectoryWithReadOnlyFiles");
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                if (logger != null)
                {
                    logger.Log(
                        LogType.Error,
                        null,
                        null,
                        ex,
                        "UnauthorizedAccessException during DeleteDirectoryWithReadOnlyFiles");
                }
            }
        }

        /// <summary>
        /// Normalizes the path so that equality comparisons between different paths that point to the same resource evaluate to true.
        /// </summary>
        /// <param name="path">The path to normalize.</param>
        /// <returns>The normalized path.</returns>
        public string NormalizePath(string path)
        {
            if (path == null)
                throw new ArgumentNullException(nameof(path));

            // Example: "c:\Temp\" becomes "C:\TEMP". Both separator kinds are trimmed and case is
            // folded, so comparisons ignore case and trailing slashes.
            return _fs.GetFullPath(path).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar).ToUpperInvariant();
        }

        /// <summary>
        /// Copies one directory to another.
        /// </summary>
        /// <param name="sourcePath">Full path to the folder to copy.</param>
        /// <param name="destinationPath">Full path to the folder to copy to.</param>
        public void CopyDirectory(string sourcePath, string destinationPath)
        {
            // CreateDirectory does nothing if the folder already exists, so copying into an
            // existing folder is allowed.
            System.IO.Directory.CreateDirectory(destinationPath);

            foreach (var file in _fs.DirectoryGetFiles(sourcePath))
            {
                var destFile = _fs.PathCombine(destinationPath, _fs.GetFileName(file));
                _fs.FileCopy(file, destFile);
            }

            foreach (var subDir in _fs.DirectoryGetDirectories(sourcePath))
            {
                var destDir = _fs.PathCombine(destinationPath, _fs.GetFileName(subDir));
                this.CopyDirectory(subDir, destDir);
            }
        }

        public bool IsDirectoryEmpty(string path)
        {
            // Files are listed first; the folder listing runs only when there are no files.
            return _fs.DirectoryGetFiles(path).Length == 0 && _fs.DirectoryGetDirectories(path).Length == 0;
        }

        public DriveType GetPathDriveType(string path)
        {
            // FileInfo resolves a relative path against the current directory. The root, such as
            // "C:\", is then compared with DriveInfo.Name. With no matching drive, for example a
            // UNC share, the result is Unknown.
            FileInfo fileInfo = new System.IO.FileInfo(path);
            string driveName = _fs.PathGetPathRoot(fileInfo.FullName);
            DriveInfo drive = Array.Find(System.IO.DriveInfo.GetDrives(),
                driveInfo => driveInfo.Name.Equals(driveName, StringComparison.OrdinalIgnoreCase));
            return drive?.DriveType ?? DriveType.Unknown;
        }

        private readonly IFileSystem _fs;
        /// <summary>
        /// Only NotSupportedException and SecurityException are wrapped, with both paths in the
        /// message; other GetFullPath exceptions propagate unchanged.
        /// </summary>
        private string GetFullPathChecked(string path, string originalPath)
        {
            try
            {
                return _fs.GetFullPath(path);
            }
            catch (Exception e) when (e is NotSupportedException || e is SecurityException)
            {
                throw new InvalidOperationException($"Unexpected Path.GetFullPath exception.  Path: {path} Original Path: {originalPath}", e);
            }
        }
    }
}
