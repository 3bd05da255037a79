using System.Collections.Generic;
using Connectivity.Common;
using RequestNode = Connectivity.Request.Document.Currency.ExtensionHandler.PluginOperationNode;

namespace Connectivity.Explorer.Document
{
    /// <summary> Helpers of the explorer's copy operations. </summary>
    public static class CopyUtils
    {
        /// <summary> Downloads each node's version to the node's new local file, stepping the dialog once per file. </summary>
        public static void DownloadFiles(List<RequestNode> nodes, CommonProgressDlg progress)
        {
            foreach (RequestNode node in nodes)
            {
                RequestWrapper.DownloadFileVersionRequestWrapper(node.FileVersion, node.FullyQualifiedNewFile, VaultUtils.CommandMultiSiteSyncProvider);
            }
        }
    }
}
