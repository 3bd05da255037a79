/*
 * Prepares the per-entity revision helpers that a ChangeRevision view model keeps in
 * CollectedChangeRevisionHelpers, keyed by iteration ID. InitializeAddedEntities must run first:
 * it creates a helper for each uncloaked entity and returns those with a real revision scheme.
 * InitializeRevisionNumbers then asks FoundationRequestWrapper for next revision numbers once per
 * master ID and copies them into every stored helper whose iteration ID belongs to that master,
 * skipping IDs with no helper.
 */
using System.Collections.Generic;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Foundation.Services;
using Connectivity.Request.Foundation.Currency;
using System.Collections;
using Connectivity.Services.Document;
using System.Linq;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    public static class ChangeRevisionUtil
    {
        public static IEntity[] InitializeAddedEntities(IChangeRevisionService service,
                                                        ChangeRevision viewModel,
                                                        List<IEntity> entities)
        {
            // Returns null, not an empty array, when there is no input; an empty array comes back
            // only when every entity is cloaked or on the null scheme.
            if (entities == null || entities.Count == 0) return null;
            List<IEntity> list = new List<IEntity>();
            foreach (IEntity entity in entities)
            {
                if (!entity.IsCloaked)
                {
                    string number = service.Revision(entity);
                    if (service.RevisionSchemeId(entity) != RevisionScheme.NullRevisionScheme.ID)
                    {
                        list.Add(entity);
                    }

                    // A helper is stored even for entities on the null revision scheme, so they
                    // stay in the collection though left out of the returned array; a later entity
                    // with the same iteration ID replaces the earlier helper.
                    ChangeRevisionHelper changeRevHelper = new ChangeRevisionHelper(entity,
                        viewModel.RevisionSchemes[service.RevisionSchemeId(entity)],
                        number);
                    viewModel.CollectedChangeRevisionHelpers[entity.EntityIterationId] = changeRevHelper;
                }
            }
            return list.ToArray();
        }

        public static void InitializeRevisionNumbers(IChangeRevisionService service,
                                                     ChangeRevision viewModel,
                                                     IEntity[] availableVersions,
                                                     List<IEntity> versions)
        {
            if (availableVersions == null || availableVersions.Length == 0) return;
            // Keeps the first entity of each master ID, so a master with versions 1 and 2 in the
            // input yields one request instead of two.
            IEnumerable<IEntity> distEnts = availableVersions.Distinct(new VersionComparer(service));
            Dictionary<IEntity, List<long>> idsMapping = new Dictionary<IEntity, List<long>>();
            foreach (IEntity entity in distEnts)
            {
                // Gathers iteration IDs of every entry in versions with the same master, including
                // ones absent from availableVersions.
                List<IEntity> matchEnts = versions.FindAll(ent => ent.EntityMasterId == entity.EntityMasterId);
                if (!idsMapping.ContainsKey(entity))
                {
                    List<long> ids = new List<long>();
                    foreach (IEntity ent in matchEnts)
                    {
                        ids.Add(ent.EntityIterationId);
                    }
                    idsMapping.Add(entity, ids);
                }
                else
                {
                    foreach (FileVersion ver in matchEnts)
                    {
                        idsMapping[entity].Add(ver.VersionId);
                    }
                }
            }

            IList<IEntity> ents = idsMapping.Keys.ToList<IEntity>();
            List<List<string>> lstNewRevs = FoundationRequestWrapper.GetEntityNextRevisionNumbersOfCurrentDefinitions(ents.Cast<IEntity>().ToList());

            int idx = 0;
            // Results are paired with keys by position, so the wrapper's list order must follow
            // ents; each list must hold at least three entries, and its first three become the
            // candidates.
            foreach (List<string> revs in lstNewRevs)
            {
                IEntity ent = ents[idx++];
                foreach (long key in idsMapping[ent])
                {
                    if (viewModel.CollectedChangeRevisionHelpers.ContainsKey(key))
                    {
                        viewModel.CollectedChangeRevisionHelpers[key].NextRevisionNumbers = new string[3] { revs[0], revs[1], revs[2] };
                    }
                }
            }
        }
    }
    /// <summary>
    /// Treats two entities as equal when they share a master ID, whatever their version, and hashes
    /// on that ID to match.
    /// </summary>
    class VersionComparer : IEqualityComparer<IEntity>
    {
        private IChangeRevisionService m_service;

        public VersionComparer(IChangeRevisionService service)
        {
            m_service = service;
        }

        public bool Equals(IEntity x, IEntity y)
        {
            return x.EntityMasterId == y.EntityMasterId;
        }

        public int GetHashCode(IEntity obj)
        {
            return obj.EntityMasterId.GetHashCode();
        }
    }
}
