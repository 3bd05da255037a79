/*
 * Reads every property definition of the change-order item row class from the change-order service
 * and turns each into a client definition tagged with that class. Definitions added under another
 * class through AddAssociationPropertyDefinition are not returned here. No change event is raised.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Foundation.Requests.AssociationProperties
{
    /// <summary> Reads the link property definitions (of the change-order item rows) from the server. </summary>
    public class GetAssociationPropertyDefinitions : RequestBase, Connectivity.Request.Common.IRequest
    {
        private readonly Connection m_connection;

        public GetAssociationPropertyDefinitions(Connection connection)
        {
            m_connection = connection;
        }

        public List<PropertyDefinition> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = m_connection.WebServiceManager.ChangeOrderService.GetPropertyDefinitionsByEntityClassId(AssociationPropertyDefinitions.ChangeOrderItemClass)
                .Select(d => AssociationPropertyDefinitions.ToDefinition(d, AssociationPropertyDefinitions.ChangeOrderItemClass)).ToList();
        }
    }
}
