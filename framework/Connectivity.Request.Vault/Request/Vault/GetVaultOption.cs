using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Vault.Request.Vault
{
    /// <summary> The value of a named vault option; null when it was never set. </summary>
    public class GetVaultOption : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_name;

        public GetVaultOption(Connection connection, string optionName)
        {
            m_connection = connection;
            m_name = optionName;
        }

        public string Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = m_connection.WebServiceManager.KnowledgeVaultService.GetVaultOption(m_name);
        }
    }
}
