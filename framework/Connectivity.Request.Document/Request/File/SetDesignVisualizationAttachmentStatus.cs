/*
 * Sets the design-visualization attachment status of one file version on the server. The
 * constructor only stores its arguments, and Execute selects the connection and then sends the
 * version's Id together with the status.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> Sets the design-visualization attachment status of a file version. </summary>
    public class SetDesignVisualizationAttachmentStatus : RequestBase
    {
        private readonly Connection m_connection;
        private readonly FileVersion m_fileVersion;
        private readonly DesignVisualizationAttachmentStatus m_status;

        public SetDesignVisualizationAttachmentStatus(Connection connection, FileVersion fileVersion, DesignVisualizationAttachmentStatus status)
        {
            m_connection = connection;
            m_fileVersion = fileVersion;
            m_status = status;
        }

        public override void Execute(RequestContext context)
        {
            // Every request here that goes through DocServices or FolderServices does this first;
            // the requests that call the connection's web service manager directly skip it.
            ProxyContext.Use(m_connection);
            DocServices.Instance.SetDesignVisualizationAttachmentStatusById(m_fileVersion.Id, m_status);
        }
    }
}
