/*
 * Splits the entities by server class and asks each matching service for their values in one call
 * per class, with files read first and items second. Values are written into one shared
 * PropertyValues. Each returned value goes to every entity whose iteration id matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary>
    /// Reads the values of the properties of the entities from the server. The server keeps property
    /// values for file versions ("FILE") and item iterations ("ITEM"); other entities get no values.
    /// </summary>
    public class GetPropertyValues : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<IEntity> m_entities;
        private readonly List<PropertyDefinition> m_propDefs;

        public GetPropertyValues(Connection connection, List<IEntity> entities, List<PropertyDefinition> propDefs)
        {
            m_connection = connection;
            m_entities = entities;
            m_propDefs = propDefs;
        }

        public PropertyValues Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            PropertyValues result = new PropertyValues();
            // Both service methods take an array of iteration ids and an array of definition ids,
            // so each fits the same delegate.
            Read(result, "FILE", m_connection.WebServiceManager.DocumentService.GetProperties);
            Read(result, "ITEM", m_connection.WebServiceManager.ItemService.GetItemProperties);
            Result = result;
        }

        /// <summary>
        /// Reads the values of one class through the given service call and stores them in result.
        /// It returns without a call when there are no entities of that class or no definitions.
        /// </summary>
        private void Read(PropertyValues result, string entityClassId, Func<long[], long[], PropInst[]> getProperties)
        {
            // Null entries are skipped. For example, two files, one item and a null give two file
            // ids here for "FILE" and one id for "ITEM".
            List<IEntity> entities = m_entities.Where(e => e != null && e.ServerEntityClassId == entityClassId).ToList();
            if (entities.Count == 0 || m_propDefs.Count == 0)
                return;
            // One call carries every id of the class. For example, two files and three definitions
            // send one call with two iteration ids and three definition ids.
            foreach (PropInst value in getProperties(entities.Select(e => e.EntityIterationId).ToArray(), m_propDefs.Select(p => p.Id).ToArray()))
            {
                // More than one entity may share an iteration id, and each of them gets the value.
                foreach (IEntity entity in entities.Where(e => e.EntityIterationId == value.EntityId))
                    result.SetValue(entity, m_propDefs.First(p => p.Id == value.PropDefId), value.Val);
            }
        }
    }
}
