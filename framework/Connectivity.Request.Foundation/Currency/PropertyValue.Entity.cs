namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> A property value with the entity and definition it belongs to. </summary>
    public partial class PropertyValue
    {
        public PropertyValue(IEntity entity, PropertyDefinition definition, object value)
            : this(value)
        {
            Entity = entity;
            PropertyDefinition = definition;
        }

        /// <summary> The entity the value belongs to; null when it was made without one. </summary>
        public IEntity Entity { get; set; }
    }

    public partial class PropertyValues
    {
        /// <summary> Whether the entity has a value of the property, and that value. </summary>
        public bool GetValue(IEntity entity, PropertyDefinition definition, out object value)
        {
            PropertyValue propertyValue;
            bool found = GetValues(entity).TryGetValue(definition, out propertyValue);
            value = found ? propertyValue.Value : null;
            return found;
        }

        /// <summary> Forgets the entity's value of the property. </summary>
        public void RemoveValue(IEntity entity, PropertyDefinition definition)
        {
            GetValues(entity).Remove(definition);
        }
    }
}
