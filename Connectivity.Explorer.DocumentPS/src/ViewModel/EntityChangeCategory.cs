/*
 * Tracks a proposed category change for a set of entities and submits it through the
 * change-category service for their class. Each entity gets a from/to pair in
 * m_entityCategoryMaps. UpdateEntityCategories creates these pairs and fills the from category,
 * while ChangeEntityCategory and the assignment-rules path fill the to category. An entity counts
 * as changed when its to category differs from its from category. UpdateToBeChangedEntities then
 * copies the changed, checked entities into m_entitiesToChange, which SubmitChanges sends with
 * their target categories. Category IDs resolve through a lookup filled by
 * GetAllEnabledEntityCategories, so that call must come before UpdateEntityCategories meets a
 * positive category ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Foundation.Services;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests.Categories;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using Connectivity.Explorer.Framework;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    public class EntityChangeCategory
    {
        public EntityChangeCategory(IChangeCategoryService service, List<IEntity> entities)
        {
            m_service = service;
            m_initialSelectedEntities = entities;
        }

        /// <summary>
        /// Picks the service registered for the first entity's EntityClassId, so the list must not
        /// be empty (First throws on an empty list) and every entity in it is handled by that one
        /// service.
        /// </summary>
        public EntityChangeCategory(List<IEntity> entities)
            : this(CommonApp.Instance.Services.Get<IChangeCategoryService, string>(entities.First().EntityClassId),
                   entities)
        {
        }

        public IChangeCategoryService Service
        {
            get { return m_service; }
        }

        public IEnumerable<IEntity> InitialSelectedEntities
        {
            get { return m_initialSelectedEntities; }
        }

        public IEnumerable<IEntity> EntitiesToChange
        {
            get { return m_entitiesToChange; }
        }

        /// <summary>
        /// Searches only the queued entities and matches on master ID, so another version of the
        /// same item still matches; List.Find returns null when nothing queued matches.
        /// </summary>
        public IEntity OriginalEntity(IEntity entity)
        {
            return m_entitiesToChange.Find(e => e.EntityMasterId == entity.EntityMasterId);
        }

        public EViewOptions GetSupportedViewOptions()
        {
            return m_service.GetSupportedViewOptions();
        }

        public RelationshipFeatures GetSupportedRelationshipFeatures()
        {
            return m_service.GetSupportedRelationshipFeatures();
        }

        public string RelationshipPreferencesCategoryName
        {
            get { return m_service.RelationshipPreferencesCategoryName(); }
        }

        public bool SupportsCategoryRules
        {
            get { return m_service.SupportsCategoryRules(); }
        }

        public IRelationshipGatherer GetGatherer()
        {
            return m_service.CreateRelationshipGatherer(m_initialSelectedEntities);
        }

        /// <summary>
        /// Uses the server class ID of the first initially selected entity only, so the whole
        /// selection is treated as one class.
        /// </summary>
        public IList<EntityCategory> GetAllEnabledEntityCategories()
        {
            return GetAllEnabledEntityCategories(m_initialSelectedEntities.First().ServerEntityClassId);
        }

        /// <summary>
        /// Rebuilds the queue from scratch: of the checked entities, only those with a from/to pair
        /// whose target differs from the current category are kept, so unchecked or unchanged
        /// entities drop out.
        /// </summary>
        public void UpdateToBeChangedEntities(IEnumerable<IEntity> checkedEntities)
        {
            m_entitiesToChange.Clear();
            foreach (IEntity entity in checkedEntities)
            {
                if (IsChanged(entity))
                {
                    m_entitiesToChange.Add(entity);
                }
            }
        }

        /// <summary>
        /// The list goes by ref, so the service may filter it in place or replace it with another
        /// list.
        /// </summary>
        public void RemoveRestrictedEntities(IEnumerable<long> restrictedIDs)
        {
            m_service.RemoveRestrictedEntities(restrictedIDs, ref m_entitiesToChange);
        }

        public bool SupportsComments
        {
            get { return m_service.SupportsComments(); }
        }

        public bool SupportsLinks
        {
            get { return m_service.SupportsLinks(); }
        }

        /// <summary>
        /// Builds a target-category list parallel to m_entitiesToChange, where index i holds the to
        /// category of queued entity i. Every queued entity needs a pair in the map, because the
        /// lookup indexer throws otherwise.
        /// </summary>
        public IList<IEntity> SubmitChanges(string comments)
        {
            List<EntityCategory> toCategories = new List<EntityCategory>();
            foreach (IEntity entity in m_entitiesToChange)
            {
                FromToCategories fromToCat = GetFromToCategoryForEntity(entity);
                toCategories.Add(fromToCat.ToCategory);
            }
            return m_service.SubmitChanges(ConnectionManager.Instance.Connection, m_entitiesToChange,
                                         toCategories, comments);
        }

        public bool IsColumnEditable(IEntity entity)
        {
            return m_service.IsColumnEditable(entity);
        }

        /// <summary>
        /// Removals run before additions, so an entity in both lists ends with a fresh pair. Each
        /// added, non-cloaked entity gets its from category from the service's category ID, where
        /// zero or less means none. Its to category becomes toCategory, or the from category when
        /// toCategory is null. For example, an entity in category 5 added with a null toCategory
        /// gets From = To = category 5, so IsChanged is false.
        /// </summary>
        public void UpdateEntityCategories(IEnumerable<IEntity> addedEntities, IEnumerable<IEntity> removedEntities,
                                           EntityCategory toCategory)
        {
            if (removedEntities != null)
            {
                RemoveFromCategoryMap(removedEntities);
            }

            if (addedEntities != null)
            {
                foreach (IEntity entity in addedEntities)
                {
                    if (entity.IsCloaked) continue;

                    AddNewFromToCategoryToCategoryMapIfNecessary(entity);
                    FromToCategories entityFromToCat = GetFromToCategoryForEntity(entity);
                    long nCategoryId = m_service.CategoryId(entity);
                    // GetCategoryById indexes the dictionary directly, so a positive ID must
                    // already be loaded by GetAllEnabledEntityCategories or a KeyNotFoundException
                    // follows.
                    entityFromToCat.FromCategory = nCategoryId > 0 ? GetCategoryById(nCategoryId) :  null;
                    if (toCategory == null)
                    {
                        entityFromToCat.ToCategory = entityFromToCat.FromCategory;
                    }
                    else
                    {
                        entityFromToCat.ToCategory = toCategory;
                    }
                }
            }

            // With the rules sentinel as target, the to categories just set to it are then
            // replaced by whatever the server's assignment rules return.
            if (toCategory != null && toCategory.Equals(ApplyCategoryRulesCategory))
            {
                ApplyAssignmentRules(addedEntities);
            }
        }

        /// <summary>
        /// Sentinel category with ID -2 that stands for applying assignment rules instead of a real
        /// category. It is built once, reused, and recognised by Equals in UpdateEntityCategories
        /// and ChangeEntitiesCategories_.
        /// </summary>
        public EntityCategory ApplyCategoryRulesCategory
        {
            get
            {
                if(m_applyCategoryRulesCategory == null)
                {
                    m_applyCategoryRulesCategory = new EntityCategory(-2,Color.Empty,String.Empty, Resource.ChangeCategory_ApplyAssignmentRules, String.Empty, null, false, true);
                }
                return m_applyCategoryRulesCategory;
            }
        }

        public bool IsEntityCategoryChanged(IEntity entity)
        {
            return entity != null &&
                   m_entityCategoryMaps.ContainsKey(entity) &&
                   m_entityCategoryMaps[entity].IsChanged;
        }

        public EntityCategory GetEntityTargetCategory(IEntity entity)
        {
            if (entity!= null && m_entityCategoryMaps.ContainsKey(entity))
            {
                return m_entityCategoryMaps[entity].ToCategory;
            }
            return null;
        }

        public EntityCategory HasCommonToCategory(IEnumerable<IEntity> entities)
        {
            if(entities == null) throw new ArgumentNullException("entities");
            return HasCommonToCategory_(entities);
        }

        public void ChangeEntitiesCategories(IEnumerable<IEntity> entities, EntityCategory toCategory)
        {
            if (entities == null) throw new ArgumentNullException("entities");
            if (toCategory == null) throw new ArgumentNullException("toCategory");
            ChangeEntitiesCategories_(entities, toCategory);
        }

        public void ChangeEntityCategory(IEntity entity, EntityCategory category)
        {
            if (entity == null) throw new ArgumentNullException("entity");
            if (category == null) throw new ArgumentNullException("category");
            ChangeEntityCategory_(entity, category);
        }

        /// <summary>
        /// Only file versions are checked. A cloaked file gets the cloaked restriction, and
        /// cloaking takes precedence when the file is also checked out. Other entity types add
        /// nothing.
        /// </summary>
        public void CheckForRestrictions(EntityRestrictionManager restrictionManager, IEntity entity)
        {
            var fileEntity = entity as FileVersion;
            if (fileEntity == null) return;
            if (fileEntity.File.Cloaked)
            {
                restrictionManager.AddOrUpdateRestriction(fileEntity, Resource.ChangeCategory_Restric_FileCloaked, Explorer.Document.RestrictionType.Cloaked);
            }
            else if (fileEntity.File.CheckedOut)
            {
                restrictionManager.AddOrUpdateRestriction(fileEntity, Resource.ChangeCategory_Restric_FileCheckedOut, Explorer.Document.RestrictionType.CheckedOut);
            }
        }

        public bool IsCheckStateLocked(IEntity entity)
        {
            return m_service.IsCheckStateLocked(entity);
        }

        public bool GetInitialCheckState(IEntity entity)
        {
            return m_service.GetInitialCheckState(entity);
        }

        public void ShowingUI()
        {
            m_service.ShowingUI();
        }

        public void UpdateBulkRestrictions(object restrictionManagerObj, List<IEntity> entities)
        {
            m_service.UpdateBulkRestrictions(restrictionManagerObj, entities);
        }

        public DialogResult ClosingUI(List<IEntity> entities)
        {
            return m_service.ClosingUI(entities);
        }

        #region Internal api for Unit testing

        /// <summary>
        /// Every category, enabled or not, goes into the ID lookup before disabled ones are removed
        /// from the returned list. This lets an entity whose current category is disabled still
        /// resolve it as its from category.
        /// </summary>
        internal IList<EntityCategory> GetAllEnabledEntityCategories(string strClassId)
        {
            var categories = FoundationRequestWrapper.GetAvailableCategories(strClassId);
            categories.ForEach(c => m_categoryIdToCategory.Add(c.ID, c));
            categories.RemoveAll(c => c.IsEnabled == false);
            return categories;
        }

        internal void RemoveFromCategoryMap(IEnumerable<IEntity> entities)
        {
            foreach (IEntity entity in entities)
            {
                RemoveFromCategoryMap(entity);
            }
        }

        internal void RemoveFromCategoryMap(IEntity entity)
        {
            if (m_entityCategoryMaps.ContainsKey(entity))
            {
                m_entityCategoryMaps.Remove(entity);
            }
        }

        internal void AddNewFromToCategoryToCategoryMapIfNecessary(IEntity entity)
        {
            if (!(m_entityCategoryMaps.ContainsKey(entity)))
            {
                m_entityCategoryMaps.Add(entity, new FromToCategories());
            }
        }

        internal bool HasCategoryId(long nId)
        {
            return m_categoryIdToCategory.ContainsKey(nId);
        }

        internal EntityCategory GetCategoryById(long nId)
        {
            return m_categoryIdToCategory[nId];
        }

        internal IEnumerable<EntityCategory> GetAllCategories()
        {
            return m_categoryIdToCategory.Values;
        }

        internal FromToCategories GetFromToCategoryForEntity(IEntity entity)
        {
            return m_entityCategoryMaps[entity];
        }

        internal bool IsChanged(IEntity entity)
        {
            return (m_entityCategoryMaps.ContainsKey(entity) &&
                    m_entityCategoryMaps[entity].IsChanged);
        }

        /// <summary>
        /// Entities without a pair are dropped before the request. The result is matched by
        /// position, so result entry i becomes the to category of entityList[i], and only as many
        /// entries as the result holds are assigned. A null result leaves every pair as it was.
        /// </summary>
        internal void ApplyAssignmentRules(IEnumerable<IEntity> entities)
        {
            if(!entities.Any()) return;
            var entityList = entities.Where(HasFromToCategoryForEntity).ToList();
            if (entityList.Count == 0) return;
            var request = new Request.Foundation.Requests.Categories.ApplyCategoryRules(ConnectionManager.Instance.Connection, entityList);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            var categoryList = request.Result;
            if (categoryList == null) return;
            for (int i=0;i<categoryList.Count;i++)
            {
              var entity = entityList[i];
              var fromToCategories = GetFromToCategoryForEntity(entity);
              fromToCategories.ToCategory = categoryList[i];
            }
        }

        #endregion

        #region Private methods

        private bool HasFromToCategoryForEntity(IEntity entity)
        {
            return (m_entityCategoryMaps.ContainsKey(entity));
        }

        /// <summary>
        /// Entities without a pair are skipped, and to categories are compared by reference against
        /// the first one. With A and B both targeting X, it returns X; if B targets Y or null, it
        /// returns null. Null also comes back when no entity has a pair.
        /// </summary>
        private EntityCategory HasCommonToCategory_(IEnumerable<IEntity> entities)
        {
            if (!entities.Any())
            {
                return null;
            }
            // The Select/Where chain is lazy and is enumerated twice below: once for the first
            // element and once for the comparison.
            IEnumerable<FromToCategories> fromToCategories = entities.Select(e =>
                {
                    if (!HasFromToCategoryForEntity(e))
                        return null;
                    return GetFromToCategoryForEntity(e);
                }).Where(f => f != null);
            FromToCategories firstFromToCategory = fromToCategories.FirstOrDefault();
            if (firstFromToCategory == null)
            {
                return null;
            }

            // If we find a different "to" category we return null (none)
            if (fromToCategories.FirstOrDefault(f => !ReferenceEquals(f.ToCategory, firstFromToCategory.ToCategory)) != null)
            {
                return null;
            }

            return firstFromToCategory.ToCategory;
        }

        /// <summary>
        /// Here the rules sentinel is not stored as a target; all the entities go to
        /// ApplyAssignmentRules instead.
        /// </summary>
        private void ChangeEntitiesCategories_(IEnumerable<IEntity> entities, EntityCategory toCategory)
        {
            if(toCategory.Equals(ApplyCategoryRulesCategory))
            {
                ApplyAssignmentRules(entities);
                return;
            }
            foreach (IEntity entity in entities)
            {
                ChangeEntityCategory(entity, toCategory);
            }
        }

        /// <summary>
        /// An entity with no pair, such as a cloaked one skipped by UpdateEntityCategories, is left
        /// untouched without error.
        /// </summary>
        private void ChangeEntityCategory_(IEntity entity, EntityCategory category)
        {
            if (HasFromToCategoryForEntity(entity))
            {
                GetFromToCategoryForEntity(entity).ToCategory = category;
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Category ID to category for every loaded category, disabled ones included.
        /// </summary>
        private Dictionary<long, EntityCategory> m_categoryIdToCategory = new Dictionary<long, EntityCategory>();
        /// <summary>
        /// Per-entity from/to pairs; an entity missing here is ignored by the change and rules
        /// paths.
        /// </summary>
        private Dictionary<IEntity, FromToCategories> m_entityCategoryMaps =
            new Dictionary<IEntity, FromToCategories>();
        private EntityCategory m_applyCategoryRulesCategory;
        private IChangeCategoryService m_service;
        private List<IEntity> m_initialSelectedEntities;
        /// <summary>
        /// Queue for submission, rebuilt by UpdateToBeChangedEntities and filtered by
        /// RemoveRestrictedEntities.
        /// </summary>
        private List<IEntity> m_entitiesToChange = new List<IEntity>();
        #endregion
    }

    /// <summary>
    /// Holds an entity's current and target category. IsChanged is true only when a target is set
    /// and differs from the current one by Equals: From = null with To = X is a change, while To =
    /// null never is.
    /// </summary>
    internal class FromToCategories
    {
        public EntityCategory FromCategory { get; set; }
        public EntityCategory ToCategory { get; set; }

        public bool IsChanged
        {
            get { return (ToCategory != null && !ToCategory.Equals(FromCategory)); }
        }
    }
}
