using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Request.Foundation.Shared
{
    public partial class PropertyUtils
    {
        /// <summary> Whether the property belongs to a BOM row (the link to a child), not to the item: the row's own columns ("..._BomRow") and the BOM_ROW class's properties. </summary>
        public static bool IsBOMRowPropDef(PropertyDefinition definition)
        {
            if (definition == null)
                return false;
            if (definition.SystemName != null && definition.SystemName.EndsWith("_BomRow"))
                return true;
            return definition.AssociatedEntityClasses != null
                && definition.AssociatedEntityClasses.Exists(a => a.EntityClass != null && a.EntityClass.Id == "BOM_ROW");
        }

        /// <summary> Whether the property is one of an associated entity, shown on the entity (named "Class!Property", e.g. "File!VaultStatus"). </summary>
        public static bool IsAssociationPropertyDefinition(PropertyDefinition definition)
        {
            return definition != null && definition.SystemName != null && definition.SystemName.Contains("!");
        }

        /// <summary>
        /// Drops what the client keeps of the entity's values of the properties; the property
        /// requests read the server each time, so there is nothing kept to drop.
        /// </summary>
        public static void ClearPropertyCache(Connection connection, IEntity entity, List<PropertyDefinition> definitions)
        {
        }
    }
}
