namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> One property value of one object: the object's id, the property and the value. </summary>
    public class PropertyItem
    {
        public PropertyItem(long objectId, PropertyDefinition propertyDefinition, object value)
        {
            ObjectID = objectId;
            PropertyDefinition = propertyDefinition;
            Value = value;
        }

        public long ObjectID { get; private set; }

        public PropertyDefinition PropertyDefinition { get; private set; }

        public long PropertyDefinitionID
        {
            get { return PropertyDefinition == null ? 0 : PropertyDefinition.Id; }
        }

        public object Value { get; set; }
    }
}
