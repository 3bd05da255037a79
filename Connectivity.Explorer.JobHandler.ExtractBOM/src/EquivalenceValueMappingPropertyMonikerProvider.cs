/*
 * Looks up the property definition with system name "EquivalenceValue" on the current connection
 * and returns the monikers of the content properties mapped to it for the "ITEM" entity class and
 * the "Inventor" provider.
 */
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.Application.VaultBase;
using Connectivity.Services.BOM;

namespace Connectivity.Explorer.JobHandler.ExtractBOM
{
    public class EquivalenceValueMappingPropertyMonikerProvider : IEquivalenceValueMappingPropertyMonikerProvider
    {
        public string[] GetMonikers() 
        {
            return ConnectionManager.Instance.Connection.PropertyManager.GetPropertyDefinitionBySystemName("EquivalenceValue").Mappings.GetContentSourcePropertyMappings("ITEM", "Inventor").Select(x => x.ContentPropertyDefinition.Moniker).ToArray();
        }
    }
}
