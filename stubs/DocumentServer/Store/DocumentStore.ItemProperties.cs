// Stand-in for the document server's item property tables: the values of the properties of item
// iterations and of BOM rows, part of the serialized store.
using System.Collections.Generic;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<ItemPropValue> ItemPropValues = new List<ItemPropValue>();
    }

    /// <summary>A property value of an item iteration or a BOM row (EntityId is the one or the other).</summary>
    public class ItemPropValue
    {
        public long EntityId { get; set; }
        public long PropDefId { get; set; }
        public object Val { get; set; }
    }
}
