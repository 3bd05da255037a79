/*
 * Asks the connection's document web service for the required working folder location and keeps
 * the returned string in Result unchanged.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Request.KnowledgeVault
{
    /// <summary> The working folder the server requires; empty when none is set. </summary>
    public class GetRequiredWorkingFolderLocation : RequestBase
    {
        private readonly Connection m_connection;

        public GetRequiredWorkingFolderLocation(Connection connection)
        {
            m_connection = connection;
        }

        public string Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = m_connection.WebServiceManager.DocumentService.GetRequiredWorkingFolderLocation();
        }
    }
}
