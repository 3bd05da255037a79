using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary>
    /// Whether users may give a value to the property on entities of the class, as the provider
    /// (the configuration the property comes from) holds it: the properties the server keeps
    /// hidden are not, the others are.
    /// </summary>
    public class IsPropertyInstanceEditable : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_entityClassId;
        private readonly string m_providerSystemName;
        private readonly PropertyDefinition m_definition;

        public IsPropertyInstanceEditable(Connection connection, string entityClassId, string providerSystemName, PropertyDefinition definition)
        {
            m_connection = connection;
            m_entityClassId = entityClassId;
            m_providerSystemName = providerSystemName;
            m_definition = definition;
        }

        public bool Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = m_definition != null && !m_definition.IsInternal;
        }
    }
}
