/*
 * Points the shared proxy security context at a job's connection before each file lookup, then
 * delegates to the lookup overloads, which read that context. The context is rebuilt only when
 * none exists or its ticket or vault differs from the connection's, so repeated calls under one
 * connection reuse it. The new context stays in place afterwards, so later calls made without a
 * connection run under this job's session.
 */
namespace Connectivity.Services.Document
{
    using Connectivity.Proxies.Utils;
    using Connection = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection;

    /// <summary> The file lookup of the job handlers, under the job's connection. </summary>
    public sealed partial class Files
    {
        public File GetFileByVersionId(Connection connection, long versionid)
        {
            SecurityContext current = m_proxyInfo.SecurityContext;
            if (current == null || current.Ticket != connection.Ticket || current.KnowledgeVault != connection.Vault)
            {
                m_proxyInfo.SecurityContext = new SecurityContext(connection.Server, connection.Vault, connection.UserName, null)
                {
                    Ticket = connection.Ticket,
                    UserID = connection.UserID
                };
            }
            return GetFileByVersionId(versionid);
        }

        public System.Collections.Generic.List<FileVersion> GetFileVersionsByIDs(Connection connection, long[] fileVersionIds)
        {
            UseConnection(connection);
            return GetFileVersionsByIDs(fileVersionIds);
        }

        public File GetFileByMasterId(Connection connection, long masterId)
        {
            UseConnection(connection);
            return GetFileByMasterId(masterId);
        }

        /// <summary>
        /// Only ticket and vault are compared. A different server or user name with the same ticket
        /// and vault keeps the old context.
        /// </summary>
        private void UseConnection(Connection connection)
        {
            SecurityContext current = m_proxyInfo.SecurityContext;
            if (current == null || current.Ticket != connection.Ticket || current.KnowledgeVault != connection.Vault)
            {
                m_proxyInfo.SecurityContext = new SecurityContext(connection.Server, connection.Vault, connection.UserName, null)
                {
                    Ticket = connection.Ticket,
                    UserID = connection.UserID
                };
            }
        }
    }
}
