/*
 * Wraps a file path in a FileInfo and exposes its name, folder, size, times and existence, plus
 * two lazily cached values: a CRC32 checksum and a case-normalized full path. Setting FullPathName
 * goes through Reset, which replaces the FileInfo and clears both caches. Equality and hashing
 * ignore path case.
 */
using System;
using System.Globalization;
using System.IO;

using Autodesk.DataManagement.Addin.Framework.Currency;
using Autodesk.DataManagement.Addin.Framework.Utilities;
using Autodesk.DataManagement.Client.Framework.Currency;

using Autodesk.DataManagement.Client.Framework.Internal;
namespace Autodesk.DataManagement.Addin.Framework.Services
{
    public class File : IFile
    {
        System.Nullable<int> _checksum;
        String _normalizedFullPathName;
        System.IO.FileInfo _info;

        public File(String fullPathName)
        {
            Reset(fullPathName);
        }

        public System.String FullPathName
        {
            get { return _info.FullName; }
            set { Reset(value); }
        }
        public System.String Path { get { return _info.DirectoryName; } }

        public System.String Name { get { return _info.Name; } }

        public System.Boolean Exists { get { return _info.Exists; } }

        public System.Int32 Checksum
        {
            get
            {
                // Computed once and cached; a missing file yields 0, and only Reset to another
                // path clears it, so later content changes are not reflected.
                if (!_checksum.HasValue)
                    _checksum = Exists ? (int?)ChecksumUtil.CalcCRC32(new FilePathAbsolute(FullPathName)) : 0;

                return _checksum.Value;
            }
        }

        public System.Int64 Size { get { return _info.Length; } }

        /// <summary>
        /// Returns full path for this file, accounting for letter case of path elements
        /// </summary>
        public System.String NormalizedFullPathName
        {
            get
            {
                if (_normalizedFullPathName == null)
                    _normalizedFullPathName = FileManager.GetNormalizedPath(FullPathName);
                return _normalizedFullPathName;
            }
        }

        public System.DateTime CreateTime
        {
            // A missing file reports DateTime.MaxValue instead of a real time.
            get { return (!Exists) ? DateTime.MaxValue : _info.CreationTime; }
            // The assigned value is discarded; assigning only makes FileInfo re-read Exists and
            // the timestamps from disk.
            set { _info.Refresh(); }
        }

        public System.DateTime LastModifiedTime
        {
            get { return (!Exists) ? DateTime.MaxValue : _info.LastWriteTime; }
            set { _info.Refresh(); }
        }

        public override System.Boolean Equals(System.Object obj)
        {
            return Equals(obj as File);
        }

        public bool Equals(File f)
        {
            if (ReferenceEquals(this, f))
                return true;

            return (f != null) && FullPathName.Equals(f.FullPathName, StringComparison.InvariantCultureIgnoreCase);
        }

        public override System.Int32 GetHashCode()
        {
            // Lowercasing with the invariant culture keeps hashing consistent with Equals, so
            // "C:\A.txt" and "c:\a.txt" are equal and hash alike.
            return FullPathName.ToLower(System.Globalization.CultureInfo.InvariantCulture).GetHashCode();
        }

        public override System.String ToString()
        {
            return FullPathName;
        }

        private void Reset(String fullPathName)
        {
            // This comparison is case-sensitive, so the same path in different case still rebuilds
            // the FileInfo and clears the caches.
            if (_info != null && _info.FullName == fullPathName)
                return;

            _info = new System.IO.FileInfo(fullPathName);
            _checksum = null;
            _normalizedFullPathName = null;
        }

    }
}
