using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    public partial class PluginOperationNode
    {
        /// <summary> For a copy: the version the node's file was copied from. </summary>
        public FileVersion OriginalFileVersion { get; set; }
    }
}
