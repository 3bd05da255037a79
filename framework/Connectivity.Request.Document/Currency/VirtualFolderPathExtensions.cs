using System.IO;
using System.Linq;

namespace Connectivity.Request.Document.Currency
{
    public static class VirtualFolderPathExtensions
    {
        /// <summary> The local folder that mirrors a vault folder path under a root: "$/A/B" under "C:\p" is "C:\p\A\B\"; the root folder "$" gives the root itself. </summary>
        public static string FormLocalPath(this string virtualFolderPath, string rootFolder)
        {
            string[] parts = virtualFolderPath.Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray();
            string path = parts.Aggregate(rootFolder, Path.Combine);
            return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
        }
    }
}
