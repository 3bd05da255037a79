/*
 * Holds the state of a change-revision session over a set of entity versions, and forwards
 * display, check-state and persistence questions to an IChangeRevisionService chosen at
 * construction. Initialize loads every revision scheme and scheme format into lookup dictionaries,
 * builds one ChangeRevisionHelper per collected entity through ChangeRevisionUtil, and sets the
 * default ReviseFrom, GetLatest and ReleasedBiased values. Afterwards the caller edits each
 * helper's next scheme and next revision number through ChangeRevisionDefinition and the
 * ChangeRevisionNumber overloads, and may add or drop entities through OnRelationshipChanged.
 * ReviseEntities then splits the checked entities by whether their scheme changes, writes them
 * through the service and clears cached properties.
 */
using DevExpress.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.Document.ViewModel;
using System.Linq;
using Connectivity.Common;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    public class ChangeRevision
    {
        /// <summary>
        /// Helpers for every collected entity, keyed by EntityIterationId. Most lookups in this
        /// class check ContainsKey first and skip absent entities, while ProposeRevision indexes
        /// directly.
        /// </summary>
        private readonly Dictionary<long, ChangeRevisionHelper> m_dictCollectedChangeRevisionHelpers = new Dictionary<long, ChangeRevisionHelper>();

        /// <summary>
        /// Scheme formats keyed by their ID. InitializeAllRevisions fills them, and they are passed
        /// to ChangeRevisionUtils when a number read from a property is checked against its scheme
        /// format.
        /// </summary>
        private readonly Dictionary<long, Connectivity.Request.Foundation.Currency.SchemeFormat> m_dictSchemeFormats = new Dictionary<long, Connectivity.Request.Foundation.Currency.SchemeFormat>();

        /// <summary>
        /// Revision schemes keyed by their ID, filled by InitializeAllRevisions.
        /// </summary>
        private readonly Dictionary<long, Connectivity.Request.Foundation.Currency.RevisionScheme> m_dictRevisionSchemes = new Dictionary<long, Connectivity.Request.Foundation.Currency.RevisionScheme>();

        #region Members

        /// <summary>
        /// Assigned only in the constructor. Every delegating method below calls it without a null
        /// check, so the service passed in must not be null.
        /// </summary>
        private Explorer.Foundation.Services.IChangeRevisionService m_service = null;

        #endregion Members

        #region Public methods.

        public void CustomizeAppearance(Request.Foundation.Currency.IEntity entity, bool bIsFocused, AppearanceObject appearance, object restrictionObj)
        {
            m_service.CustomizeAppearance(entity, bIsFocused, appearance, restrictionObj);
        }

        public string GetToolTip(Request.Foundation.Currency.IEntity entity, object restrictionObj)
        {
            return m_service.GetToolTip(entity, restrictionObj);
        }

        public bool IsCheckStateLocked(Request.Foundation.Currency.IEntity entity, List<Request.Foundation.Currency.IEntity> originalSelectedEntities)
        {
            return m_service.IsCheckStateLocked(entity, originalSelectedEntities);
        }

        public bool GetInitialCheckState(Request.Foundation.Currency.IEntity entity, List<Request.Foundation.Currency.IEntity> originalSelectedEntities)
        {
            return m_service.GetInitialCheckState(entity, originalSelectedEntities);
        }

        public bool IsDesignVisualization(Request.Foundation.Currency.IEntity entity)
        {
            return m_service.IsDesignVisualization(entity);
        }

        public string GetImageCode(Request.Foundation.Currency.IEntity entity)
        {
            return m_service.GetImageCode(entity);
        }
        public Request.Foundation.Shared.EViewOptions GetSupportedViewOptions()
        {
            return m_service.GetSupportedViewOptions();
        }
        public Request.Foundation.Shared.RelationshipFeatures GetSupportedRelationshipFeatures()
        {
            return m_service.GetSupportedRelationshipFeatures();
        }

        #endregion Public methods.
        #region Properties

        public Explorer.Foundation.Services.IChangeRevisionService Service
        {
            get { return m_service; }
        }

        public Dictionary<long, ChangeRevisionHelper> CollectedChangeRevisionHelpers
        {
            get { return m_dictCollectedChangeRevisionHelpers; }
        }

        /// <summary>
        /// Builds a new list on each read from the helpers' Entity values, in the dictionary's
        /// enumeration order; changing the returned list does not touch the helpers.
        /// </summary>
        public List<Request.Foundation.Currency.IEntity> CollectedEntityVersions
        {
            get
            {
                return this.CollectedChangeRevisionHelpers.Values.Select<ChangeRevisionHelper, Request.Foundation.Currency.IEntity>(
                    x =>
                    {
                        return x.Entity;
                    }).ToList();
            }
        }

        public Dictionary<long, Request.Foundation.Currency.SchemeFormat> SchemeFormats
        {
            get { return m_dictSchemeFormats; }
        }

        public Dictionary<long, Request.Foundation.Currency.RevisionScheme> RevisionSchemes
        {
            get { return m_dictRevisionSchemes; }
        }

        /// <summary>
        /// Passed as the comment to both service calls in ReviseEntities.
        /// </summary>
        public string RevSchmComment
        {
            get;
            set;
        }

        /// <summary>
        /// Display text for the revision source, set by Initialize. For example, a single
        /// non-consumable history version at revision B, version 7, that is not the tip gets "B (7)
        /// (x)", where x is the text of Resource.NonReleasedBiasedOption.
        /// </summary>
        public string ReviseFrom
        {
            get;
            set;
        }

        /// <summary>
        /// True when Initialize chose the latest-version default; false for a single selected
        /// history version.
        /// </summary>
        public bool GetLatest
        {
            get;
            set;
        }

        /// <summary>
        /// Set by Initialize: true only when a single history version is consumable according to
        /// the service.
        /// </summary>
        public bool ReleasedBiased
        {
            get;
            set;
        }
        #endregion Properties

        /// <summary>
        /// Stores the service and the original selection. No helpers exist until Initialize runs.
        /// </summary>
        public ChangeRevision(Explorer.Foundation.Services.IChangeRevisionService service,List<Request.Foundation.Currency.IEntity> entities)
        {
            m_service = service;
            OriginalSelectedEntities = entities;
        }

        /// <summary>
        /// Resolves the service from the application service registry by the first entity's
        /// EntityClassId. The list must therefore hold at least one entity, because First throws on
        /// an empty list, and the whole list is handled by that one service.
        /// </summary>
        public ChangeRevision(List<Request.Foundation.Currency.IEntity> entities)
            : this(CommonApp.Instance.Services.Get<Explorer.Foundation.Services.IChangeRevisionService, string>(entities.First().EntityClassId), entities)
        {
        }

        public List<Request.Foundation.Currency.IEntity> OriginalSelectedEntities
        {
            get;
            set;
        }

        public void UpdateBulkRestrictions(object restrictionManagerObj,List<Request.Foundation.Currency.IEntity> entities)
        {
            m_service.UpdateBulkRestrictions(restrictionManagerObj, entities);
        }

        public bool CheckedOut(Request.Foundation.Currency.IEntity entity)
        {
            return m_service.CheckedOut(entity);
        }

        /// <summary>
        /// Gathers relationships starting from OriginalSelectedEntities, not from the collected
        /// helpers.
        /// </summary>
        public Request.Foundation.Shared.IRelationshipGatherer CreateRelationshipGatherer()
        {
            return m_service.CreateRelationshipGatherer(this.OriginalSelectedEntities);
        }


        /// <summary>
        /// Must run before any method that reads the helpers or the scheme dictionaries. A second
        /// call on the same instance would repeat Dictionary.Add with keys already present in
        /// InitializeAllRevisions and throw.
        /// </summary>
        public void Initialize(bool isHistorySelected, List<Request.Foundation.Currency.IEntity> entities)
        {
            InitializeAllRevisions();

            //doc history only gets the latest checked in version of a file.
            List<Request.Foundation.Currency.IEntity> localCheckedFileVersions = new List<Request.Foundation.Currency.IEntity>();
            if (isHistorySelected)
            {
                // The version numbers and master ids are index-aligned with entities, so the
                // filter can pair each entity with its master and version by position.
                List<long> versionNumbers = entities.Select(e => m_service.VersionNumber(e)).ToList();
                List<long> fileMasterIds = entities.Select(e => e.EntityMasterId).ToList();
                localCheckedFileVersions = Document.CommandUtils.FilterEntityVersionsWithSameMasterId(entities, fileMasterIds, versionNumbers);
            }
            else
            {
                // Outside history, every passed entity is a candidate as given.
                localCheckedFileVersions.AddRange(entities);
            }

            //If for some other reason, there are no local checked in versions to be revised, just return.
            if (localCheckedFileVersions == null || localCheckedFileVersions.Count == 0)
            {
                return;
            }

            // Creates helpers for the candidates and returns the added entities; the call below
            // fills their revision numbers in one batch.
            Request.Foundation.Currency.IEntity[] addedFvs = ChangeRevisionUtil.InitializeAddedEntities(m_service, this, localCheckedFileVersions);

            //It is much faster to gather all the information at the same time!
            ChangeRevisionUtil.InitializeRevisionNumbers(m_service, this, addedFvs, localCheckedFileVersions);

            // A non-history call, or a history call that still has more than one version after
            // filtering, uses the latest non-released default. Only a single history version
            // reaches the branches below.
            if (!isHistorySelected || localCheckedFileVersions.Count > 1)
            {
                //Use default option: new option.
                ReviseFrom = string.Format("{0} ({1})", Resource.Latest, Resource.NonReleasedBiasedOption);
                GetLatest = true;
                ReleasedBiased = false;
                return;
            }

            //For a single history object
            if (!m_service.IsConsumable(localCheckedFileVersions[0]))
            {
                if (m_service.IsTipVersionOfCurrentRevision(localCheckedFileVersions[0]))
                {
                    ReviseFrom = string.Format("{0} ({1})", m_service.Revision(localCheckedFileVersions[0]), Resource.NonReleasedBiasedOption);
                }
                else // non tip version
                {
                    ReviseFrom = string.Format("{0} ({1}) ({2})", m_service.Revision(localCheckedFileVersions[0]), m_service.VersionNumber(localCheckedFileVersions[0]), Resource.NonReleasedBiasedOption);
                }
                ReleasedBiased = false;
            }
            else
            {
                // Consumable versions show only the revision and the released option.
                ReviseFrom = string.Format("{0} ({1})",m_service.Revision(localCheckedFileVersions[0]), Resource.ReleasedBiasedOption);
                ReleasedBiased = true;
            }
            // A single history version revises from that version, not from the latest.
            GetLatest = false;
        }

        /// <summary>
        /// Applies the scheme to every unlocked collected entity and recalculates their candidate
        /// numbers.
        /// </summary>
        public void ChangeAllEntitiesRevisionDefinition(Request.Foundation.Currency.RevisionScheme revisionScheme)
        {
            List<Request.Foundation.Currency.IEntity> entities = new List<Request.Foundation.Currency.IEntity>(CollectedChangeRevisionHelpers.Count);
            foreach (KeyValuePair<long, ChangeRevisionHelper> kvp in CollectedChangeRevisionHelpers)
            {
                if (!kvp.Value.Entity.Locked)
                    entities.Add(kvp.Value.Entity);
            }
            
            ChangeRevisionDefinition(entities, revisionScheme);
        }

        /// <summary>
        /// Order matters: the next scheme is stored on each helper first, then
        /// UpdateRevisionNumbers queries the three candidate numbers for that scheme. Locked
        /// entities in the passed list are not filtered out here.
        /// </summary>
        public void ChangeRevisionDefinition(List<Request.Foundation.Currency.IEntity> entities, Request.Foundation.Currency.RevisionScheme revisionScheme)
        {
            ChangeRevisionDefinitionImp(entities, revisionScheme);

            UpdateRevisionNumbers(entities, revisionScheme);
        }

        /// <summary>
        /// Entities whose scheme changes and entities keeping their scheme go through separate
        /// service calls. The lists built by the split are index-aligned, so entry i of each list
        /// describes the same entity.
        /// </summary>
        public List<Request.Foundation.Currency.IEntity> ReviseEntities(List<Request.Foundation.Currency.IEntity> checkedEntityVersions)
        {
            List<Request.Foundation.Currency.IEntity> defChangedEntityVersions = new List<Request.Foundation.Currency.IEntity>();
            List<Request.Foundation.Currency.RevisionScheme> defChangedEntityRevisionSchemes = new List<Request.Foundation.Currency.RevisionScheme>();
            List<string> defChangedEntityRevisionNumbers = new List<string>();
            List<Request.Foundation.Currency.IEntity> defNotChangedEntityVersions = new List<Request.Foundation.Currency.IEntity>();
            List<string> defNotChangedFileRevisionNumbers = new List<string>();
            SplitEntitiesByNextRevisionScheme(checkedEntityVersions, defChangedEntityVersions, defChangedEntityRevisionSchemes, defChangedEntityRevisionNumbers, defNotChangedEntityVersions, defNotChangedFileRevisionNumbers);

            string revSchmComment = RevSchmComment;
            List<Request.Foundation.Currency.IEntity> changedFvs = new List<Request.Foundation.Currency.IEntity>();
            // Each service call is skipped when its group is empty, and the results of both calls
            // are concatenated into the return value.
            if (defChangedEntityVersions.Count > 0)
            {
                List<Request.Foundation.Currency.IEntity> tmpChangedFVs = m_service.SetEntityRevisionDefinitionAndNumbers(defChangedEntityVersions, defChangedEntityRevisionSchemes, defChangedEntityRevisionNumbers, revSchmComment);
                changedFvs.AddRange(tmpChangedFVs);
            }

            if (defNotChangedEntityVersions.Count > 0)
            {
                List<Request.Foundation.Currency.IEntity> tmpChangedFVs = m_service.SetEntityRevisionNumbers(defNotChangedEntityVersions, defNotChangedFileRevisionNumbers, revSchmComment);
                changedFvs.AddRange(tmpChangedFVs);
            }
            // The property cache is cleared for every collected entity, not only the changed ones,
            // so later reads for any of them are not served from the cache.
            List<Request.Foundation.Currency.IEntity> collectedFVs = new List<Request.Foundation.Currency.IEntity>();
            foreach (ChangeRevisionHelper crh in CollectedChangeRevisionHelpers.Values)
            {
                collectedFVs.Add(crh.Entity);
            }
            Explorer.Foundation.FoundationRequestWrapper.ClearPropertyCacheByEntity(collectedFVs, Request.Foundation.Shared.PropertyUtils.EClearType.Both);
            
            return changedFvs;
        }

        /// <summary>
        /// Removal runs first, so an entity present in both lists is dropped and then rebuilt with
        /// a fresh helper instead of being skipped as already collected.
        /// </summary>
        public void OnRelationshipChanged(List<Request.Foundation.Currency.IEntity> addedVersions, List<Request.Foundation.Currency.IEntity> removedVersions)
        {
            RemoveRelationship(removedVersions);

            AddRelationship(addedVersions);
        }

        /// <summary>
        /// Picks a candidate by index for every unlocked helper. For example, index 1 takes the
        /// second of the three numbers stored by UpdateRevisionNumbers.
        /// </summary>
        public void ChangeRevisionNumber(int index)
        {
            ChangeRevisionNumberInternal(ChangeRevisionNumberType.AllByIndex, index, -1, null, null, null);
        }

        /// <summary>
        /// Clears the proposed number of every unlocked helper; ReviseEntities then sends such an
        /// entity only when its scheme is being cleared.
        /// </summary>
        public void ChangeRevisionNumber()
        {
            ChangeRevisionNumberInternal(ChangeRevisionNumberType.AllAsEmpty, -1, -1, null, null, null);
        }

        /// <summary>
        /// Sets one typed number. The call is ignored when the id is not collected or the entity is
        /// locked.
        /// </summary>
        public void ChangeRevisionNumber(long fileVersionId, string revNumber)
        {
            ChangeRevisionNumberInternal(ChangeRevisionNumberType.GivenByRevNumber, -1, fileVersionId, revNumber, null, null);
        }

        public void ChangeRevisionNumber(Dictionary<long, string> changedFiles)
        {
            ChangeRevisionNumberInternal(ChangeRevisionNumberType.GivenByRevNumbers, -1, -1, null, changedFiles, null);
        }

        /// <summary>
        /// Applies a candidate index only to the listed ids that are collected and unlocked.
        /// </summary>
        public void ChangeRevisionNumber(List<long> changedFiles, int index)
        {
            ChangeRevisionNumberInternal(ChangeRevisionNumberType.GivenByIndex, index, -1, null, null, changedFiles);
        }


        /// <summary>
        /// Same selection as GetEntitiesOfRevisionChanged, projected to EntityIterationId.
        /// </summary>
        public List<long> GetEntityVersionIdsOfRevisionChanged(List<Request.Foundation.Currency.IEntity> checkedEntityVersions)
        {
            return GetEntitiesOfRevisionChanged(checkedEntityVersions).ConvertAll<long>(e => e.EntityIterationId);
        }

        /// <summary>
        /// An entity counts as changed when it has a non-empty proposed number that differs from
        /// its current one, or when it has no proposed number but its scheme is being cleared to
        /// NullRevisionScheme from a real scheme. For example, current "A" with next "B" counts,
        /// and current "A" with next "A" does not. Entities without a helper are skipped.
        /// </summary>
        public List<Request.Foundation.Currency.IEntity> GetEntitiesOfRevisionChanged(List<Request.Foundation.Currency.IEntity> checkedEntityVersions)
        {
            List<Request.Foundation.Currency.IEntity> entitiesOfRevisionChanged = new List<Request.Foundation.Currency.IEntity>();
            foreach (Request.Foundation.Currency.IEntity fv in checkedEntityVersions)
            {
                if (CollectedChangeRevisionHelpers.ContainsKey(fv.EntityIterationId))
                {
                    ChangeRevisionHelper helper = CollectedChangeRevisionHelpers[fv.EntityIterationId];
                    if (!StringUtils.IsNullOrEmpty(helper.NextRevisionNumber) && helper.CurrentRevisionNumber != helper.NextRevisionNumber)
                    {
                        entitiesOfRevisionChanged.Add(fv);
                    }
                    else if (helper.NextRevisionScheme == Request.Foundation.Currency.RevisionScheme.NullRevisionScheme && helper.CurrentRevisionScheme != Request.Foundation.Currency.RevisionScheme.NullRevisionScheme)
                    {
                        entitiesOfRevisionChanged.Add(helper.Entity);
                    }
                }
            }

            return entitiesOfRevisionChanged;
        }


        public void ShowingUI()
        {
            m_service.ShowingUI();
        }

        public DialogResult ClosingUI(List<Request.Foundation.Currency.IEntity> entities)
        {
            return m_service.ClosingUI(entities);
        }

        /// <summary>
        /// Delegates to the service's multiple-objects title for the given entity.
        /// </summary>
        public string Title(Request.Foundation.Currency.IEntity entity)
        {
            return m_service.MultipleObjectsTitle(entity);
        }
        /// <summary>
        /// First removes from the caller's list, in place, restricted ids, uncollected entities,
        /// and entities whose proposed number is empty or equal to the current one. It then
        /// requires every parent relationship of each remaining entity to point at another
        /// remaining entity. Returns false at the first missing parent, and true when nothing
        /// remains or every parent is present.
        /// </summary>
        public bool OkToContinueToRevise(List<long> restrictionFvIds, List<Request.Foundation.Currency.IEntity> checkedEntityVersions, IEntityRelationshipGatherer relationshipGatherer)
        {
            bool okToContinue = true;
            
            // CurrentRevisionNumber.Equals is reached only after the empty check on
            // NextRevisionNumber, and it needs CurrentRevisionNumber to be non-null.
            checkedEntityVersions.RemoveAll(ent => restrictionFvIds.Contains(ent.EntityIterationId) || !CollectedChangeRevisionHelpers.ContainsKey(ent.EntityIterationId)
                                                || StringUtils.IsNullOrEmpty(CollectedChangeRevisionHelpers[ent.EntityIterationId].NextRevisionNumber)
                                                || CollectedChangeRevisionHelpers[ent.EntityIterationId].CurrentRevisionNumber.Equals(CollectedChangeRevisionHelpers[ent.EntityIterationId].NextRevisionNumber));

            foreach (Request.Foundation.Currency.IEntity entity in checkedEntityVersions)
            {
                foreach(EntityRelationship relationship in relationshipGatherer.GetParentRelationships(entity).Values)
                {
                    // Each relationship overwrites okToContinue, so the early return is what makes
                    // a single missing parent decisive.
                    okToContinue = checkedEntityVersions.Exists(ent => relationship.Parent.Entity.EntityIterationId == ent.EntityIterationId);
                    if (!okToContinue)
                    {
                        return okToContinue;
                    }
                }
            }

            return okToContinue;
        }

        /// <summary>
        /// Keeps only auto-number and string properties as sources for revision numbers.
        /// </summary>
        public List<Request.Foundation.Currency.PropertyDefinition> FilterProperties(List<Request.Foundation.Currency.PropertyDefinition> propDefs)
        {
            return propDefs.FindAll(p => p.DataType == Request.Foundation.Currency.PropertyDefinition.EDataType.AUTO_NUMBER || p.DataType == Request.Foundation.Currency.PropertyDefinition.EDataType.STRING);
        }

        /// <summary>
        /// Entities whose properties give no valid number are left out, so the result's keys are a
        /// subset of the input's.
        /// </summary>
        public Dictionary<long, string> GetNextRevNumbersFromPropItems(Dictionary<long, List<Request.Foundation.Currency.PropertyItem>> filePropItems)
        {
            Dictionary<long, string> result = new Dictionary<long, string>();
            foreach (long fvId in filePropItems.Keys)
            {
                List<Request.Foundation.Currency.PropertyItem> propItems = filePropItems[fvId];
                string nextRevNumber = GetNextRevNumberFromPropItems(propItems);
                if (!StringUtils.IsNullOrEmpty(nextRevNumber))
                {
                    result[fvId] = nextRevNumber;
                }
            }

            return result;
        }

        /// <summary>
        /// Fetches all values for all entities in one request, then groups them by ObjectID, the
        /// entity's EntityIterationId. Within each entity's list the items follow the order of
        /// selectedProps, which is the order in which GetNextRevNumberFromPropItems tries them.
        /// Entities with no returned value get no key.
        /// </summary>
        public Dictionary<long, List<Request.Foundation.Currency.PropertyItem>> GetEntityPropItems(IEnumerable<Request.Foundation.Currency.PropertyDefinition> selectedProps, List<Request.Foundation.Currency.IEntity> entities)
        {
            List<Request.Foundation.Currency.PropertyDefinition> propDefs = new List<Request.Foundation.Currency.PropertyDefinition>();
            foreach (Request.Foundation.Currency.PropertyDefinition propDef in selectedProps)
            {
                propDefs.Add(propDef);
            }

            Request.Foundation.Currency.PropertyValues piAll = Document.RequestWrapper.GetPropertyValuesWrapper(entities, propDefs);
            List<Request.Foundation.Currency.PropertyItem> propItemsAll = new List<Request.Foundation.Currency.PropertyItem>();
            foreach (Request.Foundation.Currency.PropertyValue propVal in piAll.GetValues())
            {
                propItemsAll.Add(new Request.Foundation.Currency.PropertyItem(propVal.Entity.EntityIterationId, propVal.PropertyDefinition, propVal.Value));
            }

            Dictionary<long, List<Request.Foundation.Currency.PropertyItem>> entityPropItems = new Dictionary<long, List<Request.Foundation.Currency.PropertyItem>>();
            foreach (Request.Foundation.Currency.PropertyDefinition propDef in selectedProps)
            {
                // FindAll scans the whole value list once per selected property.
                foreach (Request.Foundation.Currency.PropertyItem propItem in propItemsAll.FindAll(propItem => propItem.PropertyDefinitionID == propDef.Id))
                {
                    if (entityPropItems.ContainsKey(propItem.ObjectID))
                    {
                        entityPropItems[propItem.ObjectID].Add(propItem);
                    }
                    else
                    {
                        entityPropItems[propItem.ObjectID] = new List<Request.Foundation.Currency.PropertyItem>();
                        entityPropItems[propItem.ObjectID].Add(propItem);
                    }
                }
            }

            return entityPropItems;

        }

        /// <summary>
        /// Collects the comments of each collected entity's current scheme, not its next one,
        /// without duplicates and in first-seen order. Entities without a helper add nothing.
        /// </summary>
        public string[] QueryRevisionComments(List<Request.Foundation.Currency.IEntity> entities)
        {
            //Here, all the entities MAY have the same RevisionScheme ID.
            List<string> commentsList = new List<string>();
            foreach (Request.Foundation.Currency.IEntity entity in entities)
            {
                if (CollectedChangeRevisionHelpers.ContainsKey(entity.EntityIterationId))
                {
                    foreach (string comment in CollectedChangeRevisionHelpers[entity.EntityIterationId].CurrentRevisionScheme.Comments)
                    {
                        if (!commentsList.Contains(comment))
                        {
                            commentsList.Add(comment);
                        }
                    }
                }
            }

            return commentsList.ToArray();
        }

        /// <summary>
        /// Returns the proposed number when one is set, otherwise the current number. The entity
        /// must be collected, because the dictionary indexer throws KeyNotFoundException otherwise.
        /// </summary>
        public string ProposeRevision(Request.Foundation.Currency.IEntity entity)
        {
            ChangeRevisionHelper helper = CollectedChangeRevisionHelpers[entity.EntityIterationId];
            if (!StringUtils.IsNullOrEmpty(helper.NextRevisionNumber))
            {
                return helper.NextRevisionNumber;
            }

            return helper.CurrentRevisionNumber;
        }


        #region Private methods.

        /// <summary>
        /// Returns the first non-empty value that both matches the helper's revision format and
        /// stays inside its scheme format, or an empty string when none does. Values for
        /// uncollected ids are ignored.
        /// </summary>
        private string GetNextRevNumberFromPropItems(List<Request.Foundation.Currency.PropertyItem> propItems)
        {
            string nextRevNumber = string.Empty;
            foreach (Request.Foundation.Currency.PropertyItem propItem in propItems)
            {
                string propVal = null;
                if (propItem.Value != null)
                    propVal = propItem.Value.ToString();

                if (!StringUtils.IsNullOrEmpty(propVal) && CollectedChangeRevisionHelpers.ContainsKey(propItem.ObjectID))
                {
                    bool correctFormat = ChangeRevisionUtils.IsRevNumberFormatCorrect(CollectedChangeRevisionHelpers[propItem.ObjectID], propVal);
                    bool outOfSchmFmt = ChangeRevisionUtils.IsRevNumberOutOfSchemeFormat(CollectedChangeRevisionHelpers[propItem.ObjectID], propVal, SchemeFormats);
                    if (correctFormat && !outOfSchmFmt)
                    {
                        nextRevNumber = propVal;
                        break;
                    }
                }
            }

            return nextRevNumber;
        }

        /// <summary>
        /// Intersects the revision schemes assigned to each distinct category of the given
        /// versions, then adds their shared scheme when it is not already present. A null list
        /// yields null, with sameRevSchm set to null.
        /// </summary>
        public IEnumerable<Request.Foundation.Currency.RevisionScheme> QueryAvailableRevisionSchemes(List<Request.Foundation.Currency.IEntity> entityVersions,out Request.Foundation.Currency.RevisionScheme sameRevSchm)
        {
            if (entityVersions == null)
            {
                sameRevSchm = null;
                return null;
            }

            //All the affected entities may be of different Categories.
            List<long> catIds = new List<long>();
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory cat = Explorer.Foundation.FoundationRequestWrapper.GetCategoryFromId(m_service.CategoryId(entityVersions[0]));
            catIds.Add(cat.ID);

            // The first category's assigned schemes start the result.
            List<Request.Foundation.Currency.RevisionScheme> availRevisions = Explorer.Foundation.FoundationRequestWrapper.GetAssignedRevisionsOfCategory(cat);

            for (int i = 1; i < entityVersions.Count; i++)
            {
                cat = Explorer.Foundation.FoundationRequestWrapper.GetCategoryFromId(m_service.CategoryId(entityVersions[i]));
                // Each category is queried only once. For example, categories with schemes {S1,
                // S2} and {S2, S3} leave {S2}.
                if (!catIds.Contains(cat.ID))
                {
                    List<Request.Foundation.Currency.RevisionScheme> revisionSchemes = Explorer.Foundation.FoundationRequestWrapper.GetAssignedRevisionsOfCategory(cat);
                    availRevisions.RemoveAll(rs => !revisionSchemes.Contains(rs));
                    catIds.Add(cat.ID);
                }
            }

            long[] fileVersionIds = entityVersions.Select(e => e.EntityIterationId).ToArray();
            // The shared scheme is appended even when no category offers it, so the current or
            // chosen scheme stays in the list.
            sameRevSchm = GetFilesSameRevSchm(fileVersionIds);
            if (sameRevSchm != null && !availRevisions.Contains(sameRevSchm))
            {
                availRevisions.Add(sameRevSchm);
            }

            return availRevisions;
        }

        /// <summary>
        /// A helper's next scheme wins over its current one when set, and ids without a helper are
        /// ignored. Returns null as soon as two collected ids resolve to different schemes,
        /// compared with !=.
        /// </summary>
        private Request.Foundation.Currency.RevisionScheme GetFilesSameRevSchm(long[] versionIds)
        {
            if (versionIds.Length == 1 && CollectedChangeRevisionHelpers.ContainsKey(versionIds[0]))
                return CollectedChangeRevisionHelpers[versionIds[0]].NextRevisionScheme ?? CollectedChangeRevisionHelpers[versionIds[0]].CurrentRevisionScheme;

            Request.Foundation.Currency.RevisionScheme sameRevSchm = null;
            if (CollectedChangeRevisionHelpers.ContainsKey(versionIds[0]))
            {
                sameRevSchm = CollectedChangeRevisionHelpers[versionIds[0]].NextRevisionScheme ?? CollectedChangeRevisionHelpers[versionIds[0]].CurrentRevisionScheme;
            }
            for (int i = 1; i < versionIds.Length; i++)
            {
                long tempId = versionIds[i];
                if (CollectedChangeRevisionHelpers.ContainsKey(tempId))
                {
                    Request.Foundation.Currency.RevisionScheme tempSchm = CollectedChangeRevisionHelpers[tempId].NextRevisionScheme ?? CollectedChangeRevisionHelpers[tempId].CurrentRevisionScheme;
                    if (sameRevSchm != tempSchm)
                    {
                        return null;
                    }
                }
            }
            return sameRevSchm;

        }

        /// <summary>
        /// Selects the branch in ChangeRevisionNumberInternal; arguments a mode does not use are
        /// passed as -1 or null.
        /// </summary>
        private enum ChangeRevisionNumberType
        {
            AllByIndex = 0,
            AllAsEmpty = 1,
            GivenByRevNumber = 2,
            GivenByRevNumbers = 3,
            GivenByIndex = 4,
        }

        /// <summary>
        /// Only NextRevisionNumber on helpers is changed, and locked entities are left alone in
        /// every branch. The loops assign through the helper object, not the dictionary, so writing
        /// while enumerating the dictionary is allowed.
        /// </summary>
        private void ChangeRevisionNumberInternal(ChangeRevisionNumberType changeType, int index, long fileVersionId, string revNumber, Dictionary<long, string> changedFilesDict, List<long> changedFiles)
        {
            if (changeType == ChangeRevisionNumberType.AllAsEmpty)
            {
                foreach (KeyValuePair<long, ChangeRevisionHelper> kvp in CollectedChangeRevisionHelpers)
                {
                    if (!CollectedChangeRevisionHelpers[kvp.Key].Entity.Locked)
                        CollectedChangeRevisionHelpers[kvp.Key].NextRevisionNumber = string.Empty;
                }
            }
            else if (changeType == ChangeRevisionNumberType.AllByIndex)
            {
                // Every unlocked helper must have an entry at index in NextRevisionNumbers;
                // helpers filled by UpdateRevisionNumbers hold three entries.
                foreach (KeyValuePair<long, ChangeRevisionHelper> kvp in CollectedChangeRevisionHelpers)
                {
                    if (!CollectedChangeRevisionHelpers[kvp.Key].Entity.Locked)
                        CollectedChangeRevisionHelpers[kvp.Key].NextRevisionNumber = CollectedChangeRevisionHelpers[kvp.Key].NextRevisionNumbers[index];
                }
            }
            else if (changeType == ChangeRevisionNumberType.GivenByIndex)
            {
                // Ids in the list that have no helper are skipped.
                foreach (long changedFileId in changedFiles)
                {
                    if (CollectedChangeRevisionHelpers.ContainsKey(changedFileId) && !CollectedChangeRevisionHelpers[changedFileId].Entity.Locked)
                    {
                        CollectedChangeRevisionHelpers[changedFileId].NextRevisionNumber = CollectedChangeRevisionHelpers[changedFileId].NextRevisionNumbers[index];
                    }
                }
            }
            else if (changeType == ChangeRevisionNumberType.GivenByRevNumbers)
            {
                foreach (KeyValuePair<long, string> kvp in changedFilesDict)
                {
                    if (CollectedChangeRevisionHelpers.ContainsKey(kvp.Key) && !CollectedChangeRevisionHelpers[kvp.Key].Entity.Locked)
                    {
                        CollectedChangeRevisionHelpers[kvp.Key].NextRevisionNumber = kvp.Value;
                    }
                }
            }
            else if (changeType == ChangeRevisionNumberType.GivenByRevNumber)
            {
                if (CollectedChangeRevisionHelpers.ContainsKey(fileVersionId) && !CollectedChangeRevisionHelpers[fileVersionId].Entity.Locked)
                {
                    CollectedChangeRevisionHelpers[fileVersionId].NextRevisionNumber = revNumber;
                }
            }

            return;
        }

        /// <summary>
        /// Drops the helpers of removed entities; ids that were never collected are ignored.
        /// </summary>
        private void RemoveRelationship(List<Request.Foundation.Currency.IEntity> removedEntities)
        {
            foreach (Request.Foundation.Currency.IEntity  entity in removedEntities)
            {
                if (CollectedChangeRevisionHelpers.ContainsKey(entity.EntityIterationId))
                {
                    CollectedChangeRevisionHelpers.Remove(entity.EntityIterationId);
                }
            }
        }

        /// <summary>
        /// Ignores null or empty input, and removes already-collected entities from the caller's
        /// list in place so that only new ones get helpers.
        /// </summary>
        private void AddRelationship(List<Request.Foundation.Currency.IEntity> addedEntities)
        {
            if (addedEntities == null || addedEntities.Count == 0)
                return;

            addedEntities.RemoveAll(entity => CollectedChangeRevisionHelpers.ContainsKey(entity.EntityIterationId));

            Request.Foundation.Currency.IEntity[] addedFvs = ChangeRevisionUtil.InitializeAddedEntities(m_service, this, addedEntities);

            //It is much faster to gather all the information at the same time!
            ChangeRevisionUtil.InitializeRevisionNumbers(m_service, this, addedFvs, addedEntities);
        }

        /// <summary>
        /// Sorts the checked entities into two groups of index-aligned lists: scheme changes with
        /// their new scheme and number, and number-only changes. Entities with no helper or with an
        /// unchanged number are dropped.
        /// </summary>
        private void SplitEntitiesByNextRevisionScheme(List<Request.Foundation.Currency.IEntity> checkedEntityVersions,
                                                        List<Request.Foundation.Currency.IEntity> defChangedEntityVersions, List<Request.Foundation.Currency.RevisionScheme> defChangedEntityRevSchms, List<string> defChangedEntityRevNumbers,
                                                        List<Request.Foundation.Currency.IEntity> defNotChangedEntityVersions, List<string> defNotChangedFileRevNumbers)
        {
            foreach (Request.Foundation.Currency.IEntity entity in checkedEntityVersions)
            {
                if (CollectedChangeRevisionHelpers.ContainsKey(entity.EntityIterationId))
                {
                    ChangeRevisionHelper helper = CollectedChangeRevisionHelpers[entity.EntityIterationId];
                    // Also skips entities where both numbers are empty or both are null.
                    if (helper.NextRevisionNumber == helper.CurrentRevisionNumber)
                        continue;

                    // With no proposed number, the entity is sent only when its scheme is being
                    // cleared, with an empty number as its revision; otherwise it is dropped.
                    if (StringUtils.IsNullOrEmpty(helper.NextRevisionNumber))
                    {
                        if (helper.NextRevisionScheme == Request.Foundation.Currency.RevisionScheme.NullRevisionScheme && helper.CurrentRevisionScheme != Request.Foundation.Currency.RevisionScheme.NullRevisionScheme)
                        {
                            defChangedEntityVersions.Add(helper.Entity);
                            defChangedEntityRevSchms.Add(helper.NextRevisionScheme);
                            defChangedEntityRevNumbers.Add(helper.NextRevisionNumber);
                        }
                    }
                    else if (helper.NextRevisionScheme == null || (helper.CurrentRevisionScheme == helper.NextRevisionScheme))
                    {
                        // A non-empty number with no new scheme, or with the same scheme, needs
                        // only the number written.
                        defNotChangedEntityVersions.Add(helper.Entity);
                        defNotChangedFileRevNumbers.Add(helper.NextRevisionNumber);
                    }
                    else if (helper.NextRevisionScheme != null && helper.CurrentRevisionScheme != helper.NextRevisionScheme)
                    {
                        // A non-empty number with a different scheme sends both the scheme and the
                        // number.
                        defChangedEntityVersions.Add(helper.Entity);
                        defChangedEntityRevSchms.Add(helper.NextRevisionScheme);
                        defChangedEntityRevNumbers.Add(helper.NextRevisionNumber);
                    }
                }
            }
        }

        /// <summary>
        /// All the revision schemes and revision formats need to be initialized before
        /// continue with the commands.
        /// </summary>
        private void InitializeAllRevisions()
        {
            // Dictionary.Add throws on a duplicate ID, so this must run only once per instance.
            Request.Foundation.Currency.RevisionInfo revInfo = Explorer.Foundation.FoundationRequestWrapper.GetAllRevisionInfo();
            foreach (Request.Foundation.Currency.RevisionScheme revisionScheme in revInfo.RevisionSchemes)
            {
                RevisionSchemes.Add(revisionScheme.ID, revisionScheme);
            }

            foreach (Request.Foundation.Currency.SchemeFormat schemeFmt in revInfo.SchemeFormats)
            {
                SchemeFormats.Add(schemeFmt.ID,schemeFmt);
            }
        }

        /// <summary>
        /// Stores the chosen scheme on each collected helper; null input and uncollected entities
        /// are skipped.
        /// </summary>
        private void ChangeRevisionDefinitionImp(List<Request.Foundation.Currency.IEntity> changedEntities, Request.Foundation.Currency.RevisionScheme revisionScheme)
        {
            if (changedEntities != null)
            {
                foreach (Request.Foundation.Currency.IEntity entity in changedEntities)
                {
                    if (CollectedChangeRevisionHelpers.ContainsKey(entity.EntityIterationId))
                        CollectedChangeRevisionHelpers[entity.EntityIterationId].NextRevisionScheme = revisionScheme;
                }
            }
        }

        /// <summary>
        /// Refreshes the three candidate numbers held by each affected helper.
        /// </summary>
        private void UpdateRevisionNumbers(List<Request.Foundation.Currency.IEntity> entityVersions, Request.Foundation.Currency.RevisionScheme revisionScheme)
        {
            if (entityVersions == null || entityVersions.Count == 0)
                return;

            // Compared by ID. Clearing the scheme gives three empty candidates, so any index from
            // 0 to 2 yields an empty proposed number.
            if (revisionScheme.ID == Request.Foundation.Currency.RevisionScheme.NullRevisionScheme.ID)
            {
                foreach (Request.Foundation.Currency.IEntity fileVersion in entityVersions)
                {
                    if (CollectedChangeRevisionHelpers.ContainsKey(fileVersion.EntityIterationId))
                        CollectedChangeRevisionHelpers[fileVersion.EntityIterationId].NextRevisionNumbers = new string[] { string.Empty, string.Empty, string.Empty };
                }
            }
            else
            {
                //queries rely on the id of Master
                Dictionary<long, List<long>> masterFileDict = new Dictionary<long, List<long>>();
                // Groups iteration ids by master so that every version of one master receives the
                // same candidates.
                foreach (Request.Foundation.Currency.IEntity fileVersion in entityVersions)
                {
                    if (!masterFileDict.ContainsKey(fileVersion.EntityMasterId))
                    {
                        List<long> fileVersionIds = new List<long>();
                        fileVersionIds.Add(fileVersion.EntityIterationId);
                        masterFileDict.Add(fileVersion.EntityMasterId, fileVersionIds);
                    }
                    else
                    {
                        masterFileDict[fileVersion.EntityMasterId].Add(fileVersion.EntityIterationId);
                    }
                }

                List<Request.Foundation.Currency.RevisionScheme> revisions = new List<Request.Foundation.Currency.RevisionScheme>();
                // Adds one copy of the scheme per distinct master.
                for (int i = 0; i < masterFileDict.Count; i++)
                {
                    revisions.Add(revisionScheme);
                }

                List<List<string>> nextRevNums = Explorer.Foundation.FoundationRequestWrapper.GetEntityNextRevisionNumbers(entityVersions.ConvertAll<Request.Foundation.Currency.IEntity>(ev => ev), 
                                                                                                                        revisions);
                int index = 0;
                // The n-th result list is paired with the entity at position n of entityVersions,
                // and its first three strings are copied to every collected helper that shares
                // that entity's master. Each list must therefore hold at least three entries.
                foreach (List<string> revNumber in nextRevNums)
                {
                    long masterId = entityVersions[index++].EntityMasterId;
                    foreach (long entityID in masterFileDict[masterId])
                    {
                        if (CollectedChangeRevisionHelpers.ContainsKey(entityID))
                            CollectedChangeRevisionHelpers[entityID].NextRevisionNumbers = new string[] { revNumber[0], revNumber[1], revNumber[2] };
                    }
                }
            }
        }

        #endregion Private methods.
    }
}
