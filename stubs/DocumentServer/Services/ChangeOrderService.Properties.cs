// Stand-in for the document server's change-order properties (Autodesk.Connectivity.WebServices.ChangeOrderService):
// user-defined properties of change orders ("CO") and of the item rows on them ("CO_ITEM_ROW"), kept in the store,
// and the system properties of change orders and of their comments ("FRMMSG"), read from their records.
using System;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class ChangeOrderService
    {
        public const string ChangeOrderClass = "CO";
        public const string ChangeOrderItemClass = "CO_ITEM_ROW";
        public const string MessageClass = "FRMMSG";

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

        /// <summary>The values of the change orders' own properties, system and user-defined (unset values are not returned).</summary>
        public PropInst[] GetPropertiesByChangeOrderIds(long[] changeOrderIds, long[] propDefIds)
        {
            return ReadCO((d, u) => d.ChangeOrderPropValues
                .Where(v => v.ItemMasterId == 0 && changeOrderIds.Contains(v.ChangeOrderId) && propDefIds.Contains(v.PropDefId))
                .Select(v => Inst(d, v.ChangeOrderId, v))
                .Concat(ChangeOrderSystemProperties.Values(d, changeOrderIds, propDefIds)).ToArray());
        }

        /// <summary>The values of the comments' system properties (unset values are not returned).</summary>
        public PropInst[] GetPropertiesByMessageIds(long[] messageIds, long[] propDefIds)
        {
            return ReadCO((d, u) => MessageSystemProperties.Values(d, messageIds, propDefIds));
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

    /// <summary>The system properties of a change order: the number, title and description it shares with items, its state and approval deadline.</summary>
    internal static class ChangeOrderSystemProperties
    {
        private static readonly Tuple<PropDef, Func<StoreData, ChgOrder, object>>[] s_properties =
        {
            Tuple.Create(ItemDef("Number"), (Func<StoreData, ChgOrder, object>)((d, c) => c.Num)),
            Tuple.Create(ItemDef("Title(Item,CO)"), (Func<StoreData, ChgOrder, object>)((d, c) => c.Title)),
            Tuple.Create(ItemDef("Description(Item,CO)"), (Func<StoreData, ChgOrder, object>)((d, c) => c.Descr)),
            Tuple.Create(new PropDef { Id = 9101, SysName = "State", DispName = "State", Typ = DataType.String, IsSys = true, IsAct = true },
                (Func<StoreData, ChgOrder, object>)((d, c) => d.WorkflowStates.Where(s => s.Id == c.StateId).Select(s => s.DispName).FirstOrDefault())),
            Tuple.Create(new PropDef { Id = 9102, SysName = "ApproveDeadline", DispName = "Approval Deadline", Typ = DataType.DateTime, IsSys = true, IsAct = true },
                (Func<StoreData, ChgOrder, object>)((d, c) => c.ApprDeadline)),
        };

        public static PropDef[] Definitions
        {
            get { return s_properties.Select(p => p.Item1).ToArray(); }
        }

        public static PropInst[] Values(StoreData d, long[] changeOrderIds, long[] propDefIds)
        {
            return (from c in d.ChangeOrders
                    where changeOrderIds.Contains(c.Id)
                    from p in s_properties
                    where propDefIds.Contains(p.Item1.Id)
                    let value = p.Item2(d, c)
                    where value != null
                    select new PropInst { EntityId = c.Id, PropDefId = p.Item1.Id, Val = value, ValTyp = p.Item1.Typ }).ToArray();
        }

        private static PropDef ItemDef(string sysName)
        {
            return ItemSystemProperties.Definitions.First(p => p.SysName == sysName);
        }
    }

    /// <summary>The system properties of a comment on a change order: its subject, author, date, the order's state when it was written, and its text.</summary>
    internal static class MessageSystemProperties
    {
        private static readonly Tuple<PropDef, Func<Msg, object>>[] s_properties =
        {
            Define(9201, "ForumMessageSubject", "Subject", DataType.String, m => m.Subject),
            Define(9202, "CreateUserName", "Created By", DataType.String, m => m.CreateUserName),
            Define(9203, "ForumMessageCreateDate", "Created", DataType.DateTime, m => m.CreateDate),
            Define(9204, "State", "State", DataType.String, m => m.StateName),
            Define(9205, "ForumMessageText", "Text", DataType.String, m => m.MsgTxt),
        };

        public static PropDef[] Definitions
        {
            get { return s_properties.Select(p => p.Item1).ToArray(); }
        }

        public static PropInst[] Values(StoreData d, long[] messageIds, long[] propDefIds)
        {
            return (from m in d.ChangeOrderMsgs
                    where messageIds.Contains(m.Id)
                    from p in s_properties
                    where propDefIds.Contains(p.Item1.Id)
                    let value = p.Item2(m)
                    where value != null
                    select new PropInst { EntityId = m.Id, PropDefId = p.Item1.Id, Val = value, ValTyp = p.Item1.Typ }).ToArray();
        }

        private static Tuple<PropDef, Func<Msg, object>> Define(long id, string sysName, string dispName, DataType type, Func<Msg, object> value)
        {
            return Tuple.Create(new PropDef { Id = id, SysName = sysName, DispName = dispName, Typ = type, IsSys = true, IsAct = true }, value);
        }
    }

    /// <summary>A value of an item-row property of a change order.</summary>
    public class ChangeOrderItemPropInst
    {
        public long ChangeOrderId { get; set; }
        public PropInst Inst { get; set; }
    }
}
