/*
 * Tracks one change-state record per entity for a lifecycle change dialog and turns the user's
 * choices into lifecycle updates. ChangeEntityCollection builds a map of records keyed by entity
 * id, and the query methods read only records marked as affected by the command. Those queries
 * find the definitions and states the affected entities can move to, intersecting the per-entity
 * sets through per-state caches of allowed transitions. The change methods write target
 * definitions and states into the records. The two execute methods then save records with a
 * changed definition and records with a state-only change through separate service calls, and
 * clear the property cache afterwards. BuildRestriction turns server restriction codes and their
 * parameter lists into text and reason pairs plus the entities they name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Autodesk.DataManagement.Client.Framework.Currency;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using static Connectivity.Explorer.Framework.RestrictionsDialog;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Foundation.Services;
using Connectivity.Explorer.DocumentPS.Objects;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using PropertyUtils = Connectivity.Request.Foundation.Shared.PropertyUtils;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    /// <summary>
    /// The map of records starts empty, so ChangeEntityCollection must run before any query or
    /// change method returns anything. The lifecycle definitions are loaded once in the
    /// constructor, and the transitions are loaded once on first use; both are shared by all id
    /// lookups for the life of the instance.
    /// </summary>
    public class ChangeLifecycleState
    {
        /// <summary>
        /// The result is a lazy projection of the current map's values, so it follows the latest
        /// ChangeEntityCollection call each time it is enumerated. It covers every record, affected
        /// or not.
        /// </summary>
        public IEnumerable<IEntity> Entities
        {
            get
            {
                return ChangeStateInfos.Select(i => i.Entity);
            }
        }

        /// <summary>
        /// Returns the change state infos for all entities in the collection.
        /// </summary>
        public IEnumerable<IEntityChangeStateInfo_Const> ChangeStateInfos
        {
            get
            {
                return ChangeStateInfos_;
            }
        }

        /// <summary>
        /// Passes straight to the service. ChangeEntityCollection uses this to decide which
        /// entities to mark as not affected.
        /// </summary>
        public bool IsCheckStateLocked(IEntity entity)
        {
            return ChangeStateService().IsCheckStateLocked(entity);
        }

        /// <summary>
        /// Passes to the service; the view model itself keeps no initial check state.
        /// </summary>
        public bool GetInitialCheckState(IEntity entity)
        {
            return ChangeStateService().GetInitialCheckState(entity);
        }

        /// <summary>
        /// Read from the service on each access and not cached.
        /// </summary>
        public string RelationshipPreferencesCategoryName
        {
            get
            {
                return ChangeStateService().RelationshipPreferencesCategoryName();
            }
        }

        /// <summary>
        /// Replaces the whole map, so an entity missing from the new list loses its record. An
        /// entity present in both the old and new lists keeps its record, and with it any target
        /// definition or state already chosen.
        /// </summary>
        public void ChangeEntityCollection(IEnumerable<IEntity> entities)
        {
            //
            // Rebuild the change state info for each entity, reusing existing ones
            // because the list contains selected entities and their related entities.
            //
            Dictionary<long, IEntityChangeStateInfo> tempInfos = new Dictionary<long, IEntityChangeStateInfo>();

            // Collects the ids of locked entities; the name notwithstanding, they are later marked
            // as not affected.
            List<long> entitiesAffectedByCommand = new List<long>();

            foreach (IEntity entity in entities)
            {
                // This service id is the map key, while GetChangeStateInfo looks entities up by
                // EntityIterationId, so the two values must agree for lookups to find the record.
                long entityId = m_service.GetEntityId(entity);
                // Either lookup yields null when the id is not among the loaded definitions,
                // except that definition ids of zero or below give the shared none definition. A
                // new record is then built from those values.
                LifecycleState entityState = GetStateByStateId(m_service.GetStateId(entity));
                LifecycleDefinition entityDef = GetDefinitionByDefId(m_service.GetDefinitionId(entity));

                // Reuses an existing record even if the entity's state or definition has changed
                // since it was built; only new entities get a record from the service.
                IEntityChangeStateInfo changeStateInfo = m_mapIterationId2ChangeStateInfo.ContainsKey(entityId)?
                    m_mapIterationId2ChangeStateInfo[entityId] : m_service.CreateChangeStateInfo(entity, entityState, entityDef);

                // Locked entities are gathered here and cleared after the loop, because
                // SetAffectedEntities looks records up in the map that has not yet been swapped
                // in.
                if (IsCheckStateLocked(entity))
                {
                    entitiesAffectedByCommand.Add(entityId);
                }

                // Dictionary.Add throws ArgumentException if the same id appears twice in the
                // input, which leaves the old map in place.
                tempInfos.Add(entityId, changeStateInfo);
            }

            // The swap has to come before SetAffectedEntities, which resolves ids through the map
            // field.
            m_mapIterationId2ChangeStateInfo = tempInfos;

            // Example: for entities with ids 1, 2 and 3 where only 2 is locked, the map holds all
            // three records and record 2 has its affected flag set to false.
            if (entitiesAffectedByCommand.Count > 0)
            {
                SetAffectedEntities(entitiesAffectedByCommand, false);
            }
        }

        /// <summary>
        /// Returns the IEntitys that were explicitly selected by the user.
        /// </summary>
        public IEnumerable<IEntity> OriginalSelectedEntities
        {
            get
            {
                // Returns the list given to the constructor itself, not a copy, so changes to that
                // list show here.
                return m_origEntitiesSelected;
            }
        }

        /// <summary>
        /// Returns the change state info for the specified IEntity
        /// </summary>
        /// <param name="entity">The entity whose info is required</param>
        /// <returns>The correct info, or null if it's not found.</returns>
        public IEntityChangeStateInfo_Const GetChangeStateInfo(IEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            // Looks the entity up by EntityIterationId. An entity that was not in the last
            // ChangeEntityCollection input yields null.
            return GetChangeStateInfo_(entity.EntityIterationId);
        }

        /// <summary>
        /// Every id must be in the current map, because the private helper uses each lookup result
        /// directly and a missing id throws NullReferenceException.
        /// </summary>
        public void SetAffectedEntities(IEnumerable<long> entityIds, bool bAffectedByCommand)
        {
            if (entityIds == null)
                throw new ArgumentNullException("entityIds");

            SetAffectedEntities_(entityIds, bAffectedByCommand);
        }

        /// <summary>
        /// Returns the lifecycle definitions available for the specified entity.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public IEnumerable<LifecycleDefinition> GetAvailableDefinitions(IEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            // The result is the repository's assigned definitions for the entity's category, plus
            // the entity's current definition if it is not among them.
            return GetAvailableDefinitions_(entity);
        }

        /// <summary>
        /// The entity must be in the current map; the private helper calls IsValid on the lookup
        /// result without a null check.
        /// </summary>
        public IEnumerable<LifecycleState> GetAvailableStates(IEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            return GetAvailableStates_(entity);
        }

        /// <summary>
        /// Sets the target definition and then resets the target state from it, so any state chosen
        /// earlier for this entity is replaced.
        /// </summary>
        public void ChangeToDefinition(IEntity entity, LifecycleDefinition toDef)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            if (toDef == null)
                throw new ArgumentNullException("toDef");

            ChangeToDefinition_(entity, toDef);
        }

        /// <summary>
        /// Only the target state is written; the target definition stays as it was.
        /// </summary>
        public void ChangeToStateForEntity(IEntity entity, LifecycleState toState)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            if (toState == null)
                throw new ArgumentNullException("toState");

            ChangeToStateForEntity_(entity, toState);
        }

        /// <summary>
        /// Intersects the available definitions of every affected record. No affected records give
        /// an empty result.
        /// </summary>
        public IEnumerable<LifecycleDefinition> FindCommonAvailableDefinitionsForAffectedEntities()
        {
            return FindCommonAvailableDefinitionsForAffectedEntities_();
        }

        /// <summary>
        /// Only affected records whose target definition id equals this definition's id take part
        /// in the intersection.
        /// </summary>
        public IEnumerable<LifecycleState> GetCommonAvailableStatesForAffectedEntities(LifecycleDefinition definition)
        {
            if (definition == null)
                throw new ArgumentNullException("definition");

            return GetCommonAvailableStatesForAffectedEntities_(definition);
        }

        /// <summary>
        /// Returns the shared target state or null; despite the name, the result is a state, not a
        /// flag.
        /// </summary>
        public LifecycleState HasCommonToStateForAllAffectedEntitiesInDefinition(LifecycleDefinition filterDefinition)
        {
            if (filterDefinition == null)
                throw new ArgumentNullException("filterDefinition");

            return HasCommonToStateForAllAffectedEntitiesInDefinition_(filterDefinition);
        }

        /// <summary>
        /// Distinct non-null target definitions of the affected records.
        /// </summary>
        public IEnumerable<LifecycleDefinition> GetAllAffectedToDefinitions()
        {
            return GetAllAffectedToDefinitions_();
        }

        /// <summary>
        /// Applies ChangeToDefinition to every affected record, so each one gets the default state
        /// of the new definition, or keeps its from state when the definition is unchanged.
        /// </summary>
        public void ChangeToDefinitionForAllAffectedEntities(LifecycleDefinition toDefinition)
        {
            if (toDefinition == null)
                throw new ArgumentNullException("toDefinition");

            ChangeToDefinitionForAllAffectedEntities_(toDefinition);
        }

        /// <summary>
        /// Sets the same target state on each affected record in the filter definition and returns
        /// their entities as a lazy sequence.
        /// </summary>
        public IEnumerable<IEntity> ChangeToStateForAffectedEntitiesInDefinition(LifecycleDefinition filterDef, LifecycleState toState)
        {
            if (filterDef == null)
                throw new ArgumentNullException("filterDef");
            if (toState == null)
                throw new ArgumentNullException("toState");

            return ChangeToStateForAffectedEntitiesInDefinition_(filterDef, toState);
        }

        /// <summary>
        /// Saves only records whose definition changed; state-only changes need
        /// ExecuteLifecycleStateChange_ChangeStateOnly.
        /// </summary>
        public LifecycleEntities ExecuteLifecycleStateChange_ChangeDefinitions(string strComment)
        {
            if (strComment == null)
                throw new ArgumentNullException("strComment");

            return ExecuteLifecycleStateChange_ChangeDefinitions_(strComment);
        }

        /// <summary>
        /// Saves only records whose definition is unchanged. The two execute methods together cover
        /// both groups without overlap.
        /// </summary>
        public LifecycleEntities ExecuteLifecycleStateChange_ChangeStateOnly(string strComment)
        {
            if (strComment == null)
                throw new ArgumentNullException("strComment");

            return ExecuteLifecycleStateChange_ChangeStateOnly_(strComment);
        }

        /// <summary>
        /// The ref argument is always overwritten, even when no restriction names an entity.
        /// </summary>
        public ArrayList BuildRestriction(IList<ExceptionRestriction> restrictionObjects,
            ref LifecycleEntities outRestrictionEntities)
        {
            if (restrictionObjects == null)
                throw new ArgumentNullException("restrictionObjects");

            return BuildRestriction_(restrictionObjects, ref outRestrictionEntities);
        }

        /// <summary>
        /// Takes all the entities selected by the user and creates a relationship gatherer to retrieve
        /// their related entities.  Call this prior to displaying the dialog.
        /// </summary>
        /// <returns>The created relationship gatherer.</returns>
        public IRelationshipGatherer CreateRelationshipGatherer()
        {
            // Built from the original selection only, not from the current map.
            m_gatherer = m_service.CreateRelationshipGatherer(m_origEntitiesSelected);

            return m_gatherer;
        }

        /// <summary>
        /// Gives callers direct access to the service the view model delegates to.
        /// </summary>
        public IChangeStateService ChangeStateService()
        {
            return m_service;
        }

        /// <summary>
        /// Passes straight to the service.
        /// </summary>
        public EViewOptions GetSupportedViewOptions()
        {
            return m_service.GetSupportedViewOptions();
        }

        /// <summary>
        /// Features are asked for using the original selection, not the gathered related entities.
        /// </summary>
        public RelationshipFeatures GetSupportedRelationshipFeatures()
        {
            return m_service.GetSupportedRelationshipFeatures(m_origEntitiesSelected);
        }

        /// <summary>
        /// The list is kept by reference. The definitions are fetched once here and back every
        /// later state and definition id lookup.
        /// </summary>
        public ChangeLifecycleState(IChangeStateService service, 
            List<IEntity> origEntitiesSelected, 
            long? changeOrderId = null)
        {
            m_service = service;
            m_origEntitiesSelected = origEntitiesSelected;
            // Definitions added on the server after construction are not seen by this instance.
            m_allLifecycleDefinitions =
                DocumentPSRequestWrappers.GetAllLifecycleDefinitionsRequestWrapper();

            m_changeOrderId = changeOrderId;
        }

        /// <summary>
        /// Picks the service registered for the first entity's class id, so the list must not be
        /// empty (First throws on an empty list), and that one service handles all the entities.
        /// </summary>
        public ChangeLifecycleState(List<IEntity> origEntitiesSelected, long? changeOrderId = null) 
            : this(CommonApp.Instance.Services.Get<IChangeStateService, string>(origEntitiesSelected.First().EntityClassId), origEntitiesSelected, changeOrderId)
        {
        }

        /// <summary>
        /// Call this right before showing the dialog.
        /// </summary>
        public void ShowingUI()
        {
            m_service.ShowingUI();
        }

        /// <summary>
        /// Passes straight to the service; nothing in this class changes.
        /// </summary>
        public void UpdateBulkRestrictions(object restrictionManagerObj, List<IEntity> entities)
        {
            m_service.UpdateBulkRestrictions(restrictionManagerObj, entities);
        }

        /// <summary>
        /// The dialog result comes from the service.
        /// </summary>
        public System.Windows.Forms.DialogResult ClosingUI(List<IEntity> entities)
        {
            return m_service.ClosingUI(entities);
        }

        /// <summary>
        /// Shared instance, compared by Contains in GetAvailableDefinitions and returned for
        /// definition ids of zero or below.
        /// </summary>
        private LifecycleDefinition NoneDefinition
        {
            get
            {
                return LifecycleDefinition.NoneDefinition;
            }
        }

        // internal helpers
        private IEntityChangeStateInfo GetChangeStateInfo_(long entityId)
        {
            IEntityChangeStateInfo retVal;
            // TryGetValue leaves retVal null for an unknown id, so callers get null instead of an
            // exception.
            m_mapIterationId2ChangeStateInfo.TryGetValue(entityId, out retVal);
            return retVal;
        }

        /// <summary>
        /// The same values that ChangeStateInfos exposes, typed as the mutable interface for
        /// internal use.
        /// </summary>
        private IEnumerable<IEntityChangeStateInfo> ChangeStateInfos_
        {
            get
            {
                return m_mapIterationId2ChangeStateInfo.Values;
            }
        }
        /// <summary>
        /// A lazy filter, so a flag change made through SetAffectedEntities shows in any later
        /// enumeration.
        /// </summary>
        private IEnumerable<IEntityChangeStateInfo> GetAffectedChangeStateInfos()
        {
            return ChangeStateInfos_.Where(i => i.AffectedByCommand);
        }

        /// <summary>
        /// Records with no target definition are skipped, and Distinct removes repeats, so three
        /// records aimed at the same definition add it once.
        /// </summary>
        private IEnumerable<LifecycleDefinition> GetAllAffectedToDefinitions_()
        {
            return GetAffectedChangeStateInfos().Where(i => i.ToDefinition != null).Select(i => i.ToDefinition).Distinct();
        }

        // common helpers
        private LifecycleState HasCommonToStateForAllAffectedEntitiesInDefinition_(LifecycleDefinition filterDefinition)
        {
            // retrieve all affected changed state info entries that are not cloaked
            var selectedInfos = GetAffectedChangeStateInfos().Where(info =>
                    !info.IsCloaked &&
                    info.ToDefinitionId == filterDefinition.Id);

            // No matching record means there is no common state, which is reported as null, the
            // same as a mismatch.
            if (!selectedInfos.Any()) 
                return null;

            // check if all have the same target state
            var firstInfo = selectedInfos.First();
            // The query is deferred and is evaluated again here. Example: targets 7, 7, 7 return
            // state 7; targets 7, 7, 8 return null.
            if (selectedInfos.FirstOrDefault(wrapper => wrapper.ToStateId != firstInfo.ToStateId) != null)
                return null;

            return firstInfo.ToState;
        }

        /// <summary>
        /// Gives the states an info could move to, measured from where it will stand after any
        /// definition change.
        /// </summary>
        private IEnumerable<LifecycleState> 
            FindAvailableStates_GetAllowedNextStates(IEntityChangeStateInfo_Const info)
        {
            // With a changed definition the from state belongs to the old definition, so the new
            // definition's default state is the starting point.
            LifecycleState curState = info.IsDefinitionChanged() ? info.ToDefinition.GetDefaultState() : info.FromState;
            return GetAllowedNextStates(curState.Id);
        }

        /// <summary>
        /// Finds the intersection of all the available states for a given to definition
        /// </summary>
        private IEnumerable<LifecycleState> GetCommonAvailableStatesForAffectedEntities_(LifecycleDefinition definition)
        {
            // A definition id of zero yields no states, matching the zero check in
            // GetAvailableStates_.
            if (definition == null || definition.Id == 0)
                return Enumerable.Empty<LifecycleState>();

            // Each element is the allowed-next-state list of one affected record in this
            // definition.
            var availableStates =
                GetAffectedChangeStateInfos().Where(info => info.ToDefinitionId == definition.Id).
                    Select(info => FindAvailableStates_GetAllowedNextStates(info));

            // Aggregate without a seed throws on an empty sequence, so the empty case is returned
            // first.
            if (!availableStates.Any())
                return Enumerable.Empty<LifecycleState>();

            // Example: records allowing {A, B, C} and {B, C, D} give {B, C}. Intersect uses
            // LifecycleState's equality, and the result is ordered by DisplayOrder.
            return availableStates.Aggregate((currStates, states) => currStates.Intersect(states)).OrderBy(state => state.DisplayOrder);
        }

        /// <summary>
        /// Changes only the affected flag; target definitions and states stay as set.
        /// </summary>
        private void SetAffectedEntities_(IEnumerable<long> entityIds, bool bAffectedByCommand)
        {
            foreach (long id in entityIds)
            {
                GetChangeStateInfo_(id).SetAffectedByCommand(bAffectedByCommand);
            }
        }

        /// <summary>
        /// Passes the lazy affected filter on, so it is evaluated when the result is enumerated.
        /// </summary>
        private IEnumerable<LifecycleDefinition> FindCommonAvailableDefinitionsForAffectedEntities_()
        {
            var affectedChangeStateInfos = GetAffectedChangeStateInfos();
            return FindCommonAvailableDefinitions_(affectedChangeStateInfos);
        }

        /// <summary>
        /// Finds the list of available definitions that each specified entity can change to
        /// </summary>
        private IEnumerable<LifecycleDefinition> FindCommonAvailableDefinitions_(IEnumerable<IEntityChangeStateInfo_Const> infos)
        {
            // Uses the info overload directly, so no map lookup is needed.
            var availableDefinitions =
                infos.Select(i => GetAvailableDefinitions(i));

            // Guards Aggregate, which throws on an empty sequence.
            if (!availableDefinitions.Any())
                return Enumerable.Empty<LifecycleDefinition>();

            // Example: one entity with {D1, D2, none} and another with {D2, none} give {D2, none}.
            // Because the current definition is added per entity, entities in different
            // definitions may share nothing.
            return availableDefinitions.Aggregate(
                (intersectDefs, defs) => intersectDefs.Intersect(defs));
        }

        // Generic utility functions

        private LifecycleState GetStateByStateId(long stateId)
        {
            // Searches the states of every loaded definition and returns null when none has this
            // id; the first match wins.
            return m_allLifecycleDefinitions.SelectMany(def => def.States).
                FirstOrDefault(state => state.Id == stateId);
        }

        private LifecycleDefinition GetDefinitionByDefId(long defId)
        {
            // Id 0 (or -1, as a file with no lifecycle reports it) means no lifecycle; the shared
            // none definition is returned instead of searching, since it is not in the loaded list.
            if (defId <= 0)
            {
                return NoneDefinition;
            }
            // Find returns null when the id is not among the loaded definitions.
            return m_allLifecycleDefinitions.Find((def =>  def.Id == defId));
        }

        /// <summary>
        /// Returns all IEntitys affected by filterDef
        /// </summary>
        private IEnumerable<IEntityChangeStateInfo> GetAffectedEntitiesForDefinition(LifecycleDefinition filterDef)
        {
            // Read once, so the lambda compares against a fixed value.
            long filterId = filterDef.Id;
            return this.GetAffectedChangeStateInfos().Where(i => i.ToDefinitionId == filterId);
        }

        private IEnumerable<LifecycleState> GetAvailableStates_(IEntity entity)
        {
            IEnumerable<LifecycleState> empty = Enumerable.Empty<LifecycleState>();

            // The entity must be in the map; a null result here fails on the IsValid call.
            IEntityChangeStateInfo_Const wrapper = GetChangeStateInfo(entity);
            // An invalid record has no states to offer.
            if (!wrapper.IsValid())
                return empty;

            // A target definition id of zero yields no states, the same as the zero check in
            // GetCommonAvailableStatesForAffectedEntities_.
            if (wrapper.ToDefinitionId == 0)
                return empty;

            // When the definition changed, the new definition's default state is used as the
            // starting point, as in FindAvailableStates_GetAllowedNextStates.
            if (wrapper.IsDefinitionChanged())
            {
                return GetAllowedNextStates(wrapper.ToDefinition.GetDefaultState().Id);
            }
            else
            {
                return GetAllowedNextStates(wrapper.FromStateId);
            }
        }

        /// <summary>
        /// Runs after each save, even when nothing was saved, and covers every entity in the map,
        /// not only those saved.
        /// </summary>
        private void ClearDynamicPropertyCache()
        {
            IEnumerable<IEntity> entities = this.Entities;
            // One folder among the entities is enough to clear the whole cache.
            if (entities.Where(i => i.EntityClassId == "FLDR").Count() > 0)
            {
                // folders affect property expressions for all the files,
                // so we need to clear the whole cache.
                FoundationRequestWrapper.ClearPropertyCache();
                // After a full clear, the navigation control is refreshed as well.
                ExplorerApp.Application.ExplorerForm.NavigationControl.RefreshControl();
            }
            else
            {
                // Otherwise only the dynamic properties of these entities are cleared.
                FoundationRequestWrapper.ClearPropertyCacheByEntity(entities, PropertyUtils.EClearType.DynamicOnly);
            }
        }

        /// <summary>
        /// Collects distinct entities named by restriction records; a null info or entity adds
        /// nothing.
        /// </summary>
        private void BuildRestriction_AddToSpecificEntityList(
            IEntityChangeStateInfo_Const info, List<IEntity> entities)
        {
            if (info == null) return;

            IEntity entity = info.Entity;
            if (entity != null)
            {
                // Contains stops the same entity from being listed twice when several restrictions
                // name it.
                if (!(entities.Contains(entity)))
                    entities.Add(entity);
            }
        }

        /// <summary>
        /// Each restriction with a non-null parameter list gives at most one text and reason pair,
        /// in input order. Entries whose text stays empty are dropped.
        /// </summary>
        private ArrayList BuildRestriction_(IList<ExceptionRestriction> restrictionObjects,
            ref LifecycleEntities outRestrictionLifecycleEntities)
        {
            // Holds RestrictionReasonPair objects; the untyped list is what the caller receives.
            ArrayList list = new ArrayList();
            // Distinct entities named by the helper-based cases, returned through the ref
            // parameter.
            List<IEntity> restrictionEntities = new List<IEntity>();

            foreach (ExceptionRestriction restrictionObj in restrictionObjects)
            {
                IList<string> Params = restrictionObj.Params;
                string strRestriction = string.Empty;
                string strReason = string.Empty;
                IEntityChangeStateInfo_Const StateInfo = null;
                // A restriction without parameters adds neither a pair nor an entity.
                if (Params != null)
                {
                    // Cases with a helper both fill the strings and return the matching record.
                    // The cases that set the strings inline return no record, so they never add an
                    // entity.
                    switch (restrictionObj.RestrictionCode)
                    {
                        case ENErrorCode.ERR_FILE_CHECKEDOUT:
                            // These inline cases use Params[0] directly as the restriction text,
                            // so the list needs at least one entry.
                            strRestriction = Params[0];
                            strReason = Resource.IDS_Error_Description_FileCheckedOut;
                            break;
                        case ENErrorCode.ERR_FILE_NOT_CHECKEDOUT:
                            strRestriction = Params[0];
                            strReason = Resource.IDS_Error_Description_FileNotCheckedOut;
                            break;
                        case ENErrorCode.ERR_MAXIMUM_REVISION:
                            StateInfo = BuildRestrictionAndReasonFor4004(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_ACTIONNOTPERMITTED:
                            StateInfo = BuildRestrictionAndReason(ref strRestriction,
                                    ref strReason, Params, RestrictionType.Permission);
                            break;
                        case ENErrorCode.ERR_FINALTOSTATENOTREACHABLE:
                            StateInfo = BuildRestrictionAndReasonFor5002(ref strRestriction, ref strReason, Params);
                            break;

                        case ENErrorCode.ERR_CRITERIANOTMET:
                            StateInfo = BuildRestrictionAndReason(ref strRestriction,
                                    ref strReason, Params, RestrictionType.PropertyCompliance);
                            break;
                        case ENErrorCode.ERR_CHILD_NOTINSYNC:
                            StateInfo = BuildRestrictionAndReasonFor5005(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_FOLDER_CHILD_NOTRELEASED:
                            StateInfo = BuildRestrictionAndReasonFor5006(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_FOLDERHASLINK:
                            StateInfo = BuildRestrictionAndReasonFor5007(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_FOLDER_LINK_NOTRELEASED:
                            StateInfo = BuildRestrictionAndReasonFor5008(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_FOLDER_CUSTOMENTITYHASLINK:
                            StateInfo = BuildRestrictionAndReasonFor5009(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_FILEITEM_NOTRELEASED:
                            StateInfo = BuildRestrictionAndReasonFor5010(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_FILEITEM_LINKED_NOTRELEASED:
                            StateInfo = BuildRestrictionAndReasonFor5011(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_FILE_ASSOCITEM_VERSION_NOTUPTODATE:
                            StateInfo = BuildRestrictionAndReasonFor5012(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_CHILDFILE_WAS_RELEASED:
                            StateInfo = BuildRestrictionAndReasonFor5013(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_CHILDFOLDER_WAS_RELEASED:
                            StateInfo = BuildRestrictionAndReasonFor5014(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_CHILDITEM_WAS_RELEASED:
                            StateInfo = BuildRestrictionAndReasonFor5015(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_FILEITEM_LINKED_WAS_RELEASED:
                            StateInfo = BuildRestrictionAndReasonFor5016(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_CHILDITEM_HAS_NOT_BEEN_RELEASED:
                            StateInfo = BuildRestrictionAndReasonFor5017(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERR_PEER_REVIEW:
                            StateInfo = BuildRestrictionAndReasonFor5018(ref strRestriction, ref strReason, Params);
                            break;
                        case ENErrorCode.ERROR_MANUAL_STATE_CHANGE_NOTALLOWED:
                            // Unlike the other inline cases, this one reads Params[0] through
                            // restrictionObj; the list is the same.
                            strRestriction = restrictionObj.Params[0];
                            strReason = Resource.IDS_Error_Description_FileManualLifecycleStateChangeNotAllowed;
                            break;
                        case ENErrorCode.ERROR_FILE_CONTROLLED_BY_CHANGE_ORDER:
                            strRestriction = restrictionObj.Params[0];
                            strReason = Resource.IDS_PR_FILE_CONTROLLED_BY_CO;
                            break;
                        case ENErrorCode.ERROR_FILE_NOT_CONTROLLED_BY_THIS_CHANGE_ORDER:
                            strRestriction = restrictionObj.Params[0];
                            strReason = Resource.IDS_PR_FILE_NOT_CONTROLLED_BY_THIS_CO;
                            break;
                        // Both text and reason come from the parameters, so this case needs at
                        // least two entries.
                        case ENErrorCode.ERROR_MAXIMUM_REVISION:
                            strRestriction = restrictionObj.Params[0];
                            strReason = restrictionObj.Params[1];
                            break;
                        default:
                            // Unlisted codes are handed to the service, which fills both strings
                            // through out parameters.
                            m_service.BuildRestrictionAndReason(restrictionObj, out strRestriction, out strReason);
                            break;
                    }

                    // When a helper rejects its parameters it returns null and leaves the strings
                    // empty, so the entry adds nothing here or below.
                    BuildRestriction_AddToSpecificEntityList(StateInfo, restrictionEntities);

                    // Example: a helper given two parameters where it needs three returns null,
                    // strRestriction stays empty, and no pair is added.
                    if (!(string.IsNullOrEmpty(strRestriction)))
                    {
                        list.Add(new RestrictionReasonPair(strRestriction, strReason));
                    }
                }
            }

            // Assigned even when the list is empty, so the caller always gets a fresh object.
            outRestrictionLifecycleEntities = new LifecycleEntities(restrictionEntities);

            return list;
        }

        /// <summary>
        /// Changes the definition and sets the state. This always modifies the definition,
        /// regardless of whether the definition has changed or not.
        /// </summary>
        private LifecycleEntities ExecuteLifecycleStateChange_ChangeDefinitions(
            IEnumerable<IEntityChangeStateInfo_Const> infos, string strComment)
        {
            // An empty set skips the service call and returns the shared empty result.
            if (infos.Count() == 0)
                return LifecycleEntities.EmptyEntities;

            // The entity list is materialized, but the state and definition sequences are lazy
            // projections of the same infos, evaluated again by Count and by the service.
            List<IEntity> entitiesToChange = infos.Select(i => i.Entity).ToList();
            IEnumerable<LifecycleState> toStates = infos.Select(i => i.ToState);
            IEnumerable<LifecycleDefinition> toDefinitions = infos.Select(i => i.ToDefinition);

            // The service pairs entities, definitions and states by position, so all three lengths
            // must agree.
            if (toStates.Count() != toDefinitions.Count() ||
                entitiesToChange.Count() != toStates.Count() ||
                entitiesToChange.Count() != toDefinitions.Count())
            {
                throw new InvalidOperationException("entitiesToChange, toStates and toDefinitions must be the same length.");
            }

            // Sends every definition even when it is unchanged, together with the change order id.
            IEnumerable<IEntity> results = m_service.UpdateLifecycleDefinitions(ConnectionManager.Instance.Connection,
                entitiesToChange, toDefinitions, toStates, strComment, m_changeOrderId);

            return new LifecycleEntities(results);
        }

        /// <summary>
        /// This will only change the state -- the definition is left alone.
        /// </summary>
        private LifecycleEntities ExecuteLifecycleStateChange_ChangeStateOnly(
            IEnumerable<IEntityChangeStateInfo_Const> infos, string strComment)
        {
            // An empty set skips the service call.
            if (infos.Count() == 0)
                return LifecycleEntities.EmptyEntities;

            List<IEntity> entitiesToChange = infos.Select(i => i.Entity).ToList();
            IEnumerable<LifecycleState> toStates = infos.Select(i => i.ToState);

            // The service pairs entities and states by position.
            if (entitiesToChange.Count() != toStates.Count())
            {
                throw new InvalidOperationException("entitiesToChange and toStates must be the same length.");
            }

            // Only target states are sent; definitions are left alone.
            IEnumerable<IEntity> results = m_service.UpdateLifecycleStates(ConnectionManager.Instance.Connection,
                entitiesToChange, toStates, strComment, m_changeOrderId);

            return new LifecycleEntities(results);
        }

        /// <summary>
        /// The infos are mutable records; setting the state changes the map's entries in place.
        /// </summary>
        private IEnumerable<IEntity> ChangeToStateForAffectedEntitiesInDefinition_(LifecycleDefinition filterDef, LifecycleState toState)
        {
            // A lazy query; the loop and the returned projection each evaluate it again.
            var infos = GetAffectedEntitiesForDefinition(filterDef);

            foreach (var info in infos)
            {
                // update the info so the target state is correct when saving.
                info.SetToState(toState);
            }

            // Enumerated later, this re-runs the filter, so it reflects the records' flags and
            // target definitions at that time.
            return infos.Select(i => i.Entity);
        }

        /// <summary>
        /// Selects what GetValidAndChosenAndChanged yields and keeps those whose definition
        /// changed.
        /// </summary>
        private LifecycleEntities ExecuteLifecycleStateChange_ChangeDefinitions_(string strComment)
        {
            // ChangeStateInfos goes through the const interface that the extension method takes.
            var infosToSave = ChangeStateInfos.GetValidAndChosenAndChanged().Where(
                i => i.IsDefinitionChanged());

            LifecycleEntities ret = ExecuteLifecycleStateChange_ChangeDefinitions(infosToSave, strComment);
            // Runs after the service call; if the service throws, the cache is not cleared.
            ClearDynamicPropertyCache();
            return ret;
        }

        /// <summary>
        /// Keeps the records whose definition is unchanged, the complement of the definition-change
        /// path.
        /// </summary>
        private LifecycleEntities ExecuteLifecycleStateChange_ChangeStateOnly_(string strComment)
        {
            // Records from GetValidAndChosenAndChanged with an unchanged definition.
            var infosToSave = ChangeStateInfos.GetValidAndChosenAndChanged().Where(
                i => !i.IsDefinitionChanged());

            LifecycleEntities ret = ExecuteLifecycleStateChange_ChangeStateOnly(infosToSave, strComment);
            ClearDynamicPropertyCache();
            return ret;
        }

        /// <summary>
        /// A missing entity makes the lookup return null, so the entity must be in the map.
        /// </summary>
        private void ChangeToStateForEntity_(IEntity entity, LifecycleState toState)
        {
            GetChangeStateInfo_(entity.EntityIterationId).SetToState(toState);
        }

        /// <summary>
        /// Enumerates the affected filter while changing each record's targets; the affected flags
        /// are not changed, so the set stays the same.
        /// </summary>
        private void ChangeToDefinitionForAllAffectedEntities_(LifecycleDefinition toDefinition)
        {
            foreach (var info in GetAffectedChangeStateInfos())
            {
                ChangeToDefinition_(info, toDefinition);
            }
        }

        /// <summary>
        /// Looks up by EntityIterationId; the entity must be in the map.
        /// </summary>
        private void ChangeToDefinition_(IEntity entity, LifecycleDefinition toDef)
        {
            IEntityChangeStateInfo info = GetChangeStateInfo_(entity.EntityIterationId);

            this.ChangeToDefinition_(info, toDef);
        }

        /// <summary>
        /// The definition must be set first, because the target state is worked out from the new
        /// definition.
        /// </summary>
        private void ChangeToDefinition_(IEntityChangeStateInfo stateInfo, LifecycleDefinition toDef)
        {
            stateInfo.SetToDefinition(toDef);

            // Example: a record moving from definition 3 to definition 5 gets definition 5's
            // default state; a record whose target is still 3 keeps its from state.
            LifecycleState targetState = this.ChangeToDefinition_GetToState(stateInfo);
            stateInfo.SetToState(targetState);
        }

        /// <summary>
        /// Finds the default state for the target definition. If the from definition and to definition
        /// are the same, then it returns the from state. This is because we normally want to preserve
        /// states when those types of changes occur.
        /// </summary>
        private LifecycleState ChangeToDefinition_GetToState(IEntityChangeStateInfo_Const stateInfo)
        {
            // A target definition id of zero has no states, so the target state is cleared.
            if (stateInfo.ToDefinitionId == 0)
            {
                return null;
            }
            else if (!stateInfo.IsDefinitionChanged())
            {
                // An unchanged definition keeps the state the entity already has.
                return stateInfo.FromState;
            }
            else
            {
                // The default state of the new definition.
                return stateInfo.ToDefinition.GetDefaultState();
            }
        }

        /// <summary>
        /// Loads each from state at most once per instance; later calls reuse the stored list.
        /// </summary>
        private void CacheValidTransitionsPerState(long fromStateId)
        {
            // Without this check, Dictionary.Add would throw on a second call for the same state.
            if (m_validTransitionsPerState.ContainsKey(fromStateId))
                return;

            IEnumerable<LifecycleTransition> availTransitions = GetValidTransitionsForState(fromStateId);
            // A null result is stored as empty, so readers of the cache never see null.
            if (availTransitions == null)
                availTransitions = Enumerable.Empty<LifecycleTransition>();

            m_validTransitionsPerState.Add(fromStateId, availTransitions);
        }

        /// <summary>
        /// Builds the target states of valid transitions out of fromStateId and adds the current
        /// state itself.
        /// </summary>
        private IEnumerable<LifecycleState> DetermineAllowedNextStates(long fromStateId)
        {
            CacheValidTransitionsPerState(fromStateId);

            // Transitions whose target id is -1 are skipped, and target ids not among the loaded
            // definitions map to null, which the last filter removes.
            var states = m_validTransitionsPerState[fromStateId].
                Where(transition => transition.ToStateId != -1).
                Select(transition => GetStateByStateId(transition.ToStateId));

            // add the current state
            LifecycleState fromState = GetStateByStateId(fromStateId);
            // The current state is added so staying put is always offered. Example: state 10 with
            // transitions to 11 and 12 gives {11, 12, 10}.
            if (fromState != null && !states.Contains(fromState))
            {
                states = states.Concat(new LifecycleState[] {fromState});
            }

            // Drops null states, which come from ids not found in the loaded definitions.
            return states.Where(s => s != null);
        }

        /// <summary>
        /// Fills the allowed-next-state cache once per from state.
        /// </summary>
        private void CacheAllowedNextStates(long fromStateId)
        {
            if (m_allowedNextStatesPerState.ContainsKey(fromStateId))
                return;

            // The stored value is a deferred query, so it runs against the cached transitions each
            // time it is enumerated.
            IEnumerable<LifecycleState> nextStates = DetermineAllowedNextStates(fromStateId).OrderBy(s => s.DisplayOrder);
            m_allowedNextStatesPerState.Add(fromStateId, nextStates);
        }

        /// <summary>
        /// The cache fill always runs before the indexer, so the key is present.
        /// </summary>
        private IEnumerable<LifecycleState> GetAllowedNextStates(long fromStateId)
        {
            CacheAllowedNextStates(fromStateId);

            return m_allowedNextStatesPerState[fromStateId];
        }

        /// <summary>
        /// Gets all the valid transitions for the specified state. Note that because it's possible for
        /// a single lifecycle state to be repreated/duplicated in the same definition, then this 
        /// could potentially return the same transition more than once.
        /// </summary>
        private IEnumerable<LifecycleTransition> GetValidTransitionsForState(long fromStateId)
        {
            // The transition list is loaded on the first call and reused after that.
            PrepareTransitionCache();
            // Distinct removes repeats that come from one state appearing more than once in a
            // definition.
            return m_allValidTransForCurrentUser.Where(trans => trans.FromStateId == fromStateId).Distinct();
        }

        /// <summary>
        /// The transitions come from the current user's valid set, so state options depend on that
        /// user.
        /// </summary>
        private void PrepareTransitionCache()
        {
            if (m_allValidTransForCurrentUser == null)
            {
                m_allValidTransForCurrentUser = DocumentPSRequestWrappers.GetValidTransitionsForCurrentUser();
            }
        }

        /// <summary>
        /// Goes through the public lookup, which throws ArgumentNullException only for a null
        /// entity, not for an entity missing from the map.
        /// </summary>
        private IEnumerable<LifecycleDefinition> GetAvailableDefinitions_(IEntity entity)
        {
            IEntityChangeStateInfo_Const info = GetChangeStateInfo(entity);
            return GetAvailableDefinitions(info);
        }

        private IEnumerable<LifecycleDefinition> GetAvailableDefinitions(IEntityChangeStateInfo_Const info)
        {
            // The repository is asked by category, so entities in the same category get the same
            // base list.
            long categoryId = info.CategoryInfo.CategoryId;

            //
            // Retrieve the assigned definitions for the category that have been asiigned for the user
            //
            List<LifecycleDefinition> retList = m_repository.GetAssignedLifecycleOfCategory(categoryId);

            //
            // Handle assigned definition that has not been assigned for the user.
            // Note that in most cases, the definition should be in the list already,
            // because of the second rule -- if the user should not see CO lifecycle,
            // then the category is exempted from lifecycle.
            //
            long curDefId = (info.LifecycleInfo != null) ? info.LifecycleInfo.DefinitionId : 0;
            // A record without lifecycle info uses id 0, which GetDefinitionByDefId turns into the
            // shared none definition.
            LifecycleDefinition curDef = GetDefinitionByDefId(curDefId);
            // The current definition is always offered, so an entity can stay where it is even if
            // its definition is not assigned.
            if (!retList.Contains(curDef))
                retList.Add(curDef);

            return retList;
        }

        /// <summary>
        /// Params[0] must be a numeric master id; long.Parse throws FormatException or
        /// OverflowException otherwise.
        /// </summary>
        private IEntityChangeStateInfo_Const GetRestrictionEntityInfo(IList<string> Params)
        {
            // Matches on EntityMasterId, not on the iteration id that keys the map.
            long entityMasterId = long.Parse(Params[0]);

            // Find the change state info that corresponds to the entity
            IEntityChangeStateInfo_Const restrictionInfo =
                ChangeStateInfos.FirstOrDefault(i => i.Entity.EntityMasterId == entityMasterId);

            return restrictionInfo;
        }

        /// <summary>
        /// Expects exactly three parameters: a master id, a from state id and a to state id. Any
        /// other count or a null entry returns null and leaves both strings unchanged.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReason(ref string restriction, ref string reason,
            IList<string> Params, RestrictionType type)
        {
            // The same shape check runs in every helper, with counts of one, two or three.
            if (Params == null || Params.Count != 3 || Params[0] == null ||
                Params[1] == null || Params[2] == null)
            {
                return null;
            }

            string strFromState = string.Empty;
            string strToState = string.Empty;

            // Searches every record, not only affected ones; a master id with no record gives
            // null.
            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            IEntity restrictionEntity = restrictionInfo.Entity;

            // The entity name is the restriction text whether or not the entity is cloaked.
            restriction = restrictionEntity.EntityName;

            // For a cloaked entity, the entity name is used for both state names and the state ids
            // are not looked up.
            if (restrictionEntity.IsCloaked)
            {
                strFromState = restrictionEntity.EntityName;
                strToState = restrictionEntity.EntityName;
            }
            else
            {
                // display the error message
                LifecycleState fromState = GetStateByStateId(long.Parse(Params[1]));
                LifecycleState toState = GetStateByStateId(long.Parse(Params[2]));

                // A state id not found in the loaded definitions shows the none definition's
                // display name.
                strFromState = (fromState != null) ? fromState.DisplayName : Resource.noneDefinitionDisplayname;
                strToState = (toState != null) ? toState.DisplayName : Resource.noneDefinitionDisplayname;
            }

            // RestrictionType picks the template: Permission for a denied transition,
            // PropertyCompliance for unmet criteria.
            string cur = (type == RestrictionType.Permission) ? Resource.IDS_Error_Description_StateTransitionDenied : Resource.IDS_Error_Description_CannotPassCriteria;

            reason = string.Format(cur, strFromState, strToState);

            return restrictionInfo;
        }

        /// <summary>
        /// Three parameters; the second and third are put into the message as given, without any
        /// lookup.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5002(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 3 || Params[0] == null ||
                Params[1] == null || Params[2] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_ChildStateNotSync,
                    Params[1],
                    Params[2]);

            return restrictionInfo;
        }

        /// <summary>
        /// Two parameters; the second is put into the message as given.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5005(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 2 || Params[0] == null ||
                Params[1] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_FolderNotReleased, Params[1]);

            return restrictionInfo;
        }

        /// <summary>
        /// Three parameters, with the second and third put into the message as given.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5006(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 3 || Params[0] == null ||
                Params[1] == null || Params[2] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_ChildStateNotSync,
                    Params[1],
                    Params[2]);

            return restrictionInfo;
        }

        /// <summary>
        /// Two parameters; the second names what the link points to in the message.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5007(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 2 || Params[0] == null ||
                Params[1] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_LinkToFileNotReleased, Params[1]);

            return restrictionInfo;
        }

        /// <summary>
        /// Two parameters; the second goes into the message.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5008(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 2 || Params[0] == null ||
                Params[1] == null)
            {
                return null;
            }


            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_LinkToFolderNotReleased, Params[1]);

            return restrictionInfo;
        }

        /// <summary>
        /// Two parameters; the second goes into the message.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5009(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 2 || Params[0] == null ||
                Params[1] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_LinkToCustomEntityNotReleased, Params[1]);

            return restrictionInfo;
        }

        /// <summary>
        /// Three parameters, with the second and third put into the message.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5010(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 3 || Params[0] == null ||
                Params[1] == null || Params[2] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_ChildItemNotReleased,
                    Params[1],
                    Params[2]);

            return restrictionInfo;
        }

        /// <summary>
        /// Two parameters; the second goes into the message.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5011(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 2 || Params[0] == null ||
                Params[1] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_LinkToItemNotReleased, Params[1]);

            return restrictionInfo;
        }

        /// <summary>
        /// Three parameters, with the second and third put into the message.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5012(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 3 || Params[0] == null ||
                Params[1] == null || Params[2] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_AssociatedFileLinkNotUpToDate,
                    Params[1],
                    Params[2]);

            return restrictionInfo;
        }

        /// <summary>
        /// Three parameters, with the second and third put into the message.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5013(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 3 || Params[0] == null ||
                Params[1] == null || Params[2] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_ChildFileIsObsolete,
                    Params[1],
                    Params[2]);

            return restrictionInfo;
        }

        /// <summary>
        /// Two parameters; the second goes into the message.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5014(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 2 || Params[0] == null ||
                Params[1] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_ChildFolderIsObsolete,
                    Params[1]);

            return restrictionInfo;
        }

        /// <summary>
        /// Three parameters, with the second and third put into the message.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5015(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 3 || Params[0] == null ||
                Params[1] == null || Params[2] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_ChildItemIsObsolete,
                    Params[1],
                    Params[2]);

            return restrictionInfo;
        }

        /// <summary>
        /// Three parameters are required, but only the third is put into the message.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5016(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 3 || Params[0] == null ||
                Params[1] == null || Params[2] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_RelatedItemIsNotReleased,
                    Params[2]);

            return restrictionInfo;
        }

        /// <summary>
        /// Three parameters, with the second and third put into the message.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5017(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 3 || Params[0] == null ||
                Params[1] == null || Params[2] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            reason = string.Format(Resource.IDS_Error_Description_ChildItemHasNotBeenReleased,
                    Params[1],
                    Params[2]);

            return restrictionInfo;
        }

        /// <summary>
        /// Two parameters; the second is the reviewer text shown in the message.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5018(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 2 || Params[0] == null ||
                Params[1] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;

            string reviewer = Params[1];
            reason = string.Format(Resource.IDS_Error_Description_PeerReview, reviewer);

            return restrictionInfo;
        }

        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor5030(ref string restriction, ref string reason,
            IList<string> Params)
        {
            if (Params == null || Params.Count != 2 || Params[0] == null ||
                Params[1] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;
            reason = Resource.IDS_Error_Description_FileManualLifecycleStateChangeNotAllowed;

            return restrictionInfo;
        }

        /// <summary>
        /// Exactly one parameter, the master id; the message repeats the entity name that is also
        /// the restriction text.
        /// </summary>
        private IEntityChangeStateInfo_Const BuildRestrictionAndReasonFor4004(ref string restriction, ref string reason, IList<string> Params)
        {
            if (Params == null || Params.Count != 1 || Params[0] == null)
            {
                return null;
            }

            IEntityChangeStateInfo_Const restrictionInfo = GetRestrictionEntityInfo(Params);

            if (restrictionInfo == null)
                return null;

            restriction = restrictionInfo.Entity.EntityName;
            reason = string.Format(Resource.IDS_Error_Description_RevisionNumberUsedUp, restriction);

            return restrictionInfo;
        }

        /// <summary>
        /// Chooses between the two message templates in BuildRestrictionAndReason.
        /// </summary>
        private enum RestrictionType
        {
            PropertyCompliance = 0,
            Permission
        }

        /// <summary>
        /// One record per entity, keyed by the service's entity id. ChangeEntityCollection replaces
        /// it as a whole and the change methods update its records in place.
        /// </summary>
        private Dictionary<long, IEntityChangeStateInfo> m_mapIterationId2ChangeStateInfo =
            new Dictionary<long, IEntityChangeStateInfo>();
        /// <summary>
        /// Per-from-state cache of sorted allowed next states, never cleared during the instance's
        /// life.
        /// </summary>
        private Dictionary<long, IEnumerable<LifecycleState>> m_allowedNextStatesPerState =
            new Dictionary<long, IEnumerable<LifecycleState>>();
        /// <summary>
        /// Per-from-state cache of valid transitions, filled before the next-state cache for the
        /// same key.
        /// </summary>
        private Dictionary<long, IEnumerable<LifecycleTransition>> m_validTransitionsPerState =
            new Dictionary<long, IEnumerable<LifecycleTransition>>();

        /// <summary>
        /// Set once in the constructor; all persistence and UI hooks go through it.
        /// </summary>
        private IChangeStateService m_service;

        /// <summary>
        /// Gives the definitions assigned to each category.
        /// </summary>
        private LifecycleRepository m_repository = new LifecycleRepository();

        /// <summary>
        /// The caller's selection, used for the gatherer and the relationship features.
        /// </summary>
        private List<IEntity> m_origEntitiesSelected;

        /// <summary>
        /// Loaded in the constructor; the source for every state and definition id lookup.
        /// </summary>
        private List<LifecycleDefinition> m_allLifecycleDefinitions;
        /// <summary>
        /// Null until PrepareTransitionCache first runs, then kept for the instance's lifetime.
        /// </summary>
        private List<LifecycleTransition> m_allValidTransForCurrentUser;


        private IRelationshipGatherer m_gatherer;

        // change order id (may be null) -- controls which change order the file is placed into
        private long? m_changeOrderId;
    }
}
