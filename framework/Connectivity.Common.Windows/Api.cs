/*
 * Gets the shell's small icon for a file extension by calling SHGetFileInfo with
 * SHGFI_USEFILEATTRIBUTES. With that flag no file has to exist: the name "file" plus the extension
 * is used only for its extension. The native icon handle is copied into a managed Icon and then
 * destroyed. When no icon comes back, or the shell library or its entry point is missing, the
 * system application icon is returned instead.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Connectivity.Common.Windows
{
    /// <summary> Shell helpers of the client. </summary>
    public static partial class Api
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            /// <summary>
            /// 260 and 80 characters are the fixed string lengths of the Win32 SHFILEINFO layout,
            /// and the marshaller needs them to size the structure correctly.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        private const uint SHGFI_ICON = 0x100, SHGFI_SMALLICON = 0x1, SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// The shell's small icon for files with the extension (".dwg"); where the shell has none
        /// (or there is no shell), the system's application icon.
        /// </summary>
        public static Icon GetSmallIconForFileExtension(string extension)
        {
            try
            {
                SHFILEINFO info = new SHFILEINFO();
                // The call's return value is ignored; whether an icon was found is judged only by
                // hIcon.
                SHGetFileInfo("file" + extension, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info),
                    SHGFI_ICON | SHGFI_SMALLICON | SHGFI_USEFILEATTRIBUTES);
                if (info.hIcon != IntPtr.Zero)
                {
                    // The handle is cloned before DestroyIcon so the returned Icon does not depend
                    // on the handle destroyed next.
                    Icon icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
                    DestroyIcon(info.hIcon);
                    return icon;
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            // Only the two load errors fall through to here; any other exception reaches the
            // caller.
            return new Icon(SystemIcons.Application, 16, 16);
        }
    }
}
