using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Vault.Request.Vault
{
    /// <summary> Sets a named vault option for every user of the vault (null removes it). </summary>
    public class SetVaultOption : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_name;
        private readonly string m_value;

        public SetVaultOption(Connection connection, string optionName, string optionValue)
        {
            m_connection = connection;
            m_name = optionName;
            m_value = optionValue;
        }

        public override void Execute(RequestContext context)
        {
            m_connection.WebServiceManager.KnowledgeVaultService.SetVaultOption(m_name, m_value);
        }
    }
}
