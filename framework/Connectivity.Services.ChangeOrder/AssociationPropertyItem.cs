using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary> A value of an item-row property of a change order: the order (FromId), the item master (ToId), the property and its value. </summary>
    public class AssociationPropertyItem
    {
        public AssociationPropertyItem(long fromId, long toId, long propDefId, PropertyDefinition.EDataType dataType, object value)
        {
            FromId = fromId;
            ToId = toId;
            PropDefId = propDefId;
            DataType = dataType;
            Value = value;
        }

        public long FromId { get; private set; }
        public long ToId { get; private set; }
        public long PropDefId { get; private set; }
        public PropertyDefinition.EDataType DataType { get; private set; }
        public object Value { get; set; }
    }
}
