/*
 * Collects item revisions and their bill-of-materials links, starting from a selection, and
 * exposes them as entity instances and keyed relationships. The constructor drops selections that
 * share a MasterId and keeps the cloned result. GatherRelationships calls LoadRelationships, which
 * finds child links by walking generated tree BOMs and parent links by walking generated parent
 * BOMs, upward and optionally recursively. Each revision reached is registered once in
 * m_allGatheredEntities. Each new relationship goes into a per-revision child or parent map and
 * also into the flat m_allGatheredRelationships. A repeat call with the same options does nothing;
 * different options clear every map and load again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using EntityInstance = Connectivity.Request.Foundation.Currency.EntityInstance;

namespace Connectivity.Explorer.Item.ViewModel
{
    public class ItemRevisionRelationshipGatherer : IEntityRelationshipGatherer, IRelationshipGatherer
    {
        /// <summary>
        /// Treats two revisions as the same when their MasterId matches, so different revisions of
        /// one master count as duplicates.
        /// </summary>
        public class ItemRevisionMasterIdComparer : IEqualityComparer<ItemRevision>
        {
            public bool Equals(ItemRevision item1, ItemRevision item2)
            {
                return item1.MasterId == item2.MasterId;
            }

            /// <summary>
            /// Hashes MasterId only. Two revisions with the same MasterId land in the same bucket,
            /// so Equals is called for them.
            /// </summary>
            public int GetHashCode(ItemRevision item)
            {
                return item.MasterId.GetHashCode();
            }
        }

        /// <summary>
        /// The deduplicated, cloned selection; InitialSelectedEntities returns it and
        /// LoadRelationships starts each traversal from it.
        /// </summary>
        private List<ItemRevision> m_initialSelectedItemRevisions;

        /// <summary>
        /// Outer key is the revision whose children were looked up; inner key is
        /// EntityRelationship.Key. This map uses IEntity's default equality, not the MasterId
        /// comparer.
        /// </summary>
        private Dictionary<IEntity, Dictionary<string, EntityRelationship>> m_allChildRelationships = new Dictionary<IEntity, Dictionary<string, EntityRelationship>>();
        /// <summary>
        /// Outer key is the revision whose parents were looked up; each inner entry links it to one
        /// parent found in its parent BOM.
        /// </summary>
        private Dictionary<IEntity, Dictionary<string, EntityRelationship>> m_allParentRelationships = new Dictionary<IEntity, Dictionary<string, EntityRelationship>>();
        /// <summary>
        /// Because of the MasterId comparer, a later revision of an already registered master maps
        /// to the first EntityInstance created for that master.
        /// </summary>
        private Dictionary<ItemRevision, EntityInstance> m_allGatheredEntities = new Dictionary<ItemRevision, EntityInstance>(new ItemRevisionMasterIdComparer());
        /// <summary>
        /// Flat union of all relationships keyed by Key; for a repeated key the first one added is
        /// kept.
        /// </summary>
        private Dictionary<string, EntityRelationship> m_allGatheredRelationships = new Dictionary<string, EntityRelationship>();

        private RelationshipOptions m_relationshipOptions;
        /// <summary>
        /// Together with m_relationshipOptions, this decides whether GatherRelationships can skip
        /// loading.
        /// </summary>
        private bool m_relationshipsLoaded;

        private ItemDataMgr m_itemDataMgr = new ItemDataMgr();
        /// <summary>
        /// Fixed at construction and passed to every BOM query, so all traversals use the same
        /// instant.
        /// </summary>
        private DateTime m_dateTime = DateTime.Now;
        private Connectivity.Services.Item.BOMLinkAndRevisions.BOMType m_type = Connectivity.Services.Item.BOMLinkAndRevisions.BOMType.Primary;


        public ItemRevisionRelationshipGatherer(List<IEntity> initialSelectedEntities)
        {
            // Duplicate items can exist in the selectedEntities list get rid of them
            HashSet<ItemRevision> uniqueEntities = new HashSet<ItemRevision>(new ItemRevisionMasterIdComparer() );
            // HashSet.Add keeps the first entry per MasterId, so two selected revisions with
            // MasterId 7 leave one in the set.
            initialSelectedEntities.ForEach(e => { uniqueEntities.Add(e as ItemRevision); });

            var cloneAndRemoveLinkInfoForEntities = EntityRelationshipGathererUtil.CloneAndRemoveLinkInfoForEntities<ItemRevision>(uniqueEntities);
            m_initialSelectedItemRevisions = cloneAndRemoveLinkInfoForEntities.ToList();
        }

        public bool GetLatest
        {
            // The setter ignores its value, so this always reads false; ReleasedBiased below works
            // the same way.
            get { return false; }
            set { }
        }

        public bool ReleasedBiased
        {
            get { return false; }
            set { }
        }

        public bool HasRelationshipInfo
        {
            get { return true; }
        }

        public IEnumerable<IEntity> InitialSelectedEntities
        {
            get { return m_initialSelectedItemRevisions; }
        }

        public IEnumerable<IEntity> InitialPregatheredEntities
        {
            // Nothing is pregathered; every entity comes from LoadRelationships.
            get { return Enumerable.Empty<IEntity>(); }
        }

        public void GatherRelationships(RelationshipConfiguration relationshipConfiguration)
        {
            // The flag and options are set only after LoadRelationships returns, so a load that
            // throws is attempted again on the next call.
            if (IsRelationshipsLoaded(relationshipConfiguration.RelationshipOptions) == false)
            {
                LoadRelationships(relationshipConfiguration);
                m_relationshipsLoaded = true;
                m_relationshipOptions = relationshipConfiguration.RelationshipOptions;
            }
        }

        public RelationshipOptions RelationshipOptions
        {
            get { return m_relationshipOptions; }
        }

        /// <summary>
        /// One shared instance is returned for every miss, so anything added to it would appear for
        /// all later misses.
        /// </summary>
        private static readonly Dictionary<string, EntityRelationship> s_emptyRelationships = new Dictionary<string, EntityRelationship>();

        public IDictionary<string, EntityRelationship> GetChildRelationships(IEntity entity)
        {
            // HasRelationshipInfo is always true, so only the ContainsKey lookup decides the
            // result.
            if (HasRelationshipInfo && m_allChildRelationships.ContainsKey(entity))
            {
                return m_allChildRelationships[entity];
            }
            return s_emptyRelationships;
        }

        public IDictionary<IEntity, Dictionary<string, EntityRelationship>> AllChildRelationships
        {
            get { return m_allChildRelationships; }
        }

        public IDictionary<string, EntityRelationship> GetParentRelationships(IEntity entity)
        {
            if (HasRelationshipInfo && m_allParentRelationships.ContainsKey(entity))
            {
                return m_allParentRelationships[entity];
            }
            return s_emptyRelationships;
        }

        public IDictionary<IEntity, Dictionary<string, EntityRelationship>> AllParentRelationships
        {
            get { return m_allParentRelationships; }
        }

        public IDictionary<IEntity, EntityInstance> AllGatheredFiles
        {
            get
            {   Dictionary<IEntity, EntityInstance> dict = new Dictionary<IEntity, EntityInstance>();
                
                foreach (var kvp in m_allGatheredEntities)
                {
                    dict[kvp.Key] = kvp.Value;
                }
                
                return dict;
            }
        }

        public IDictionary<string, EntityRelationship> AllGatheredRelationships
        {
            get
            {
                if (HasRelationshipInfo)
                {
                    return m_allGatheredRelationships;
                }
                return s_emptyRelationships;
            }
        }

        private bool IsRelationshipsLoaded(RelationshipOptions relationshipOptions)
        {
            // Requires an exact match, not a subset. Example: loaded with Child, then asked for
            // Child and Parent, leads to a full reload.
            return (relationshipOptions == m_relationshipOptions) && (m_relationshipsLoaded == true);
        }

        private void AddGatheredRelationship(string strRelationshipKey, EntityRelationship relationship)
        {
            if (!m_allGatheredRelationships.ContainsKey(strRelationshipKey))
            {
                m_allGatheredRelationships.Add(strRelationshipKey, relationship);
            }
        }
        
        /// <summary>
        /// Returns the existing instance when a revision with the same MasterId is already
        /// registered, so each master gets one EntityInstance.
        /// </summary>
        private EntityInstance AddGatheredEntity(ItemRevision itemRevision)
        {
            if (m_allGatheredEntities.ContainsKey(itemRevision))
            {
                return m_allGatheredEntities[itemRevision];
            }
                EntityInstance entityInstance = new EntityInstance(itemRevision);
                m_allGatheredEntities.Add(itemRevision, entityInstance);
                return entityInstance;
        }

        private void Reset()
        {
            m_allChildRelationships.Clear();
            m_allParentRelationships.Clear();
            m_allGatheredEntities.Clear();
            m_allGatheredRelationships.Clear();
            // m_relationshipOptions is left as it was; the cleared flag alone makes
            // IsRelationshipsLoaded false.
            m_relationshipsLoaded = false;
        }

        private void RecurseItemAndChildren(ItemRevision itemRevision)
        {
            // Builds a BOM tree rooted at itemRevision, using the fixed date and the Primary BOM
            // type.
            var  topItemAndUsage = BOMHelper.GenerateTreeBOM(m_itemDataMgr, itemRevision, -2, -1, m_dateTime, m_type, false);

            foreach ( var item in topItemAndUsage.Children)
            {
                var itemRevision1 = item.ItemRevision;
                // Rows with no revision or excluded from the BOM are skipped, and so is their
                // whole subtree.
                if (itemRevision1 == null || !item.IsIncludedInBOM)
                    continue;
                    
                    // Add to relationships
                    AddChildItemRelationship(itemRevision1, itemRevision);

                // Recursion queries a fresh tree for the child revision rather than walking
                // item.Children. The child is registered by the call above, which the next level's
                // indexer lookup needs.
                if ( item.Children != null && item.Children.Count > 0 )
                    RecurseItemAndChildren( itemRevision1 );
            }
        }

        private void IncludeParents( ItemRevision itemRevision, bool bRecurse)
        { 
            var viewOption = Connectivity.Services.Item.BOMLinkAndRevisions.BOMViewEditOptions.ViewAll;

            // The rows returned under this root are the parents of itemRevision.
            var itemRevisionRootAndUsage = BOMHelper.GenerateParentBOM(m_itemDataMgr, itemRevision, m_dateTime, m_type, viewOption, true, false);
            var children = itemRevisionRootAndUsage.Children;

            if (children != null && children.Count > 0)
            {
                foreach (var child in children)
                {
                    var childItemRevision = child.ItemRevision;
                    // The row's revision is a parent of itemRevision; it is registered and linked
                    // before any recursion climbs from it.
                    AddParentItemRelationship(childItemRevision, itemRevision);
                    if (bRecurse)
                        IncludeParents( childItemRevision, bRecurse  );
                }
            }
        }

        private void LoadRelationships(RelationshipConfiguration relationshipConfig)
        {
            // Clears data from an earlier load, so results reflect only the current options.
            Reset();
            bool hasChildren = relationshipConfig.RelationshipOptions.Test(RelationshipOptions.Child);
            bool hasParent = relationshipConfig.RelationshipOptions.Test(RelationshipOptions.Parent);
            // ConsumeParent matters only when Parent is also set; it makes IncludeParents climb
            // past the direct parents.
            bool recurseParents = relationshipConfig.RelationshipOptions.Test(RelationshipOptions.ConsumeParent);

            // An empty selection leaves every map empty.
            if ( m_initialSelectedItemRevisions.Count == 0)
            {
                return;
            }

            string classId = null;

            foreach ( var cloneItemRevision in m_initialSelectedItemRevisions)
            {
                classId = cloneItemRevision.EntityClassId;
                
                // Registers the selected revision before traversal. The Add*ItemRelationship
                // methods look it up with the indexer, which throws for an unregistered key.
                AddGatheredEntity(cloneItemRevision);

                // Get children first
                if (hasChildren)
                    RecurseItemAndChildren(cloneItemRevision);

                // Get parents next
                if ( hasParent)
                    IncludeParents(cloneItemRevision, recurseParents);
            }
        }



        /// <summary>
        /// The newly found parent is passed first to EntityRelationship, as the existing parent is
        /// in AddChildItemRelationship, so the first argument is always the BOM parent. The link is
        /// filed under existingItemRevision in the parent map.
        /// </summary>
        private EntityRelationship AddParentItemRelationship(ItemRevision parentItemRevision, ItemRevision existingItemRevision)
        {
            EntityInstance childEntityInstance = AddGatheredEntity(parentItemRevision);
            EntityInstance parentEntityInstance = m_allGatheredEntities[existingItemRevision];

            EntityRelationship relationship = new EntityRelationship(childEntityInstance, parentEntityInstance);
            string relKey = relationship.Key;

            Dictionary<string, EntityRelationship> relationships = GetParentItemRelationship(existingItemRevision);

            // A duplicate key returns the stored relationship and leaves the flat map untouched.
            if (relationships.ContainsKey(relKey))
            {
                return relationships[relKey];
            }

            relationships.Add(relKey, relationship);

            AddGatheredRelationship(relKey, relationship);

            return relationship;
        }

        private EntityRelationship AddChildItemRelationship(ItemRevision childItemRevision, ItemRevision existingItemRevision)
        {
            EntityInstance childEntityInstance = AddGatheredEntity(childItemRevision);
            EntityInstance parentEntityInstance = m_allGatheredEntities[existingItemRevision];

            // Existing revision is the parent here, and the link is filed under it in the child
            // map.
            EntityRelationship relationship = new EntityRelationship(parentEntityInstance, childEntityInstance);
            string relKey = relationship.Key;

            Dictionary<string, EntityRelationship> relationships = GetChildItemRelationship(existingItemRevision);

            // Returns the stored relationship for a duplicate key, so the same BOM link reached by
            // two paths is stored once.
            if (relationships.ContainsKey(relKey))
            {
                return relationships[relKey];
            }

            relationships.Add(relKey, relationship);

            AddGatheredRelationship(relKey, relationship);

            return relationship;
        }

        private Dictionary<string, EntityRelationship> GetChildItemRelationship(ItemRevision parentItemRevision)
        {
            // Get-or-create: the first lookup for a revision adds an empty inner map, which
            // GetChildRelationships later returns.
            if (m_allChildRelationships.ContainsKey(parentItemRevision))
            {
                return m_allChildRelationships[parentItemRevision];
            }
            else
            {
                Dictionary<string, EntityRelationship> relationships = new Dictionary<string, EntityRelationship>();

                m_allChildRelationships.Add(parentItemRevision, relationships);
                return relationships;
            }
        }

        private Dictionary<string, EntityRelationship> GetParentItemRelationship(ItemRevision parentItemRevision)
        {
            // Same get-or-create pattern, for the parent map.
            if (m_allParentRelationships.ContainsKey(parentItemRevision))
            {
                return m_allParentRelationships[parentItemRevision];
            }
            else
            {
                Dictionary<string, EntityRelationship> relationships = new Dictionary<string, EntityRelationship>();

                m_allParentRelationships.Add(parentItemRevision, relationships);
                return relationships;
            }
        }


    }
}
