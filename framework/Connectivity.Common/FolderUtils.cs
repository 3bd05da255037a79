using System;

namespace Connectivity.Common
{
    /// <summary> Vault folder path helpers of the explorer's handlers. </summary>
    public static class FolderUtils
    {
        /// <summary>
        /// Whether the vault path is the folder or lies below it ("$/A/B" in "$/A" is), ignoring
        /// case and closing slashes.
        /// </summary>
        public static bool VirtualPathIsEqualOrSubfolder(string path, string folder)
        {
            if (path == null || folder == null)
                return false;
            string p = path.Replace('\\', '/').TrimEnd('/') + "/";
            string f = folder.Replace('\\', '/').TrimEnd('/') + "/";
            return p.StartsWith(f, StringComparison.OrdinalIgnoreCase);
        }
    }
}
