using System.Collections.Generic;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    /// <summary> Property definitions by system name. </summary>
    public class PropertyDefinitionDictionary : Dictionary<string, PropertyDefinition>
    {
        /// <summary> The definition of an id; throws when there is none. </summary>
        public PropertyDefinition this[long id]
        {
            get
            {
                foreach (PropertyDefinition definition in Values)
                {
                    if (definition.Id == id)
                        return definition;
                }
                throw new KeyNotFoundException("No property definition " + id + ".");
            }
        }
    }
}
