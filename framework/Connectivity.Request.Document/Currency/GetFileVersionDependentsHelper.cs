using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Currency
{
    /// <summary>
    /// Reads the files a version depends on (and the documents that depend on them) from the
    /// server as operation nodes at their vault paths, linked parent to child; each version gets
    /// one node.
    /// </summary>
    public class GetFileVersionDependentsHelper
    {
        private readonly Connection m_connection;
        private readonly FileVersion m_fileVersion;
        private readonly bool m_supportsRevisions;
        private readonly bool m_releasedBiased;
        private readonly Dictionary<long, PluginOperationNode> m_nodes = new Dictionary<long, PluginOperationNode>();

        public GetFileVersionDependentsHelper(Connection connection, FileVersion fileVersion, bool supportsRevisions)
            : this(connection, fileVersion, supportsRevisions, false)
        {
        }

        public GetFileVersionDependentsHelper(Connection connection, FileVersion fileVersion, bool supportsRevisions, bool releasedBiased)
        {
            m_connection = connection;
            m_fileVersion = fileVersion;
            m_supportsRevisions = supportsRevisions;
            m_releasedBiased = releasedBiased;
        }

        /// <summary> Whether the versions are taken as of the selected version's date (not read here: the server gives the linked versions). </summary>
        public bool SupportsDateBiased { get; set; }

        /// <summary> The selected version's node (first, when asked for) and the nodes of all it depends on. </summary>
        public List<PluginOperationNode> GetChildDependents(RequestContext rContext, bool includeSelf, bool getLatest, File.Attributes fileAttribs, bool isConsumed)
        {
            List<PluginOperationNode> result = new List<PluginOperationNode>();
            PluginOperationNode root = Node(m_fileVersion);
            if (includeSelf)
                result.Add(root);
            AddChildren(root, getLatest, fileAttribs, true, result);
            return result;
        }

        /// <summary> The selected version's node (first, when asked for) and the nodes of all it depends on, hidden files left out. </summary>
        public List<PluginOperationNode> GetChildDependents(RequestContext rContext, bool includeSelf, bool getLatest)
        {
            return GetChildDependents(rContext, includeSelf, getLatest, File.Attributes.None, false);
        }

        /// <summary> The given version's node, linked to the nodes of the files it depends on (all levels when recursing). </summary>
        public PluginOperationNode GetChildDependents(RequestContext rContext, FileVersion fileVersion, bool recurse, bool getLatest, File.Attributes fileAttribs, bool isConsumed)
        {
            PluginOperationNode root = Node(fileVersion);
            AddChildren(root, getLatest, fileAttribs, recurse, new List<PluginOperationNode>());
            return root;
        }

        /// <summary> The nodes of the documents (drawings, presentations) made from the given nodes' files, not already read. </summary>
        public List<PluginOperationNode> GetRelatedDocuments(RequestContext rContext, List<PluginOperationNode> nodes, bool getLatest, File.Attributes fileAttribs, bool isConsumed)
        {
            List<PluginOperationNode> result = new List<PluginOperationNode>();
            foreach (PluginOperationNode node in nodes)
            {
                foreach (FileVersion.Dependency dependency in Dependencies(node.FileVersion, FileVersion.DependencyRelationEnum.Parents, getLatest, fileAttribs))
                {
                    if (m_nodes.ContainsKey(dependency.Parent.Id))
                        continue;
                    PluginOperationNode parent = Node(dependency.Parent);
                    Link(parent, node, dependency);
                    result.Add(parent);
                }
            }
            return result;
        }

        /// <summary> The nodes of the files the given nodes' files refer to directly, not already read. </summary>
        public List<PluginOperationNode> GetImmediateChildren(RequestContext rContext, List<PluginOperationNode> nodes, bool getLatest, File.Attributes fileAttribs, bool isConsumed)
        {
            List<PluginOperationNode> result = new List<PluginOperationNode>();
            foreach (PluginOperationNode node in nodes)
                AddChildren(node, getLatest, fileAttribs, false, result);
            return result;
        }

        /// <summary> Puts each node at its file's vault folder as the server has it now (its first parent folder). </summary>
        public void GetVirtualPaths(RequestContext rContext, List<PluginOperationNode> nodes)
        {
            foreach (PluginOperationNode node in nodes)
                node.SetVirtualPath(rContext, VirtualFolder.FromVirtualFilePath(FileUtils.VirtualPathOf(node.FileVersion)), false);
        }

        private void AddChildren(PluginOperationNode parent, bool getLatest, File.Attributes fileAttribs, bool recurse, List<PluginOperationNode> result)
        {
            foreach (FileVersion.Dependency dependency in Dependencies(parent.FileVersion, FileVersion.DependencyRelationEnum.Children, getLatest, fileAttribs))
            {
                bool known = m_nodes.ContainsKey(dependency.Child.Id);
                PluginOperationNode child = Node(dependency.Child);
                Link(parent, child, dependency);
                if (known)
                    continue;
                result.Add(child);
                if (recurse)
                    AddChildren(child, getLatest, fileAttribs, true, result);
            }
        }

        private List<FileVersion.Dependency> Dependencies(FileVersion fileVersion, FileVersion.DependencyRelationEnum relation, bool getLatest, File.Attributes fileAttribs)
        {
            if (m_connection != null)
                ProxyContext.Use(m_connection);
            List<List<FileVersion.Dependency>> associations = DocServices.Instance.GetDependencyAssociations(new[] { fileVersion }, relation, false, getLatest, fileAttribs, m_releasedBiased);
            return associations.Count > 0 ? associations[0] : new List<FileVersion.Dependency>();
        }

        private PluginOperationNode Node(FileVersion fileVersion)
        {
            PluginOperationNode node;
            if (!m_nodes.TryGetValue(fileVersion.Id, out node))
            {
                node = new PluginOperationNode(fileVersion, FileUtils.VirtualPathOf(fileVersion));
                m_nodes.Add(fileVersion.Id, node);
            }
            return node;
        }

        private static void Link(PluginOperationNode parent, PluginOperationNode child, FileVersion.Dependency dependency)
        {
            if (!parent.ChildDependencies.Any(d => d.OperationNode == child))
                parent.ChildDependencies.Add(new PluginVersionDependency(child, dependency.IsManulAdd, dependency.LinkType) { RefId = dependency.RefId });
            if (!child.ParentDependencies.Contains(parent))
                child.ParentDependencies.Add(parent);
        }
    }
}
