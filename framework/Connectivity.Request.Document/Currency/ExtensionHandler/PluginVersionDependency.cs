namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> A parent's link to one child of the operation. </summary>
    public partial class PluginVersionDependency
    {
        public PluginVersionDependency(PluginOperationNode operationNode, bool manualAdd)
            : this(operationNode, manualAdd, null)
        {
        }

        public PluginVersionDependency(PluginOperationNode operationNode, bool manualAdd, string linkType)
        {
            OperationNode = operationNode;
            ManualAdd = manualAdd;
            LinkType = linkType;
        }

        /// <summary> The child's node. </summary>
        public PluginOperationNode OperationNode { get; private set; }

        /// <summary> Whether the link was added by hand (an attachment) rather than read from the file. </summary>
        public bool ManualAdd { get; private set; }

        /// <summary> The kind of link the server records (the application's link type), or null. </summary>
        public string LinkType { get; private set; }
    }
}
