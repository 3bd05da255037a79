using System;
using System.Collections.Generic;

namespace JALVIREX.SDK.Common
{
    /// <summary>
    /// Holds the known provider properties with their current values. GetInstance joins them with
    /// the properties passed to one operation, which take precedence.
    /// </summary>
    public class ProviderPropertyManager
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, KeyValuePair<ProviderPropertyDefinition, string>> _properties =
            new Dictionary<string, KeyValuePair<ProviderPropertyDefinition, string>>(StringComparer.InvariantCultureIgnoreCase);

        public ProviderPropertyManager()
        {
        }

        public ProviderPropertyManager(ProviderPropertyDefinition[] properties, IList<string> values)
        {
            UpdateProperties(properties, values);
        }

        /// <summary>
        /// Sets the value of each property (same index in both lists); unknown properties are added.
        /// </summary>
        public void UpdateProperties(ProviderPropertyDefinition[] properties, IList<string> values)
        {
            if (properties == null)
                return;
            lock (_lock)
            {
                for (int i = 0; i < properties.Length; i++)
                {
                    var property = properties[i];
                    if (property == null || property.Name == null)
                        continue;
                    var value = values != null && i < values.Count ? values[i] : property.DefaultValue;
                    _properties[property.Name] = new KeyValuePair<ProviderPropertyDefinition, string>(property, value);
                }
            }
        }

        public ProviderPropertyManagerInstance GetInstance(IDictionary<string, string> properties)
        {
            lock (_lock)
            {
                return new ProviderPropertyManagerInstance(new Dictionary<string, KeyValuePair<ProviderPropertyDefinition, string>>(_properties, StringComparer.InvariantCultureIgnoreCase), properties);
            }
        }
    }
}
