// Stand-in for WMI's management object (System.Management), which Mono declares and does not
// implement. It answers one class: Win32_LogicalDisk keyed by a device id, which callers take from
// the first two characters of a path ("C:", or "/t" for a path here). Every path here lies in one
// tree under "/", so every device id reports the free space of the file system at "/". Any other
// object path or property is not found, as WMI answers for what it does not hold.
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObject
    {
        private static readonly Regex LogicalDiskPath = new Regex(@"^Win32_LogicalDisk\.DeviceID\s*=\s*'[^']+'$", RegexOptions.IgnoreCase);
        private readonly string m_path;

        public ManagementObject(string path)
        {
            m_path = path;
        }

        public object GetPropertyValue(string propertyName)
        {
            if (!LogicalDiskPath.IsMatch(m_path) || propertyName != "FreeSpace")
                throw new ManagementException("Not found");
            return (ulong)new DriveInfo(Path.DirectorySeparatorChar.ToString()).AvailableFreeSpace;
        }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message)
            : base(message)
        {
        }
    }
}
