using System;
using System.Collections.Generic;
using System.IO;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Builds the operation nodes of a rename: one node per file version (kept in a cache, so a
    /// file reached twice is one node), linked to the files that reference it, each with its vault
    /// path and the path of its local copy under LocalRootDir.
    /// </summary>
    public class GetFileVersionDependentsHelper
    {
        /// <summary> Whether a referencing file (the dependency's parent) is left out of the operation. </summary>
        public delegate bool FilterParentDelegate(FileVersion.Dependency fvd);

        private readonly Dictionary<long, PluginOperationNode> m_nodes = new Dictionary<long, PluginOperationNode>();

        public GetFileVersionDependentsHelper()
            : this(null)
        {
        }

        public GetFileVersionDependentsHelper(string localRootDir)
        {
            LocalRootDir = localRootDir;
        }

        /// <summary> The local folder that stands for the vault root "$". </summary>
        public string LocalRootDir { get; private set; }

        /// <summary> The node of the version, made on first use. </summary>
        public PluginOperationNode GetOpNode(FileVersion fileVersion)
        {
            PluginOperationNode node;
            if (!m_nodes.TryGetValue(fileVersion.Id, out node))
            {
                node = new PluginOperationNode(fileVersion, (string)null);
                m_nodes.Add(fileVersion.Id, node);
            }
            return node;
        }

        /// <summary> Makes nodes for the children of the dependencies and links each to parent, without the cache. </summary>
        public List<PluginOperationNode> BuildOpNodesNoCache(PluginOperationNode parent, List<FileVersion.Dependency> dependencies)
        {
            List<PluginOperationNode> children = new List<PluginOperationNode>();
            foreach (FileVersion.Dependency dependency in dependencies)
            {
                PluginOperationNode child = new PluginOperationNode(dependency.Child, (string)null);
                child.Parents.Add(parent);
                children.Add(child);
            }
            GetVirtualPaths(children);
            return children;
        }

        /// <summary>
        /// Sets each node's vault folder (its file's first parent folder) where it has none, and the
        /// local path under LocalRootDir where it has none.
        /// </summary>
        public void GetVirtualPaths(List<PluginOperationNode> nodes)
        {
            foreach (PluginOperationNode node in nodes)
            {
                if (node.FileVersion == null)
                    continue;
                if (node.VirtualPath == null)
                {
                    Folder[] folders = node.FileVersion.File.ParentFolders;
                    string folder = folders != null && folders.Length > 0 ? folders[0].FullName : "$";
                    node.VirtualPath = Connectivity.Request.Document.Currency.VirtualFolder.FromVirtualFolderPath(folder);
                }
                if (node.LocalRootDir == null)
                    node.LocalRootDir = LocalRootDir;
                if (node.LocalPath == null && !string.IsNullOrEmpty(LocalRootDir))
                {
                    string relative = node.VirtualPath.AddFileNameToPath(node.FileVersion.Name).TrimStart('$').TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
                    node.LocalPath = Path.Combine(LocalRootDir, relative);
                }
            }
        }
    }
}
