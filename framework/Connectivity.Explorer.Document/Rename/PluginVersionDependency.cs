namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// A parent node's link to one file it references in a rename, replace or copy: the child's
    /// node, the link type the server records and, for a drawing reference, its id and the path
    /// it is repointed to.
    /// </summary>
    public class PluginVersionDependency
    {
        public PluginVersionDependency(PluginOperationNode operationNode, bool manualAdd)
            : this(operationNode, manualAdd, null, null, false, null)
        {
        }

        public PluginVersionDependency(PluginOperationNode operationNode, bool manualAdd, string linkType, string refId, bool pathChanged, string childPath)
        {
            OperationNode = operationNode;
            ManualAdd = manualAdd;
            LinkType = linkType;
            RefId = refId;
            PathChanged = pathChanged;
            ChildPath = childPath;
        }

        public PluginOperationNode OperationNode { get; private set; }

        /// <summary> Whether the link was added by hand (an attachment) rather than read from the file. </summary>
        public bool ManualAdd { get; private set; }

        /// <summary> The application's link type ("INVENTOR", "AutoCAD", ...), or null. </summary>
        public string LinkType { get; private set; }

        public string RefId { get; private set; }

        public bool PathChanged { get; private set; }

        public string ChildPath { get; private set; }
    }
}
