using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    /// <summary> The values read for entities, by entity version and definition. </summary>
    public partial class PropertyValues
    {
        private readonly Dictionary<long, Dictionary<long, object>> m_values = new Dictionary<long, Dictionary<long, object>>();

        internal void SetValue(long entityIterationId, long propertyDefinitionId, object value)
        {
            Dictionary<long, object> values;
            if (!m_values.TryGetValue(entityIterationId, out values))
                m_values.Add(entityIterationId, values = new Dictionary<long, object>());
            values[propertyDefinitionId] = value;
        }

        /// <summary> The value, or null where the entity has none. </summary>
        public object GetValue(IEntity entity, PropertyDefinition definition)
        {
            Dictionary<long, object> values;
            object value;
            if (m_values.TryGetValue(entity.EntityIterationId, out values) && values.TryGetValue(definition.Id, out value))
                return value;
            return null;
        }
    }
}
