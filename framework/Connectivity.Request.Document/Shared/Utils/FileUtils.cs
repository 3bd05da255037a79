using System;
using System.Linq;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Shared.Utils
{
    /// <summary> Vault paths of file versions. </summary>
    public partial class FileUtils
    {
        /// <summary> The version's vault path: its first parent folder and its name. </summary>
        public static string VirtualPathOf(FileVersion fv)
        {
            Folder folder = fv.File.ParentFolders.FirstOrDefault();
            return (folder == null ? "$" : folder.FullName).TrimEnd('/') + "/" + fv.Name;
        }

        /// <summary> A vault path as the server gives it, made to end in the version's name. </summary>
        public static string VirtualFilePath(FileVersion fv, string virtualPath)
        {
            string path = (virtualPath ?? "$").Replace('\\', '/').TrimEnd('/');
            return path.EndsWith("/" + fv.Name, StringComparison.OrdinalIgnoreCase) ? path : path + "/" + fv.Name;
        }
    }
}
