using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using Autodesk.Common.Logging;

namespace Autodesk.Common.IO
{
    /// <summary>
    /// This class is designed as a facade API abstraction over <see cref="System.IO.File" /> .  This
    /// class was created to make it easier to unit test non-I/O code that interacts with
    /// files and to expand the capabilities offered by <see cref="System.IO.File"/>.
    /// </summary>
    public static class File
    {
        private static IEnumerable<char> InvalidCharacters
        {
            get
            {
                // Asked for on every access; the set depends on the platform.
                return Path.GetInvalidFileNameChars();
            }
        }

        /// <summary>
        /// Send a file to the recycle bin silently. The operation will be done in the Windows Shell main thread.
        /// </summary>
        /// <param name="filePath">The file path of the file to be sent to the recycle bin.</param>
        /// <returns>True if the file was yeeted into the recycle bin silently with no errors</returns>
        public static bool SilentRecycle(string filePath)
        {
            // Off Windows this always returns false, without touching the file.
            return RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && NativeMethods.FileOperationDeleteToRecycleBinSilently(filePath);
        }

        /// <summary>
        /// The API removes all of the invalid file name characters from the specified file name.
        /// </summary>
        /// <param name="fileName">The file name to remove invalid characters from.</param>
        /// <returns>The file name with invalid file name characters removed.</returns>
        public static string RemoveInvalidFileNameCharacters(string fileName)
        {
            // Null and empty input are returned unchanged, which also keeps the index below in
            // range.
            if (string.IsNullOrEmpty(fileName))
            {
                return fileName;
            }

            string result = fileName;
            foreach (char character in InvalidCharacters)
            {
                // Every invalid character becomes '-', so the name keeps its length: "a:b" becomes
                // "a-b".
                result = result.Replace(character, '-');
            }

            // File names can't end in a space or in a '.'
            if (result[result.Length - 1] == '.' || result[result.Length - 1] == ' ')
            {
                // Only the last character is replaced: "name." becomes "name-", and "a.." becomes
                // "a.-".
                result = result.Substring(0, result.Length - 1) + '-';
            }

            return result;
        }

        /// <summary>
        /// Borrows functionality from Directory.FileDelete to delete from the recycle bin.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <param name="sendToRecycleBin">Indicates whether or not the specified file is deleted or recycled.</param>
        /// <returns>Whether the deletion was successful or not.</returns>
        public static bool SafeDelete(string path, bool sendToRecycleBin)
        {
            return SafeDelete(path, sendToRecycleBin, null);
        }

        /// <summary>
        /// Borrows functionality from Directory.FileDelete to delete from the recycle bin.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <param name="sendToRecycleBin">Indicates whether or not the specified file is deleted or recycled.</param>
        /// <param name="logger">Record delete results if not null.</param>
        /// <returns>Whether the deletion was successful or not.</returns>
        public static bool SafeDelete(string path, bool sendToRecycleBin, ILogger logger)
        {
            // Nothing is checked here; all behavior comes from Directory.FileDelete.
            return Directory.FileDelete(path, sendToRecycleBin, logger);
        }

        private static class NativeMethods
        {
            /// <summary>
            /// Pack 2 gives the 32-bit layout of the native structure. Field order and types must
            /// not change.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 2)]
            private struct SHFILEOPSTRUCT32                 // Pack as if this were 32-bit for simplicity of marshalling
            {
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public IntPtr hwnd;
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public FO_Func wFunc;
                [MarshalAs(UnmanagedType.LPWStr)]
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public string pFrom;
                [MarshalAs(UnmanagedType.LPWStr)]
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public string pTo;
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public ushort fFlags;
                [MarshalAs(UnmanagedType.Bool)]
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public bool fAnyOperationsAborted;
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public IntPtr hNameMappings;
                [MarshalAs(UnmanagedType.LPWStr)]
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public string lpszProgressTitle;
            }

            /// <summary>
            /// Pack 8 gives the 64-bit layout. Must be kept in step with the 32-bit struct.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 8)]
            private struct SHFILEOPSTRUCT64                 // Pack as if this were 64-bit for simplicity of marshalling
            {
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public IntPtr hwnd;
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public FO_Func wFunc;
                [MarshalAs(UnmanagedType.LPWStr)]
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public string pFrom;
                [MarshalAs(UnmanagedType.LPWStr)]
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public string pTo;
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public ushort fFlags;
                [MarshalAs(UnmanagedType.Bool)]
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public bool fAnyOperationsAborted;
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public IntPtr hNameMappings;
                [MarshalAs(UnmanagedType.LPWStr)]
                [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "This field is an alias for a field in an unmanaged library.")]
                public string lpszProgressTitle;
            }

            public enum FO_Func : uint
            {
                FO_MOVE = 0x0001,
                FO_COPY = 0x0002,
                FO_DELETE = 0x0003,
                FO_RENAME = 0x0004
            }

            [Flags]
            private enum FILEOP_FLAGS_ENUM : ushort
            {
                FOF_MULTIDESTFILES = 0x0001,
                FOF_CONFIRMMOUSE = 0x0002,
                FOF_SILENT = 0x0004,
                FOF_RENAMEONCOLLISION = 0x0008,
                FOF_NOCONFIRMATION = 0x0010,
                FOF_WANTMAPPINGHANDLE = 0x0020,
                FOF_ALLOWUNDO = 0x0040,
                FOF_FILESONLY = 0x0080,
                FOF_SIMPLEPROGRESS = 0x0100,
                FOF_NOCONFIRMMKDIR = 0x0200,
                FOF_NOERRORUI = 0x0400,
                FOF_NOCOPYSECURITYATTRIBS = 0x0800,
                FOF_NORECURSION = 0x1000,
                FOF_NO_CONNECTED_ELEMENTS = 0x2000,
                FOF_WANTNUKEWARNING = 0x4000, // A confirmation dialog box will be displayed if a file is being deleted to the Recycle Bin or a folder is being completely deleted (as opposed to being moved to the Recycle Bin)
                FOF_NORECURSEREPARSE = 0x8000
            }

            // To prevent FXCop errors
            [DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "SHFileOperation")]
            [return: MarshalAs(UnmanagedType.I4)]
            [SuppressMessage("Microsoft.Design", "CA1060", Justification = "This class is generated from the native one, so it has the same name convention")]
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This method is private, so FxCop doesn't do flow analysis")]
            [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", Justification = "Suppressing for when the system does not support this method")]
            private static extern int SHFileOperation([In] ref SHFILEOPSTRUCT64 lpFileOp);

            /// <summary>
            /// Same native entry point; the overload is picked by the struct type.
            /// </summary>
            [DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "SHFileOperation")]
            [return: MarshalAs(UnmanagedType.I4)]
            [SuppressMessage("Microsoft.Design", "CA1060", Justification = "This class is generated from the native one, so it has the same name convention")]
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "This method is private, so FxCop doesn't do flow analysis")]
            [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", Justification = "Suppressing for when the system does not support this method")]
            private static extern int SHFileOperation([In] ref SHFILEOPSTRUCT32 lpFileOp);

            public static bool FileOperationDeleteToRecycleBinSilently(string filePath)
            {
                // Null or empty input returns false without calling the shell.
                if (string.IsNullOrEmpty(filePath))
                {
                    return false;
                }

                // Send it to the recycle bin silently; Should work on XP or greater
                FILEOP_FLAGS_ENUM flags = FILEOP_FLAGS_ENUM.FOF_SILENT | FILEOP_FLAGS_ENUM.FOF_NOCONFIRMATION | FILEOP_FLAGS_ENUM.FOF_ALLOWUNDO | FILEOP_FLAGS_ENUM.FOF_NOERRORUI;

                int result = 0;
                bool anyAborted = false;
                // The layout must match the bitness of the process, or the shell reads the fields
                // at the wrong offsets.
                if (Environment.Is64BitProcess)
                {
                    var shf = new SHFILEOPSTRUCT64
                    {
                        hwnd = IntPtr.Zero,
                        wFunc = FO_Func.FO_DELETE,
                        pFrom = filePath + '\0' + '\0',   // Yes double null termination is required. Yes it crashes explorer on a single null termination.
                        pTo = null,
                        fFlags = (ushort)flags,
                        fAnyOperationsAborted = false,
                        hNameMappings = IntPtr.Zero,
                        lpszProgressTitle = null
                    };

                    result = SHFileOperation(ref shf);

                    // The shell can report success and still have cancelled, so the abort flag is
                    // read back from the struct.
                    anyAborted = shf.fAnyOperationsAborted;
                }
                else
                {
                    var shf = new SHFILEOPSTRUCT32
                    {
                        hwnd = IntPtr.Zero,
                        wFunc = FO_Func.FO_DELETE,
                        pFrom = filePath + '\0' + '\0',   // Yes double null termination is required. Yes it crashes explorer on a single null termination.
                        pTo = null,
                        fFlags = (ushort)flags,
                        fAnyOperationsAborted = false,
                        hNameMappings = IntPtr.Zero,
                        lpszProgressTitle = null
                    };

                    result = SHFileOperation(ref shf);

                    anyAborted = shf.fAnyOperationsAborted;
                }

                // Success needs both a zero return code and no aborted operations.
                return (result == 0) && !anyAborted;
            }
        }
    }
}
