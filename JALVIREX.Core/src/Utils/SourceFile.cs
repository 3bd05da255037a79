using System;
using System.Globalization;
using System.IO;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews;

namespace JALVIREX.Core.Utils
{
    /// <summary>
    /// This class is designed as the basic object to speed up access of properties of the given file. 
    /// It uses invariant culture in comparison.
    /// </summary>
    public class SourceFile
    {
        private SourceFile(){}

        /// <summary>
        /// Each instance gets a new Guid and lock object, so two descriptors equal by name still
        /// have different Ids and locks.
        /// </summary>
        private SourceFile(string fileName)
        {
            Name = fileName;
            LockObject = new Object();
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Create file descriptor
        /// </summary>
        /// <param name="fileName">Name or absolute path of the file described</param>
        /// <param name="mustExist">Indicator whether the existence is obligatory.</param>
        /// <param name="mustBeRooted">Indicator whether this file will have absolute path.</param>
        public static SourceFile Create(string fileName, bool mustExist, bool mustBeRooted)
        {
            // The root check runs before the existence check, so a relative path fails with the
            // rooting message even when the file is missing.
            if (mustBeRooted && !Path.IsPathRooted(fileName) )     //only absolute path could remain consistant along the runtime.
                throw new FileNotFoundException(String.Format(CultureInfo.CurrentCulture, Resource.SourceFileEx_FileMustHaveAbsolutePath, fileName), fileName);

            if (mustExist && !File.Exists(fileName))
                throw new FileNotFoundException(String.Format(CultureInfo.CurrentCulture, Resource.SourceFileEx_FileNotExist, fileName), fileName);

            return new SourceFile(fileName);
        }

        /// <summary>
        /// Runs the same checks as Create but reports failures through failureReason instead of
        /// throwing; on success the reason is an empty string.
        /// </summary>
        public static bool TryCreate(string fileName, out SourceFile file, out string failureReason, bool mustExist, bool mustBeRooted)
        {
            file = null;

            if (mustBeRooted && !Path.IsPathRooted(fileName))   //only absolute path could remain consistant along the runtime.
            {
                failureReason = String.Format(CultureInfo.CurrentCulture, Resource.NotRootedFileNameForCacheException, fileName);
                return false;
            }
            if (mustExist && !File.Exists(fileName))
            {
                failureReason = String.Format(CultureInfo.CurrentCulture, Resource.FileDoesNotExistForCacheException, fileName);
                return false;
            }

            file = new SourceFile(fileName);
            failureReason = String.Empty;
            return true;
        }

        #region Public members

        //public interface providing
        public string Name { get; private set;  }

        /// <summary>
        /// Includes the leading dot, for example ".txt", and is empty when the name has no
        /// extension.
        /// </summary>
        public string FileExtension
        {
            get
            {
                return Path.GetExtension(Name);
            }
        }

        /// <summary>
        /// Reads the file system on every call, so the result is never cached and can change
        /// between calls.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                FileInfo info = new FileInfo(Name);
                return info.IsReadOnly;
            }
        }

        internal object LockObject { get; private set; }
        internal Guid Id { get; private set; }

        #region Convert methods

        internal AddInFramework.FileOperationProviders.HostViews.SourceFile MAFSourceFile()
        {
            return new AddInFramework.FileOperationProviders.HostViews.SourceFile(Name);
        }

        #endregion

        #endregion

        #region public overridables

        public override bool Equals(object obj)
        {
            SourceFile file = obj as SourceFile;
            if (file == null)   //present to use 'as' instead of cast to make it more safety
                return false;

            // Equality ignores case and culture, so "A.TXT" and "a.txt" are equal even though
            // their Ids differ.
            return Name.Equals(file.Name, StringComparison.InvariantCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Must use the same comparer as Equals so that equal names give equal hash codes in
            // dictionaries.
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(Name);
        }

        #endregion
    }
}
