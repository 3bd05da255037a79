using System.IO;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The node's new local folder, how a copy names its file, whether it is documentation that is
    /// published automatically, and changes to the files it references.
    /// </summary>
    public partial class PluginOperationNode
    {
        /// <summary> How the name of a file's copy is made. </summary>
        public enum GenCopyFileName
        {
            Default,
            OnlyCopyName
        }

        public GenCopyFileName CopyNameType { get; set; }

        /// <summary> Documentation (such as a visualization file) that the server publishes by itself. </summary>
        public bool AutoPublishingDocumentation { get; set; }

        /// <summary> The local folder the file is written to under its new name (empty while it has no local copy). </summary>
        public string NewFilePath
        {
            get { return FullyQualifiedNewFile == null ? string.Empty : Path.GetDirectoryName(FullyQualifiedNewFile); }
        }

        public bool IsAutoPublishingDocumentation()
        {
            return AutoPublishingDocumentation;
        }

        /// <summary> Drops the links to the child's node. </summary>
        public void RemoveChildNode(PluginOperationNode child)
        {
            ChildDependencies.RemoveAll(d => d.OperationNode == child);
            child.Parents.Remove(this);
        }

        /// <summary> Links the child's node as a file this one references. </summary>
        public void AddChild(PluginOperationNode child, bool manualAdd, string linkType, string refId, bool pathChanged, string childPath)
        {
            ChildDependencies.Add(new PluginVersionDependency(child, manualAdd, linkType, refId, pathChanged, childPath));
            if (!child.Parents.Contains(this))
                child.Parents.Add(this);
        }
    }
}
