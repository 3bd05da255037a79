/*
 * Flattens the per-entity dictionaries into one list, stamping each stored value with the
 * definition and entity it is filed under.
 */
using System.Collections.Generic;

namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyValues
    {
        /// <summary> Every value of every entity, each with its definition. </summary>
        public List<PropertyValue> GetValues()
        {
            List<PropertyValue> all = new List<PropertyValue>();
            foreach (KeyValuePair<IEntity, Dictionary<PropertyDefinition, PropertyValue>> entityValues in m_values)
            {
                foreach (KeyValuePair<PropertyDefinition, PropertyValue> pair in entityValues.Value)
                {
                    // PropertyValue is a class, so these assignments change the objects held in
                    // m_values, not copies; those objects keep their definition and entity
                    // afterwards.
                    pair.Value.PropertyDefinition = pair.Key;
                    pair.Value.Entity = entityValues.Key;
                    all.Add(pair.Value);
                }
            }
            return all;
        }
    }
}
