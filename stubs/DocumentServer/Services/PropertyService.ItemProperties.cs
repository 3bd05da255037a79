// Stand-in for the document server's item system properties (Autodesk.Connectivity.WebServices.PropertyService):
// the properties of item iterations and of their BOM rows, whose values the store's item and BOM-row records give.
using System;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    /// <summary>The system properties of an item iteration (or BOM row), read from its record.</summary>
    internal static class ItemSystemProperties
    {
        private static readonly Tuple<PropDef, Func<StoreData, long, object>>[] s_properties =
        {
            Define(9001, "Number", "Number", DataType.String, (d, id) => ItemValue(d, id, i => i.ItemNum)),
            Define(9002, "Title(Item,CO)", "Title", DataType.String, (d, id) => ItemValue(d, id, i => i.Title)),
            Define(9003, "Description(Item,CO)", "Description", DataType.String, (d, id) => ItemValue(d, id, i => i.Detail)),
            Define(9004, "Revision", "Revision", DataType.String, (d, id) => ItemValue(d, id, i => i.RevNum)),
            Define(9005, "UnitId", "Unit Id", DataType.Numeric, (d, id) => ItemValue(d, id, i => i.UnitId)),
            Define(9006, "Units", "Units", DataType.String, (d, id) => ItemValue(d, id, i => d.Units.Where(x => x.Id == i.UnitId).Select(x => x.UnitName).FirstOrDefault())),
            Define(9009, "ModDate", "Last Updated", DataType.DateTime, (d, id) => ItemValue(d, id, i => i.LastModDate)),
            Define(9010, "LastModifiedUserName", "Last Updated By", DataType.String, (d, id) => ItemValue(d, id, i => i.LastModUserName)),
            Define(9007, "ItemQty", "Item Quantity", DataType.Numeric, (d, id) => d.ItemAssocs.Where(a => a.Id == id).Select(a => (object)a.InstCount).FirstOrDefault()),
            Define(9008, "UnitQty", "Unit Quantity", DataType.Numeric, (d, id) => d.ItemAssocs.Where(a => a.Id == id).Select(a => (object)a.UnitSize).FirstOrDefault()),
        };

        public static PropDef[] Definitions
        {
            get { return s_properties.Select(p => p.Item1).ToArray(); }
        }

        /// <summary>The values of the properties (all when propDefIds is null) of the item iterations or BOM rows that have them.</summary>
        public static PropInst[] Values(StoreData d, long[] entityIds, long[] propDefIds)
        {
            return (from id in entityIds
                    from p in s_properties
                    where propDefIds == null || propDefIds.Contains(p.Item1.Id)
                    let value = p.Item2(d, id)
                    where value != null
                    select new PropInst { EntityId = id, PropDefId = p.Item1.Id, Val = value, ValTyp = p.Item1.Typ }).ToArray();
        }

        private static object ItemValue(StoreData d, long itemId, Func<Item, object> value)
        {
            Item item = d.Items.FirstOrDefault(i => i.Id == itemId);
            return item == null ? null : value(item);
        }

        private static Tuple<PropDef, Func<StoreData, long, object>> Define(long id, string sysName, string dispName, DataType type, Func<StoreData, long, object> value)
        {
            return Tuple.Create(new PropDef { Id = id, SysName = sysName, DispName = dispName, Typ = type, IsSys = true, IsAct = true }, value);
        }
    }
}
