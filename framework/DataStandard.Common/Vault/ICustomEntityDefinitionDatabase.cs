using System.Collections.Generic;

namespace Common.Vault
{
    /// <summary>The custom entity definitions of the vault, by name pattern.</summary>
    public interface ICustomEntityDefinitionDatabase
    {
        IEnumerable<CustomEntityDefinition> GetEntityTypes(string name);
    }

    public class CustomEntityDefinition
    {
        public string Name { get; set; }
    }
}
