using System;
using System.IO;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Common.Internal.Utils
{
    /// <summary> Folder helpers of the requests, bound to the request context they run in. </summary>
    public class FolderUtils
    {
        protected readonly RequestContext m_rContext;

        public FolderUtils(RequestContext rContext)
        {
            m_rContext = rContext;
        }

        /// <summary> A text holding vault paths, with their separators shown as the given one. </summary>
        public string FormatUserReadablePath(string text, char separator)
        {
            return text == null ? null : text.Replace('/', separator).Replace('\\', separator);
        }

        /// <summary> A new, empty folder of the given name under the temporary folder. </summary>
        public DirectoryInfo GetTemporaryDirectory(string name)
        {
            DirectoryInfo folder = new DirectoryInfo(Path.Combine(Path.GetTempPath(), name));
            if (folder.Exists)
                DeleteDirectory(folder);
            folder.Create();
            return folder;
        }

        /// <summary> Deletes the folder with all it holds, read-only files included. </summary>
        public void DeleteDirectory(DirectoryInfo folder)
        {
            if (!Directory.Exists(folder.FullName))
                return;
            foreach (string file in Directory.GetFiles(folder.FullName, "*", SearchOption.AllDirectories))
                System.IO.File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(folder.FullName, true);
        }

        /// <summary>
        /// The deepest folder two vault folder paths share ("" when they share none); an empty path
        /// gives the other.
        /// </summary>
        public string FindCommonPath(string path1, string path2)
        {
            if (string.IsNullOrEmpty(path1))
                return path2 ?? string.Empty;
            if (string.IsNullOrEmpty(path2))
                return path1;
            string[] parts1 = path1.TrimEnd('/').Split('/');
            string[] parts2 = path2.TrimEnd('/').Split('/');
            int count = 0;
            while (count < parts1.Length && count < parts2.Length && string.Equals(parts1[count], parts2[count], StringComparison.OrdinalIgnoreCase))
                count++;
            return string.Join("/", parts1, 0, count);
        }
    }
}
