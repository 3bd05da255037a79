using System.Collections.Generic;

namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyValues
    {
        /// <summary> Every value of every entity, each with its definition. </summary>
        public List<PropertyValue> GetValues()
        {
            List<PropertyValue> all = new List<PropertyValue>();
            foreach (Dictionary<PropertyDefinition, PropertyValue> values in m_values.Values)
            {
                foreach (KeyValuePair<PropertyDefinition, PropertyValue> pair in values)
                {
                    pair.Value.PropertyDefinition = pair.Key;
                    all.Add(pair.Value);
                }
            }
            return all;
        }
    }
}
