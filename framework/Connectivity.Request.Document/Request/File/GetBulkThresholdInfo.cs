/*
 * Reads the bulk file thresholds straight from the Vault web service's document service on the
 * connection, skipping the ProxyContext step the other requests take. It copies the two values
 * into a small holder whose setters are private.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> The server's file counts at which a bulk operation warns and is refused. </summary>
    public class GetBulkThresholdInfo : RequestBase
    {
        private readonly Connection m_connection;

        public GetBulkThresholdInfo(Connection connection)
        {
            m_connection = connection;
        }

        public BulkThresholdInfo Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // The connection and its WebServiceManager must be non-null. Each run of Execute asks
            // the server again.
            BlkThres threshold = m_connection.WebServiceManager.DocumentService.GetBulkFileThreshold();
            // WarnThres becomes WarningThreshold and MaxThres becomes ErrorThreshold; both are
            // unsigned counts.
            Result = new BulkThresholdInfo(threshold.WarnThres, threshold.MaxThres);
        }

        public class BulkThresholdInfo
        {
            public BulkThresholdInfo(uint warningThreshold, uint errorThreshold)
            {
                WarningThreshold = warningThreshold;
                ErrorThreshold = errorThreshold;
            }

            public uint WarningThreshold { get; private set; }
            public uint ErrorThreshold { get; private set; }
        }
    }
}
