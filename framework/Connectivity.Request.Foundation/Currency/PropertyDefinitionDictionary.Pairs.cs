using System.Collections.Generic;

namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyDefinitionDictionary
    {
        /// <summary> Adds the definition under the pair's key (a pair of another dictionary of definitions). </summary>
        public void Add(KeyValuePair<string, PropertyDefinition> pair)
        {
            Add(pair.Key, pair.Value);
        }
    }
}
