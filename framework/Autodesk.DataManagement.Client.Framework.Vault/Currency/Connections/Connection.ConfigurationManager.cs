using Autodesk.DataManagement.Client.Framework.Vault.Services.Connection;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public partial class Connection
    {
        private ConfigurationManager m_configurationManager;

        /// <summary> The client-side configuration of this connection, such as the entity classes added by the client. </summary>
        public ConfigurationManager ConfigurationManager
        {
            get { return m_configurationManager ?? (m_configurationManager = new ConfigurationManager()); }
        }
    }
}
