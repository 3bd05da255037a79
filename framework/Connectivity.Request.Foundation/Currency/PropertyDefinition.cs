using System.Collections.Generic;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary>
    /// A property that entities can have, known by its system name; its value is computed after
    /// the values of the definitions it depends on.
    /// </summary>
    public partial class PropertyDefinition
    {
        public PropertyDefinition(string systemName)
        {
            SystemName = systemName;
            Dependencies = new List<PropertyDefinition>();
        }

        public string SystemName { get; private set; }

        public List<PropertyDefinition> Dependencies { get; private set; }

        public override string ToString()
        {
            return SystemName;
        }
    }
}
