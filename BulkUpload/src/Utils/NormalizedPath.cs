using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace BulkUpload.Utils
{
    /// <summary>
    /// The network (UNC) form of a path: a path on a mapped network drive is given as the share it
    /// maps; any other path is returned unchanged.
    /// </summary>
    public static class NormalizedPath
    {
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

        public static string GetNormalizedUNCPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.Length < 2 || path[1] != ':'
                || Environment.OSVersion.Platform != PlatformID.Win32NT)
                return path;
            try
            {
                StringBuilder remote = new StringBuilder(512);
                int length = remote.Capacity;
                if (WNetGetConnection(path.Substring(0, 2), remote, ref length) == 0)
                    return remote.ToString().TrimEnd('\\') + path.Substring(2);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            return path;
        }
    }
}
