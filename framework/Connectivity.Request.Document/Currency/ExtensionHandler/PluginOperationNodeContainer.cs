namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> An operation node handed to the caller as the item that changed. </summary>
    public class PluginOperationNodeContainer
    {
        public PluginOperationNodeContainer(PluginOperationNode node)
        {
            Node = node;
        }

        public PluginOperationNode Node { get; private set; }
    }
}
