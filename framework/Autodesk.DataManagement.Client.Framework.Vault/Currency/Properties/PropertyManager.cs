using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    /// <summary> Reads property definitions and values from the document server for a connection. </summary>
    public partial class PropertyManager
    {
        private readonly Connection m_connection;

        public PropertyManager(Connection connection)
        {
            m_connection = connection;
        }

        /// <summary> The definitions of the entity class (every class has the same here), by system name; ids narrows them down when given. </summary>
        public PropertyDefinitionDictionary GetPropertyDefinitions(PropertyDefinition.EntityClassification entityClass, IEnumerable<long> ids, PropertyDefinitionFilter filter)
        {
            PropertyDefinitionDictionary result = new PropertyDefinitionDictionary();
            foreach (PropDef propDef in m_connection.WebServiceManager.DocumentService.GetAllPropertyDefinitions())
                if (ids == null || ids.Contains(propDef.Id))
                    result[propDef.SysName] = new PropertyDefinition(propDef);
            return result;
        }

        public PropertyValues GetPropertyValues(IEnumerable<IEntity> entities, IEnumerable<PropertyDefinition> definitions, Func<string, bool> progressCallback)
        {
            PropertyValues values = new PropertyValues();
            PropInst[] props = m_connection.WebServiceManager.DocumentService.GetProperties(
                entities.Select(e => e.EntityIterationId).ToArray(), definitions.Select(d => d.Id).ToArray());
            foreach (PropInst prop in props)
                values.SetValue(prop.EntityId, prop.PropDefId, prop.Val);
            return values;
        }
    }
}
