using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    public partial class PropertyManager
    {
        /// <summary>
        /// The definitions of an entity class (every class has the same here), by system name, narrowed
        /// by the filter: system and user-defined ones as asked (both when neither is named), active ones
        /// only when asked. The category is not used: definitions are not assigned per category here.
        /// </summary>
        public PropertyDefinitionDictionary GetPropertyDefinitions(string entityClassId, object entityCategory, PropertyDefinitionFilter filterType)
        {
            bool system = (filterType & PropertyDefinitionFilter.IncludeSystem) != 0;
            bool userDefined = (filterType & PropertyDefinitionFilter.IncludeUserDefined) != 0;
            bool activeOnly = (filterType & PropertyDefinitionFilter.OnlyActive) != 0;
            PropertyDefinitionDictionary result = new PropertyDefinitionDictionary();
            foreach (PropertyDefinition definition in GetPropertyDefinitions(PropertyDefinition.EntityClassification.File, null, PropertyDefinitionFilter.IncludeNonDisplayed).Values)
            {
                bool kind = (!system && !userDefined) || (definition.IsSystem ? system : userDefined);
                if (kind && (!activeOnly || definition.IsActive))
                    result[definition.SystemName] = definition;
            }
            return result;
        }

    }

    public static class PropertyManagerSettingsExtensions
    {
        /// <summary> The values of the entities, readable per entity by definition (GetValues); an extension so that calls passing a null progress callback keep the manager's own method. </summary>
        public static PropertyValues GetPropertyValues(this PropertyManager manager, IEnumerable<IEntity> entityOrEntities, IEnumerable<PropertyDefinition> propDefs, PropertyValueSettings settings)
        {
            PropertyValues values = manager.GetPropertyValues(entityOrEntities, propDefs, (System.Func<string, bool>)null);
            values.Definitions = propDefs.ToList();
            values.Entities = entityOrEntities.ToList();
            return values;
        }
    }

    public partial class PropertyValues
    {
        internal List<PropertyDefinition> Definitions { get; set; }

        /// <summary> The values of one entity, by definition (those read for it; null values included). </summary>
        public Dictionary<PropertyDefinition, PropertyValue> GetValues(IEntity entity)
        {
            return (Definitions ?? new List<PropertyDefinition>())
                .ToDictionary(d => d, d => new PropertyValue(d, GetValue(entity, d)));
        }
    }
}
