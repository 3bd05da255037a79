using System.Collections.Generic;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> The property values of a set of entities, by entity and definition. </summary>
    public partial class PropertyValues
    {
        private readonly Dictionary<IEntity, Dictionary<PropertyDefinition, PropertyValue>> m_values = new Dictionary<IEntity, Dictionary<PropertyDefinition, PropertyValue>>();

        /// <summary> The values of the entity (empty when it has none). </summary>
        public Dictionary<PropertyDefinition, PropertyValue> GetValues(IEntity entity)
        {
            Dictionary<PropertyDefinition, PropertyValue> values;
            if (!m_values.TryGetValue(entity, out values))
            {
                values = new Dictionary<PropertyDefinition, PropertyValue>();
                m_values.Add(entity, values);
            }
            return values;
        }

        /// <summary> The value of the entity's property, or null when it has none. </summary>
        public object GetValue(IEntity entity, PropertyDefinition definition)
        {
            PropertyValue value;
            return GetValues(entity).TryGetValue(definition, out value) ? value.Value : null;
        }

        public void SetValue(IEntity entity, PropertyDefinition definition, object value)
        {
            GetValues(entity)[definition] = new PropertyValue(entity, definition, value);
        }
    }
}
