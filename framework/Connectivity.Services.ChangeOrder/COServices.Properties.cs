using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary> The user-defined properties of change orders and of the items on them. </summary>
    public partial class COServices
    {
        /// <summary> The user-defined properties of change orders. </summary>
        public List<PropertyDefinition> GetChangeOrderPropertyDefinitions(Connection connection)
        {
            return Definitions(connection, WS.ChangeOrderService.ChangeOrderClass);
        }

        /// <summary> The user-defined properties of the item rows of change orders. </summary>
        public List<PropertyDefinition> GetChangeOrderItemPropertyDefinitions(Connection connection)
        {
            return Definitions(connection, WS.ChangeOrderService.ChangeOrderItemClass);
        }

        private static List<PropertyDefinition> Definitions(Connection connection, string entityClassId)
        {
            return connection.WebServiceManager.ChangeOrderService.GetPropertyDefinitionsByEntityClassId(entityClassId).Select(ToDefinition).ToList();
        }

        private static PropertyDefinition ToDefinition(WS.PropDef def)
        {
            PropertyDefinition definition = new PropertyDefinition(def.Id, def, def.SysName, def.DispName, PropertyDefinition.ToDataType(def.Typ));
            definition.AssociatedEntityClasses.Add(new EntityClassAssociation(new EntityClass("CO")));
            return definition;
        }

        /// <summary> The values of the orders' properties, system and user-defined (unset ones are left out). </summary>
        public List<PropertyItem> GetPropertiesByChangeOrderId(Connection connection, List<long> changeOrderIds, List<long> propertyDefinitionIds)
        {
            WS.ChangeOrderService service = connection.WebServiceManager.ChangeOrderService;
            Dictionary<long, PropertyDefinition> definitions = connection.WebServiceManager.PropertyService
                .GetPropertyDefinitionInfosByEntityClassId(WS.ChangeOrderService.ChangeOrderClass, null).Select(i => ToDefinition(i.PropDef)).ToDictionary(d => d.Id);
            return service.GetPropertiesByChangeOrderIds(changeOrderIds.ToArray(), propertyDefinitionIds.ToArray())
                .Select(p => new PropertyItem(p.EntityId, definitions[p.PropDefId], p.Val)).ToList();
        }

        /// <summary> Sets the values of user-defined properties: one order for all values, or one order per value. </summary>
        public void UpdateChangeOrderProperties(Connection connection, long[] changeOrderIds, long[] propertyDefinitionIds, object[] values)
        {
            connection.WebServiceManager.ChangeOrderService.UpdateProperties(changeOrderIds, null, propertyDefinitionIds, values);
        }

        /// <summary> The values of the comments' properties (unset ones are left out). </summary>
        public List<PropertyItem> GetPropertiesByMessageId(Connection connection, List<long> messageIds, List<long> propertyDefinitionIds)
        {
            Dictionary<long, PropertyDefinition> definitions = connection.WebServiceManager.PropertyService
                .GetPropertyDefinitionInfosByEntityClassId(WS.ChangeOrderService.MessageClass, null).Select(i => ToDefinition(i.PropDef)).ToDictionary(d => d.Id);
            return connection.WebServiceManager.ChangeOrderService.GetPropertiesByMessageIds(messageIds.ToArray(), propertyDefinitionIds.ToArray())
                .Select(p => new PropertyItem(p.EntityId, definitions[p.PropDefId], p.Val)).ToList();
        }

        /// <summary> The values of the item-row properties of the given items on the orders. </summary>
        public List<AssociationPropertyItem> GetChangeOrderItemRelatedProperties(Connection connection, List<long> changeOrderIds, List<long> propertyDefinitionIds, List<long> itemMasterIds)
        {
            Dictionary<long, PropertyDefinition> definitions = GetChangeOrderItemPropertyDefinitions(connection).ToDictionary(d => d.Id);
            return connection.WebServiceManager.ChangeOrderService
                .GetItemPropertiesByChangeOrderIds(changeOrderIds.ToArray(), propertyDefinitionIds.ToArray(), itemMasterIds.ToArray())
                .Select(p => new AssociationPropertyItem(p.ChangeOrderId, p.Inst.EntityId, p.Inst.PropDefId, definitions[p.Inst.PropDefId].DataType, p.Inst.Val)).ToList();
        }

        /// <summary> Saves item-row property values. </summary>
        public void UpdateChangeOrderItemRelatedProperties(Connection connection, IEnumerable<AssociationPropertyItem> properties)
        {
            List<AssociationPropertyItem> items = properties.ToList();
            if (items.Count == 0)
                return;
            connection.WebServiceManager.ChangeOrderService.UpdateProperties(items.Select(p => p.FromId).ToArray(),
                items.Select(p => p.ToId).ToArray(), items.Select(p => p.PropDefId).ToArray(), items.Select(p => p.Value).ToArray());
        }

        /// <summary>
        /// The masters of the BOM children (recursively when asked) of the items that are not
        /// released and not on the order yet, to add with their parents.
        /// </summary>
        public List<long> GetUnreleasedChildMasterIDsByItemMasterIDs(Connection connection, long changeOrderId, List<long> itemMasterIds, bool recursive)
        {
            var manager = connection.WebServiceManager;
            HashSet<long> released = new HashSet<long>(manager.LifeCycleService.GetAllLifeCycleDefinitions()
                .SelectMany(d => d.StateArray ?? new WS.LfCycState[0]).Where(s => s.IsReleasedState).Select(s => s.Id));
            HashSet<long> onOrder = new HashSet<long>(changeOrderId == 0 ? new long[0]
                : manager.ChangeOrderService.GetAssociationsByChangeOrderId(changeOrderId).Where(a => a.EntityClassId == WS.ChangeOrderService.ItemClass).Select(a => a.MasterId));
            List<long> result = new List<long>();
            HashSet<long> seen = new HashSet<long>(itemMasterIds);
            List<long> parents = itemMasterIds.ToList();
            while (parents.Count > 0)
            {
                long[] parentIds = manager.ItemService.GetLatestItemsByItemMasterIds(parents.ToArray()).Select(i => i.Id).ToArray();
                parents = new List<long>();
                foreach (WS.ItemAssoc assoc in manager.ItemService.GetItemBOMAssociationsByItemIds(parentIds))
                {
                    if (!seen.Add(assoc.CldItemMasterID))
                        continue;
                    WS.Item child = manager.ItemService.GetLatestItemsByItemMasterIds(new[] { assoc.CldItemMasterID }).Single();
                    if (released.Contains(child.LfCycStateId) || onOrder.Contains(child.MasterId))
                        continue;
                    result.Add(child.MasterId);
                    if (recursive)
                        parents.Add(child.MasterId);
                }
            }
            return result;
        }
    }
}
