using System.IO;
using System.Linq;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> The vault path that a local path under a local root mirrors: "C:\t\A\B" under "C:\t" is "$/A/B". </summary>
        public static string VirtualPathFromLocalPathRequestWrapper(string localPath, string localRoot, string virtualRoot)
        {
            string relative = localPath.StartsWith(localRoot) ? localPath.Substring(localRoot.Length) : localPath;
            string[] parts = relative.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }, System.StringSplitOptions.RemoveEmptyEntries);
            return string.Join("/", new[] { virtualRoot }.Concat(parts));
        }
    }
}
