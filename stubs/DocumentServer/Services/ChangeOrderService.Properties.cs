// Stand-in for the document server's change-order properties (Autodesk.Connectivity.WebServices.ChangeOrderService):
// user-defined properties of change orders ("CO") and of the item rows on them ("CO_ITEM_ROW"), kept in the store.
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class ChangeOrderService
    {
        public const string ChangeOrderClass = "CO";
        public const string ChangeOrderItemClass = "CO_ITEM_ROW";

        /// <summary>The user-defined properties of the entity class ("CO" or "CO_ITEM_ROW").</summary>
        public PropDef[] GetPropertyDefinitionsByEntityClassId(string entityClassId)
        {
            return ReadCO((d, u) => d.ChangeOrderPropDefs.Where(p => p.EntityClassId == entityClassId).Select(p => p.PropDef).ToArray());
        }

        /// <summary>Defines a new property of the entity class; its system name is its display name.</summary>
        public PropDef AddPropertyDefinition(string entityClassId, string dispName, DataType typ)
        {
            return WriteCO((d, u) =>
            {
                if (d.ChangeOrderPropDefs.Any(p => p.EntityClassId == entityClassId && p.PropDef.DispName == dispName))
                    throw Fault(ErrorAlreadyExists, "A property " + dispName + " exists.");
                PropDef def = new PropDef { Id = d.NewId(), SysName = dispName, DispName = dispName, Typ = typ, IsAct = true };
                d.ChangeOrderPropDefs.Add(new ChangeOrderPropDef { EntityClassId = entityClassId, PropDef = def });
                return def;
            });
        }

        /// <summary>Removes a property definition and its values.</summary>
        public void DeletePropertyDefinition(long propDefId)
        {
            WriteCO((d, u) =>
            {
                d.ChangeOrderPropDefs.RemoveAll(p => p.PropDef.Id == propDefId);
                d.ChangeOrderPropValues.RemoveAll(v => v.PropDefId == propDefId);
                return 0;
            });
        }

        /// <summary>The values of the change orders' own properties (unset values are not returned).</summary>
        public PropInst[] GetPropertiesByChangeOrderIds(long[] changeOrderIds, long[] propDefIds)
        {
            return ReadCO((d, u) => d.ChangeOrderPropValues
                .Where(v => v.ItemMasterId == 0 && changeOrderIds.Contains(v.ChangeOrderId) && propDefIds.Contains(v.PropDefId))
                .Select(v => Inst(d, v.ChangeOrderId, v)).ToArray());
        }

        /// <summary>The values of the item-row properties of the items on the change orders (EntityId: the item master id).</summary>
        public ChangeOrderItemPropInst[] GetItemPropertiesByChangeOrderIds(long[] changeOrderIds, long[] propDefIds, long[] itemMasterIds)
        {
            return ReadCO((d, u) => d.ChangeOrderPropValues
                .Where(v => v.ItemMasterId != 0 && changeOrderIds.Contains(v.ChangeOrderId) && propDefIds.Contains(v.PropDefId) && itemMasterIds.Contains(v.ItemMasterId))
                .Select(v => new ChangeOrderItemPropInst { ChangeOrderId = v.ChangeOrderId, Inst = Inst(d, v.ItemMasterId, v) }).ToArray());
        }

        /// <summary>Sets the values of properties of change orders (itemMasterIds null or 0: the order's own properties); a null value clears it.</summary>
        public void UpdateProperties(long[] changeOrderIds, long[] itemMasterIds, long[] propDefIds, object[] values)
        {
            WriteCO((d, u) =>
            {
                for (int i = 0; i < propDefIds.Length; i++)
                {
                    long coId = changeOrderIds.Length == 1 ? changeOrderIds[0] : changeOrderIds[i];
                    long itemId = itemMasterIds == null ? 0 : itemMasterIds[i];
                    Find(d, coId);
                    if (!d.ChangeOrderPropDefs.Any(p => p.PropDef.Id == propDefIds[i]))
                        throw Fault(ErrorNotFound, "No property " + propDefIds[i] + ".");
                    d.ChangeOrderPropValues.RemoveAll(v => v.ChangeOrderId == coId && v.ItemMasterId == itemId && v.PropDefId == propDefIds[i]);
                    if (values[i] != null)
                        d.ChangeOrderPropValues.Add(new ChangeOrderPropValue { ChangeOrderId = coId, ItemMasterId = itemId, PropDefId = propDefIds[i], Val = values[i] });
                }
                return 0;
            });
        }

        private static PropInst Inst(StoreData d, long entityId, ChangeOrderPropValue v)
        {
            PropDef def = d.ChangeOrderPropDefs.First(p => p.PropDef.Id == v.PropDefId).PropDef;
            return new PropInst { EntityId = entityId, PropDefId = v.PropDefId, Val = v.Val, ValTyp = def.Typ };
        }
    }

    /// <summary>A value of an item-row property of a change order.</summary>
    public class ChangeOrderItemPropInst
    {
        public long ChangeOrderId { get; set; }
        public PropInst Inst { get; set; }
    }
}
