/*
 * Adds and removes property definitions on custom objects in one custom entity service call. The
 * call takes the objects' ids and the ids of the definitions to add and to remove. The server
 * returns object ids, and each id is mapped back to the matching object that was passed in.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Document.Request.CustomEntity
{
    using CustomEntity = global::Connectivity.Services.Document.CustomEntity;

    /// <summary> Adds and removes property definitions on custom objects; the result is the objects after the change. </summary>
    public class UpdateCustomEntityPropertyDefinitions : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<CustomEntity> m_customEntities;
        private readonly List<PropertyDefinition> m_add;
        private readonly List<PropertyDefinition> m_remove;

        public UpdateCustomEntityPropertyDefinitions(Connection connection, List<CustomEntity> customEntities, List<PropertyDefinition> propDefsToAdd, List<PropertyDefinition> propDefsToRemove)
        {
            m_connection = connection;
            m_customEntities = customEntities;
            // A null add or remove list becomes empty, so the call then sends an empty id array
            // for it.
            m_add = propDefsToAdd ?? new List<PropertyDefinition>();
            m_remove = propDefsToRemove ?? new List<PropertyDefinition>();
        }

        public List<CustomEntity> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            long[] ids = m_connection.WebServiceManager.CustomEntityService.UpdateCustomEntityPropertyDefinitions(
                m_customEntities.Select(c => c.Id).ToArray(), m_add.Select(p => p.Id).ToArray(), m_remove.Select(p => p.Id).ToArray());
            // Result follows the order of the ids the server returns. First throws
            // InvalidOperationException for an id that is not among the inputs, and it picks the
            // first match when ids repeat.
            Result = ids.Select(id => m_customEntities.First(c => c.Id == id)).ToList();
        }
    }
}
