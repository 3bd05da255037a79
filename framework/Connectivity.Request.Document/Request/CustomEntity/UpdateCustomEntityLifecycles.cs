/*
 * Moves custom objects through lifecycles by calling the custom entity service with id arrays
 * built from lists that line up by position. Each constructor copies its inputs into lists, so
 * later changes to the source sequences do not affect the call. Execute sends the ids with the
 * comment and sets Result to the same objects that were passed in, without reading them back from
 * the server.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Request.CustomEntity
{
    using CustomEntity = global::Connectivity.Services.Document.CustomEntity;

    /// <summary> Puts each custom object into the definition and state at the same position; the result is the objects. </summary>
    public class UpdateCustomEntityLifeCycleDefinitions : CommonRequest<IEnumerable<CustomEntity>>
    {
        private readonly Connection m_connection;
        private readonly List<CustomEntity> m_entities;
        private readonly List<LifecycleDefinition> m_definitions;
        private readonly List<LifecycleState> m_states;
        private readonly string m_comment;

        public UpdateCustomEntityLifeCycleDefinitions(Connection connection, IEnumerable<CustomEntity> customEntities,
            IEnumerable<LifecycleDefinition> toDefinitions, IEnumerable<LifecycleState> toLifecycleStates, string comment)
        {
            m_connection = connection;
            // Entity i goes with definition i and state i. The three lists are sent in this order,
            // so their lengths and order must match.
            m_entities = customEntities.ToList();
            m_definitions = toDefinitions.ToList();
            m_states = toLifecycleStates.ToList();
            m_comment = comment;
        }

        public override void Execute(RequestContext context)
        {
            m_connection.WebServiceManager.CustomEntityService.UpdateCustomEntityLifeCycleDefinitions(m_entities.Select(e => e.Id).ToArray(),
                m_definitions.Select(d => d.Id).ToArray(), m_states.Select(s => s.Id).ToArray(), m_comment);
            // Result holds the objects as they were given. Their in-memory state does not reflect
            // the new definition or state.
            Result = m_entities;
        }
    }

    /// <summary> Moves each custom object to the state at the same position; the result is the objects. </summary>
    public class UpdateCustomEntityLifecycleStates : CommonRequest<IEnumerable<CustomEntity>>
    {
        private readonly Connection m_connection;
        private readonly List<CustomEntity> m_entities;
        private readonly List<LifecycleState> m_states;
        private readonly string m_comment;

        public UpdateCustomEntityLifecycleStates(Connection connection, IEnumerable<CustomEntity> customEntities,
            IEnumerable<LifecycleState> toLifecycleStates, string comment)
        {
            m_connection = connection;
            m_entities = customEntities.ToList();
            m_states = toLifecycleStates.ToList();
            m_comment = comment;
        }

        public override void Execute(RequestContext context)
        {
            // Entity i is sent with state i, along with the shared comment.
            m_connection.WebServiceManager.CustomEntityService.UpdateCustomEntityLifeCycleStates(m_entities.Select(e => e.Id).ToArray(),
                m_states.Select(s => s.Id).ToArray(), m_comment);
            Result = m_entities;
        }
    }
}
