/*
 * Declares Win32 imports for sending window messages and applying a window visual theme, plus an
 * operating-system version check that decides when to use them.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Connectivity.AutoCAD.Forms
{
    class MFCThemeAPIs
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);

        public static bool IsRunningOnVista()
        {
            bool flag = false;
            System.OperatingSystem osInfo = System.Environment.OSVersion;
            // Only major version 6 with minor version 0 matches, so a later release such as 6.1 or
            // 10.0 returns false.
            if (osInfo.Version.Major == 6 && osInfo.Version.Minor == 0)
                flag = true;
            return flag;
        }
    }
}
