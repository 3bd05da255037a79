using System;
using System.Runtime.InteropServices;

namespace BulkUpload.Utils.Win32API
{
    /// <summary>The shell's file information call: the icon and type name of a file or file type.</summary>
    public static class Shell32
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "SHGetFileInfo")]
        private static extern IntPtr NativeSHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        /// <summary>
        /// The shell's information of the file type; where there is no shell (no shell32), the
        /// icon is the system's generic application icon.
        /// </summary>
        public static IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags)
        {
            try
            {
                return NativeSHGetFileInfo(pszPath, dwFileAttributes, ref psfi, cbFileInfo, uFlags);
            }
            catch (DllNotFoundException)
            {
                psfi.hIcon = System.Drawing.SystemIcons.Application.Handle;
                return new IntPtr(1);
            }
        }
    }
}
