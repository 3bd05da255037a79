using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Document.Currency.ExtensionHandler;

namespace Connectivity.Request.Document.Currency
{
    /// <summary>
    /// A folder of the vault's virtual tree ("$/A/B/"), kept with forward slashes and a closing
    /// slash; the root is "$/".
    /// </summary>
    public class VirtualFolder
    {
        public const string Root = "$/";

        private readonly string m_path;

        private VirtualFolder(string path)
        {
            m_path = path;
        }

        /// <summary> The folder of a folder path, with or without the closing slash. </summary>
        public static VirtualFolder FromVirtualFolderPath(string pathString)
        {
            string path = (pathString ?? Root).Replace('\\', '/').Trim();
            if (path.Length == 0 || path == "$")
                return new VirtualFolder(Root);
            if (!path.EndsWith("/"))
                path += "/";
            return new VirtualFolder(path);
        }

        /// <summary> The folder that holds a file path ("$/A/b.dwg" gives "$/A/"). </summary>
        public static VirtualFolder FromVirtualFilePath(string pathString)
        {
            string path = (pathString ?? Root).Replace('\\', '/').TrimEnd('/');
            int slash = path.LastIndexOf('/');
            return FromVirtualFolderPath(slash < 0 ? Root : path.Substring(0, slash + 1));
        }

        /// <summary> The deepest folder that holds every node's folder, no higher than the given base. </summary>
        public static VirtualFolder CalculateRootFolder(List<PluginOperationNode> nodes, VirtualFolder baseFolder)
        {
            VirtualFolder root = null;
            foreach (PluginOperationNode node in nodes.Where(n => n != null && n.VirtualPath != null))
                root = root == null ? node.VirtualPath : root.CommonFolder(node.VirtualPath);
            if (root == null || (baseFolder != null && !root.IsEqualOrSubFolderOf(baseFolder, true)))
                return baseFolder ?? FromVirtualFolderPath(Root);
            return root;
        }

        /// <summary> The folder's path ("$/A/"). </summary>
        public string GetFolderPath()
        {
            return m_path;
        }

        /// <summary> The length of the folder's path. </summary>
        public int Length
        {
            get { return m_path.Length; }
        }

        public string AddFileNameToPath(string fileName)
        {
            return m_path + fileName;
        }

        public VirtualFolder AddFolderToPath(string folderName)
        {
            return FromVirtualFolderPath(m_path + folderName.Trim('/', '\\'));
        }

        public string FolderPathWithoutEndDelimeter()
        {
            return m_path == Root ? "$" : m_path.TrimEnd('/');
        }

        /// <summary> The folder and each folder above it, root last. </summary>
        public List<string> GetSubFolderPaths()
        {
            List<string> paths = new List<string>();
            for (VirtualFolder folder = this; folder != null; folder = folder.Parent)
                paths.Add(folder.ToString());
            return paths;
        }

        public VirtualFolder Parent
        {
            get { return m_path == Root ? null : FromVirtualFilePath(m_path); }
        }

        public bool IsEqualOrSubFolderOf(VirtualFolder other, bool ignoreCase)
        {
            return other != null && m_path.StartsWith(other.m_path, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        public VirtualFolder CommonFolder(VirtualFolder other)
        {
            VirtualFolder folder = this;
            while (folder != null && !other.IsEqualOrSubFolderOf(folder, true))
                folder = folder.Parent;
            return folder ?? FromVirtualFolderPath(Root);
        }

        public VirtualFolder Clone()
        {
            return new VirtualFolder(m_path);
        }

        public override string ToString()
        {
            return m_path;
        }

        public override bool Equals(object obj)
        {
            VirtualFolder other = obj as VirtualFolder;
            return other != null && string.Equals(m_path, other.m_path, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return m_path.ToLowerInvariant().GetHashCode();
        }
    }
}
