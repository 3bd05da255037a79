/*
 * Reads the server's bulk-file warning and maximum thresholds directly from the connection's
 * document web service. It copies both values into the proxy type that BulkFileThreshold is built
 * from.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using ProxyBlkThres = Connectivity.Proxies.Document.DocumentServiceProxy.BlkThres;

namespace Connectivity.Request.Document.Request.KnowledgeVault
{
    /// <summary> The server's bulk-file limits (warning and maximum file counts). </summary>
    public class GetBulkFileThreshold : RequestBase
    {
        private readonly Connection m_connection;

        public GetBulkFileThreshold(Connection connection)
        {
            m_connection = connection;
        }

        public BulkFileThreshold Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // No ProxyContext is set here, because the call goes through the connection's own web
            // service manager.
            BlkThres threshold = m_connection.WebServiceManager.DocumentService.GetBulkFileThreshold();
            Result = new BulkFileThreshold(new ProxyBlkThres { WarnThres = threshold.WarnThres, MaxThres = threshold.MaxThres });
        }
    }
}
