namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    public partial class PropertyManager
    {
        /// <summary> The definition with the system name, or null when the server has none by that name. </summary>
        public PropertyDefinition GetPropertyDefinitionBySystemName(string systemName)
        {
            PropertyDefinition definition;
            GetPropertyDefinitions(PropertyDefinition.EntityClassification.File, null, PropertyDefinitionFilter.IncludeNonDisplayed)
                .TryGetValue(systemName, out definition);
            return definition;
        }
    }
}
