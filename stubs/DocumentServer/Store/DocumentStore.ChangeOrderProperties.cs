// Stand-in for the document server's change-order property tables: the user-defined properties of
// change orders ("CO") and of the items on them ("CO_ITEM_ROW"), and their values.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<ChangeOrderPropDef> ChangeOrderPropDefs = new List<ChangeOrderPropDef>();
        public List<ChangeOrderPropValue> ChangeOrderPropValues = new List<ChangeOrderPropValue>();
    }

    /// <summary>A property an administrator defined for change orders or their item rows.</summary>
    public class ChangeOrderPropDef
    {
        public string EntityClassId { get; set; }
        public PropDef PropDef { get; set; }
    }

    /// <summary>A value of a change order's property; ItemMasterId is 0 for the order's own properties.</summary>
    public class ChangeOrderPropValue
    {
        public long ChangeOrderId { get; set; }
        public long ItemMasterId { get; set; }
        public long PropDefId { get; set; }
        public object Val { get; set; }
    }
}
