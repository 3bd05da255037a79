using System.Collections.Generic;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary>
    /// Property definitions by system name; a name with no definition reads as null.
    /// </summary>
    public partial class PropertyDefinitionDictionary : Dictionary<string, PropertyDefinition>
    {
        public new PropertyDefinition this[string systemName]
        {
            get
            {
                PropertyDefinition definition;
                return TryGetValue(systemName, out definition) ? definition : null;
            }
            set { base[systemName] = value; }
        }

        public void Add(PropertyDefinition definition)
        {
            base[definition.SystemName] = definition;
        }
    }
}
