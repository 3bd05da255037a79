using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.DocumentPS.Requests.Entities
{
    /// <summary>
    /// The custom object kind of an entity class: the definition whose system name is the class id
    /// (a custom object of no named kind, class "CUSTENT", gets the first definition); null when none.
    /// </summary>
    public class GetCustomEntitySubtypeByEntityClassId : CommonRequest<CustomEntitySubtype>
    {
        private readonly Connection m_connection;
        private readonly string m_entityClassId;

        public GetCustomEntitySubtypeByEntityClassId(Connection connection, string entityClassId)
        {
            m_connection = connection;
            m_entityClassId = entityClassId;
        }

        public override void Execute(RequestContext context)
        {
            var definitions = m_connection.WebServiceManager.CustomEntityService.GetAllCustomEntityDefinitions();
            var definition = definitions.FirstOrDefault(d => d.Name == m_entityClassId)
                ?? (m_entityClassId == "CUSTENT" ? definitions.FirstOrDefault() : null);
            Result = definition == null ? null
                : new CustomEntitySubtype(definition.Id, definition.Name, definition.DispName) { PluralDisplayName = definition.DispNamePlural };
        }
    }
}
