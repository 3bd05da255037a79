using System.Collections.Generic;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    /// <summary> Property definitions by system name. </summary>
    public class PropertyDefinitionDictionary : Dictionary<string, PropertyDefinition>
    {
    }
}
