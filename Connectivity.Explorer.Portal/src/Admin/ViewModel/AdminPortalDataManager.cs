using System;
using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Explorer.Portal.Admin.ViewModel
{
    /// <summary>
    /// Class that can be used to get all metadata required for the Admin Portal application. Implements
    /// caching and intelligent writes to the database for improved performance.
    /// </summary>
    public class AdminPortalDataManager
    {
        /// <summary>
        /// Returns a Dictionary of all PortalDefinitions, keyed by portal ID. Caller is responsible for reading portal
        /// metadata and making any necessary edits. Additive, updates and removal should be performed by invoking the
        /// Add, Update and Delete methods per portal. 
        /// </summary>
        public Dictionary<Guid, PortalDefinition> Portals { get { return m_portals; } }

        /// <summary>
        /// Populates the manager from persistent storage (via the Connectivity API). Cache is wiped then populated.
        /// </summary>
        public void Populate()
        {
            Clear();
            // Mappings must be loaded before portals are linked, because RefreshMappings selects
            // from m_mappings by portal name.
            ServerDataManipulationUtils.GetMappingDefinitions().ForEach(m => { m_mappings.Add(m.Id, m); });
            ServerDataManipulationUtils.GetPortalDefinitions().ForEach(p => { m_portals.Add(p.Id, p); });

            foreach (var portal in m_portals)
            {
                RefreshMappings(portal.Value);
            }
        }

        /// <summary>
        /// Clears the internal cache.
        /// </summary>
        public void Clear()
        {
            m_mappings.Clear();
            m_portals.Clear();

            m_mappingAdditions.Clear();
            m_mappingUpdates.Clear();
            m_mappingRemovals.Clear();
        }

        public void AddMappingToCache(MappingDefinition mapping)
        {
            // Re-adding the same id replaces the queued value, so only the latest version is sent.
            if (m_mappingAdditions.ContainsKey(mapping.Id))
            {
                m_mappingAdditions[mapping.Id] = mapping;
            }
            else
            {
                m_mappingAdditions.Add(mapping.Id, mapping);
            }
        }

        public void UpdateMappingInCache(MappingDefinition mapping)
        {
            // An edit to a mapping that is still queued for addition replaces that addition.
            // Otherwise UpdateMapping would be called for a mapping the server has not yet
            // created.
            if (m_mappingAdditions.ContainsKey(mapping.Id))
            {
                m_mappingAdditions[mapping.Id] = mapping;
            }
            else if (m_mappingUpdates.ContainsKey(mapping.Id))
            {
                m_mappingUpdates[mapping.Id] = mapping;
            }
            else
            {
                m_mappingUpdates.Add(mapping.Id, mapping);
            }
        }

        public void DeleteMappingFromCache(MappingDefinition mapping)
        {
            // Add throws if the same mapping is queued for removal twice. It does not touch the
            // addition or update queues; SubmitMappingChanges reconciles them.
            m_mappingRemovals.Add(mapping.Id, mapping);
        }

        public void SubmitMappingChanges()
        {
            // Fix cache by removing values from update/add cache who are tagged for removal.
            foreach (var id in m_mappingAdditions.Intersect(m_mappingRemovals).Select(p => p.Key).ToList())
            {
                m_mappingAdditions.Remove(id);
                m_mappingRemovals.Remove(id);
            }

            // An update followed by a removal is sent as a removal only. The removal stays queued
            // so the server copy is still deleted.
            foreach (var id in m_mappingUpdates.Intersect(m_mappingRemovals).Select(p => p.Key).ToList())
            {
                m_mappingUpdates.Remove(id);
            }

            // Process Additions.
            foreach (var addition in m_mappingAdditions.Values)
            {
                ServerDataManipulationUtils.CreateMapping(addition);
                // Throws if the id is already cached. Any earlier server calls have already been
                // made by then, and the queues are not cleared.
                m_mappings.Add(addition.Id, addition);
            }
            
            // Process Updates.
            foreach (var update in m_mappingUpdates.Values)
            {
                // The cached copy is passed as the previous state. A missing id throws
                // KeyNotFoundException.
                ServerDataManipulationUtils.UpdateMapping(update, m_mappings[update.Id]);
                m_mappings[update.Id] = update;
            }

            // Process Removals.
            foreach (var deletion in m_mappingRemovals.Values)
            {
                ServerDataManipulationUtils.DeleteMapping(deletion);
                m_mappings.Remove(deletion.Id);
            }

            // Clear out the cache.
            m_mappingAdditions.Clear();
            m_mappingUpdates.Clear();
            m_mappingRemovals.Clear();
        }

        public void CancelMappingChanges()
        {
            m_mappingAdditions.Clear();
            m_mappingUpdates.Clear();
            m_mappingRemovals.Clear();
        }

        /// <summary>
        /// Adds a given PortalDefinition to persistent storage and internal cache.
        /// </summary>
        /// <param name="portal">PortalDefinition to be added to persistent storage.</param>
        public void AddPortal(PortalDefinition portal)
        {
            // Renaming runs first so that the mappings carry the portal's current name when
            // RefreshMappings rebuilds the list from the cache. Mappings that are queued but not
            // yet submitted are not linked.
            FixPortalNameForMappings(portal);
            RefreshMappings(portal);

            // The server is written before the cache, so a failing call leaves m_portals
            // unchanged.
            ServerDataManipulationUtils.CreatePortal(portal);

            m_portals.Add(portal.Id, portal);
        }

        /// <summary>
        /// Updates a given PortalDefinition as well as any child MappingDefinitions in persistent storage and internal cache.
        /// </summary>
        /// <param name="portal">PortalDefinition to be updated in persistent storage.</param>
        public void UpdatePortal(PortalDefinition portal)
        {
            FixPortalNameForMappings(portal);
            RefreshMappings(portal);

            // The cached entry is the previous state. Throws if the portal id is not cached.
            ServerDataManipulationUtils.UpdatePortal(portal, m_portals[portal.Id]);

            m_portals[portal.Id] = portal;
        }

        /// <summary>
        /// Deletes a given PortalDefinition and all child MappingDefinitions from persistent storage and internal cache.
        /// </summary>
        /// <param name="portal">PortalDefinition to be removed from persistent storage.</param>
        public void DeletePortal(PortalDefinition portal)
        {
            // Remove mappings from Portal service.
            foreach (var mapping in portal.Mappings)
            {
                ServerDataManipulationUtils.DeleteMapping(mapping);
                m_mappings.Remove(mapping.Id);
            }

            ServerDataManipulationUtils.DeletePortal(portal);
            m_portals.Remove(portal.Id);
        }

        private void FixPortalNameForMappings(PortalDefinition portal)
        {
            for (int i = 0; i < portal.Mappings.Count; i++)
            {
                if (portal.Mappings[i].PortalName != portal.Name)
                {
                    MappingDefinition portalMapping = portal.Mappings[i];
                    // The server is updated before the local object, so a failure leaves this
                    // mapping's cached name unchanged.
                    ServerDataManipulationUtils.UpdateMappingPortalName(portalMapping, portal.Name);

                    portalMapping.PortalName = portal.Name;
                }
            }
        }

        private void RefreshMappings(PortalDefinition portal)
        {
            portal.Mappings.Clear();
            foreach (var m in m_mappings.Values.Where(m => m.PortalName == portal.Name))
            {
                portal.Mappings.Add(m);
            }
        }

        private Dictionary<Guid, PortalDefinition> m_portals = new Dictionary<Guid, PortalDefinition>();
        private Dictionary<Guid, MappingDefinition> m_mappings = new Dictionary<Guid, MappingDefinition>();

        private Dictionary<Guid, MappingDefinition> m_mappingAdditions = new Dictionary<Guid, MappingDefinition>();
        private Dictionary<Guid, MappingDefinition> m_mappingUpdates = new Dictionary<Guid, MappingDefinition>();
        private Dictionary<Guid, MappingDefinition> m_mappingRemovals = new Dictionary<Guid, MappingDefinition>();
    }
}
