using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary> Routing administration: the default routing, deleting, roles, and the routing of one order. </summary>
    public partial class COServices
    {
        public void SetDefaultRouting(Connection connection, long routingId)
        {
            connection.WebServiceManager.ChangeOrderService.SetDefaultRouting(routingId);
        }

        public void DeleteRouting(Connection connection, long routingId)
        {
            connection.WebServiceManager.ChangeOrderService.DeleteRouting(routingId);
        }

        /// <summary> The roles users can hold on routings. </summary>
        public List<RoutingRoleDef> GetRoutingRoleDefs(Connection connection)
        {
            return connection.WebServiceManager.ChangeOrderService.GetAllRoutingRoles().Select(r => new RoutingRoleDef(r.Id, r.Name)).ToList();
        }

        /// <summary> Puts the order on another routing (its members become the routing's), then gives and takes roles on the order. </summary>
        public void AlterChangeOrderRoutingMembers(Connection connection, long changeOrderId, long routingId,
            IEnumerable<RoutingRoleMap> addRoleMaps, IEnumerable<RoutingRoleMap> deleteRoleMaps)
        {
            connection.WebServiceManager.ChangeOrderService.SetChangeOrderRouting(changeOrderId, routingId);
            AlterRoutingMembers(connection, routingId, changeOrderId, addRoleMaps, deleteRoleMaps);
        }
    }
}
