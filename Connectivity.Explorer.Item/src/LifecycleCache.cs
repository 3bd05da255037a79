using System.Collections.Generic;
using System.Linq;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The vault's lifecycle definitions and their states, read once from the server (again when
    /// asked to refresh), for showing lifecycle names on items.
    /// </summary>
    public class LifecycleCache
    {
        private static LifecycleCache s_instance;
        private readonly List<LifecycleDefinition> m_definitions;

        private LifecycleCache()
        {
            m_definitions = LifecycleServices.Instance.GetAllLifecycleDefinitions(ConnectionManager.Instance.Connection);
        }

        public static LifecycleCache GetInstance(bool refresh = false)
        {
            if (s_instance == null || refresh)
                s_instance = new LifecycleCache();
            return s_instance;
        }

        public List<LifecycleDefinition> LifecycleDefinitions()
        {
            return new List<LifecycleDefinition>(m_definitions);
        }

        public List<LifecycleState> LifecycleStates()
        {
            return m_definitions.SelectMany(d => d.States).ToList();
        }

        /// <summary> The state's display name; empty for no state or one the vault doesn't hold. </summary>
        public string LifecycleStateName(long stateId)
        {
            LifecycleState state = LifecycleStates().FirstOrDefault(s => s.Id == stateId);
            return state == null ? string.Empty : state.DisplayName;
        }

        public string LifecycleDefName(long definitionId)
        {
            LifecycleDefinition definition = m_definitions.FirstOrDefault(d => d.Id == definitionId);
            return definition == null ? string.Empty : definition.DisplayName;
        }
    }
}
