using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Utils
{
    /// <summary> The network share (UNC path) that a mapped drive letter stands for. </summary>
    public static class MappedDriveResolver
    {
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

        /// <summary> The UNC path of the drive ("Z:" or "Z:\..."); null when it is no mapped network drive (or the system has none). </summary>
        public static string GetUNCPathFromDrive(string drive)
        {
            if (string.IsNullOrEmpty(drive) || drive.Length < 2 || drive[1] != ':')
                return null;
            try
            {
                int length = 512;
                var remote = new StringBuilder(length);
                return WNetGetConnection(drive.Substring(0, 2), remote, ref length) == 0 ? remote.ToString() : null;
            }
            catch (DllNotFoundException)
            {
                return null;
            }
            catch (EntryPointNotFoundException)
            {
                return null;
            }
        }
    }
}
