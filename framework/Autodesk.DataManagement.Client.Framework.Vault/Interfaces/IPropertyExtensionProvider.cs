using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

namespace Autodesk.DataManagement.Client.Framework.Vault.Interfaces
{
    /// <summary>
    /// Property values of the entity classes a program adds (registered with
    /// PropertyExtensionRegistration): extra definitions, and values filled before or after the
    /// server's.
    /// </summary>
    public interface IPropertyExtensionProvider
    {
        string[] SupportedEntityClasses { get; }

        void DecoratePropertyDefinitions(Connection vltConn, PropertyDefinitionDictionary existingPropDefs);

        IEnumerable<PropertyDefinition> GetCustomPropertyDefinitions(Connection vltConn, PropertyDefinitionDictionary existingPropDefs);

        void PreGetPropertyValues(Connection vltConn, IEnumerable<IEntity> entities, PropertyDefinitionDictionary propDefs, PropertyValues resultValues, PropertyValueSettings settings);

        void PostGetPropertyValues(Connection vltConn, IEnumerable<IEntity> entities, PropertyDefinitionDictionary propDefs, PropertyValues resultValues, PropertyValueSettings settings);
    }
}
