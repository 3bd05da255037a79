using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    /// <summary> The routing administration and property values of the manager. </summary>
    public partial class ChangeOrderMgr : Connectivity.Explorer.Framework.IExplorerDataModel
    {
        public void SetDefaultRouting(long routingId)
        {
            Service.SetDefaultRouting(Connection, routingId);
        }

        public void DeleteRouting(long routingId)
        {
            Service.DeleteRouting(Connection, routingId);
        }

        public List<RoutingRoleDef> GetRoutingRoleDefs()
        {
            return Service.GetRoutingRoleDefs(Connection);
        }

        /// <summary> Puts the order on the routing and gives and takes roles on it. </summary>
        public void AlterChangeOrderRoutingMembers(long changeOrderId, long routingId, List<RoutingRoleMap> addRoleMaps, List<RoutingRoleMap> deleteRoleMaps)
        {
            Service.AlterChangeOrderRoutingMembers(Connection, changeOrderId, routingId, addRoleMaps, deleteRoleMaps);
            m_changeOrders.Remove(changeOrderId);
        }

        /// <summary> The values of the user-defined properties of the orders. </summary>
        public List<PropertyItem> GetPropertyItems(List<long> changeOrderIds, List<long> propertyDefinitionIds)
        {
            return Service.GetPropertiesByChangeOrderId(Connection, changeOrderIds, propertyDefinitionIds);
        }

        /// <summary> Saves the order's property values (PropertyItem), clears the removed ones (definition ids) and saves item-row values (AssociationPropertyItem). </summary>
        private void SaveProperties(long changeOrderId, IEnumerable propertyItems, IEnumerable deletedPropertyIds, IEnumerable relatedItemProperties)
        {
            List<PropertyItem> items = (propertyItems ?? new object[0]).OfType<PropertyItem>().ToList();
            List<long> deleted = (deletedPropertyIds ?? new object[0]).OfType<long>().ToList();
            if (items.Count > 0 || deleted.Count > 0)
            {
                Service.UpdateChangeOrderProperties(Connection, new[] { changeOrderId },
                    items.Select(p => p.PropertyDefinitionID).Concat(deleted).ToArray(),
                    items.Select(p => p.Value).Concat(deleted.Select(d => (object)null)).ToArray());
            }
            Service.UpdateChangeOrderItemRelatedProperties(Connection,
                (relatedItemProperties ?? new object[0]).OfType<AssociationPropertyItem>().Select(p => new AssociationPropertyItem(changeOrderId, p.ToId, p.PropDefId, p.DataType, p.Value)));
        }

        /// <summary> The order by id, the one kept since it was last read if any. </summary>
        public ChangeOrder GetChangeOrderById(long id)
        {
            return GetChangeOrderById(id, false);
        }
    }
}
