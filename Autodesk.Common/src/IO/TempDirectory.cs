using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;

namespace Autodesk.Common.IO
{
    /// <summary>
    /// Creates a temporary directory on entering a scope, and destroys it (if indicated) on disposal.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public sealed class TempDirectory : IDisposable
    {
        /// <summary>
        /// Shared by every instance in the process and only incremented under locker. Two folders
        /// created within the same clock tick still get different names.
        /// </summary>
        private static int _randomizer = 0;
        private static readonly object locker = new object();
        private readonly string _tempDirectoryRoot;
        private readonly bool m_deleteOnDispose;
        private readonly DirectoryInfo _info;

        /// <summary>
        /// Constructor -  If nothing is specified, then create the default named folder (yyyyMMdd-HHmmss-fffff.# where # is the count of temp folders created this session.)
        /// </summary>
        public TempDirectory()
            : this(null)
        {
        }

        /// <summary>
        /// Basic Constructor
        /// </summary>
        /// <param name="commonParentFolderName"> If specifed, create this folder in the user temp directory for everything to lie under. </param>
        public TempDirectory(string commonParentFolderName)
            : this(commonParentFolderName, null)
        {
        }

        /// <summary>
        /// Constructor which gives control over the DateTimeIdentifier portion of the temp directory
        /// </summary>
        /// <param name="commonParentFolderName"> If specifed, create this folder in the user temp directory for everything to lie under. </param>
        /// <param name="folderNamePrefix"> If specified, prefix the generated directory name with this value. </param>
        public TempDirectory(string commonParentFolderName, string folderNamePrefix)
            : this(commonParentFolderName, folderNamePrefix, true)
        {
        }

        /// <summary>
        /// Constructor which lets the user specify whether the directory should be deleted on disposal.
        /// This class will not destroy folders that live outside of the temp directory root.
        /// </summary>
        /// <param name="deleteOnDispose">if true, delete the directory once complete.</param>
        public TempDirectory(bool deleteOnDispose)
            : this(null, null, deleteOnDispose)
        {
        }

        /// <summary>
        /// Constructor can permit deletion of the directory on dispose.
        /// </summary>
        /// <param name="commonParentFolderName"> If specifed, create this folder in the user temp directory for everything to lie under. </param>
        /// <param name="folderNamePrefix"> If specified, prefix the generated directory name with this value. </param>
        /// <param name="deleteOnDispose">if true, delete the directory once complete.</param>
        public TempDirectory(string commonParentFolderName, string folderNamePrefix, bool deleteOnDispose)
            : this(commonParentFolderName, folderNamePrefix, deleteOnDispose, Path.GetTempPath())
        {
        }

        /// <summary>
        /// Uses tempDirectoryRoot instead of the system temp path.
        /// </summary>
        /// <param name="commonParentFolderName"> If specifed, create this folder in tempDirectoryRoot for everything to lie under. </param>
        /// <param name="folderNamePrefix"> If specified, prefix the generated directory name with this value. </param>
        /// <param name="deleteOnDispose">if true, delete the directory once complete.</param>
        /// <param name="tempDirectoryRoot">The root of your temp directories instead of the system temp directory.  Useful for technical debt centered around Path.GetTempPath() being mockable.</param>
        public TempDirectory(string commonParentFolderName, string folderNamePrefix, bool deleteOnDispose, string tempDirectoryRoot)
        {
            // The root is also the prefix that DeleteDirectory requires before it deletes
            // anything, so it cannot be null.
            _tempDirectoryRoot = tempDirectoryRoot ?? throw new ArgumentNullException(nameof(tempDirectoryRoot));

            m_deleteOnDispose = deleteOnDispose;

            string directoryRoot = _tempDirectoryRoot;

            // If caller gave us a valid parent folder name, combine it with the temp root
            if (!string.IsNullOrEmpty(commonParentFolderName))
            {
                // If commonParentFolderName is rooted, Path.Combine discards the temp root. A
                // folder created that way is deletable only if its path still begins with the
                // root.
                directoryRoot = Path.Combine(directoryRoot, commonParentFolderName);
            }

            string dateTimeIdentifier = "";
            /***** BEGIN LOCKING SCOPE ******/
            lock (locker)
            {
                // The name has a timestamp with five fractional-second digits, a dot, then the
                // counter. The third instance in a process with prefix "run" gets
                // "run<timestamp>.3". The counter only separates instances within one process.
                dateTimeIdentifier = DateTime.Now.ToString("yyyyMMdd-HHmmss-fffff.", CultureInfo.InvariantCulture) + (++_randomizer).ToString(CultureInfo.InvariantCulture);
            }
            /***** END LOCKING SCOPE ******/

            if (folderNamePrefix == null)
            {
                folderNamePrefix = "";
            }

            directoryRoot = Path.Combine(directoryRoot, (folderNamePrefix + dateTimeIdentifier).ToString(CultureInfo.CurrentUICulture));

            // This creates any missing parents, including the common parent folder, and it does
            // not fail if the folder already exists.
            _info = System.IO.Directory.CreateDirectory(directoryRoot);
        }

        /// <summary>
        /// The DirectoryInfo of the Current Temp Folder.
        /// </summary>
        public DirectoryInfo Info => _info;

        /// <summary>
        /// The FullName of the temp folder
        /// </summary>
        public string FullName => Info.FullName;

        /// <summary>
        /// Combines a path to the temp folder.
        /// </summary>
        /// <param name="path">The path</param>
        /// <returns>The path of a file under the temp folder</returns>
        public string Combine(string path)
        {
            return Path.Combine(FullName, path);
        }

        /// <summary>
        /// Combines up to two path to the temp folder.
        /// </summary>
        /// <param name="path1">Path segement 1</param>
        /// <param name="path2">Path sement 2</param>
        /// <returns>The path of a file under the temp folder</returns>
        public string Combine(string path1, string path2)
        {
            return Path.Combine(FullName, path1, path2);
        }

        /// <summary>
        /// Disposes of the resources used here, and permits deletion of the folder
        /// depending on user selection at construction time.
        /// </summary>
        public void Dispose() //implement IDisposable
        {
            if (m_deleteOnDispose)
            {
                // Only the generated folder is removed. The common parent folder and the root stay
                // in place.
                DeleteDirectory(Info.FullName);
            }
        }

        /// <summary>
        /// Recursively deletes files and folders.
        /// Note that this is a dangerous operation.  We will not permit deletion of anything which is not
        /// underneath the temp directory root.
        /// </summary>
        /// <param name="target_dir">the target directory to recursively delete.</param>
        private void DeleteDirectory(string target_dir)
        {
            // Each recursive call repeats this case-insensitive prefix test, so every subfolder
            // must also begin with the root.
            if (!target_dir.StartsWith(_tempDirectoryRoot, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentOutOfRangeException(nameof(target_dir), "We will only delete directories that are in the temp directories to avoid risk of unintended damage.");
            }

            string[] files = System.IO.Directory.GetFiles(target_dir);
            string[] dirs = System.IO.Directory.GetDirectories(target_dir);

            foreach (string file in files)
            {
                // Resetting the attributes first lets read-only files be deleted, because
                // File.Delete fails on them.
                System.IO.File.SetAttributes(file, FileAttributes.Normal);
                System.IO.File.Delete(file);
            }

            foreach (string dir in dirs)
            {
                // Subfolders are emptied and removed depth-first before their parent.
                DeleteDirectory(dir);
            }

            // The non-recursive delete relies on the contents having been removed above. Anything
            // created in the folder during this method makes it throw.
            System.IO.Directory.Delete(target_dir, false);
        }
    }
}
