using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Request.KnowledgeVault
{
    /// <summary> Whether the server requires every user to work in one working folder. </summary>
    public class GetEnforceWorkingFolder : RequestBase
    {
        private readonly Connection m_connection;

        public GetEnforceWorkingFolder(Connection connection)
        {
            m_connection = connection;
        }

        public bool Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = m_connection.WebServiceManager.DocumentService.GetEnforceWorkingFolder();
        }
    }
}
