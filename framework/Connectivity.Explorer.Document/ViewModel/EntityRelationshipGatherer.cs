/*
 * Walks down breadth-first from the selected entities, asking the subclass's GetChildren for each
 * entity's children, and records every parent-child pair it finds. GatherRelationships clears and
 * refills four shared maps: one EntityInstance per entity, each entity's child links, each
 * entity's parent links, and all links by key. The accessors hand out those same maps, so callers
 * read them after a gather and see only the last one.
 */
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary>
    /// Gathers the relationships of selected entities of any class: the entities a subclass names
    /// as each one's children, when the configuration asks for children.
    /// </summary>
    public abstract class EntityRelationshipGatherer : IEntityRelationshipGatherer
    {
        /// <summary>
        /// One instance per entity met, selected or reached; keeping a single instance per entity
        /// is what makes a pair's key repeat, so a pair found twice is stored once.
        /// </summary>
        private readonly Dictionary<IEntity, EntityInstance> m_entities = new Dictionary<IEntity, EntityInstance>();
        /// <summary>
        /// Keyed by parent, then by relationship key; m_parents holds the same links keyed by
        /// child.
        /// </summary>
        private readonly Dictionary<IEntity, Dictionary<string, EntityRelationship>> m_children = new Dictionary<IEntity, Dictionary<string, EntityRelationship>>();
        private readonly Dictionary<IEntity, Dictionary<string, EntityRelationship>> m_parents = new Dictionary<IEntity, Dictionary<string, EntityRelationship>>();
        private readonly Dictionary<string, EntityRelationship> m_relationships = new Dictionary<string, EntityRelationship>();

        /// <summary>
        /// Copied into a list so that later changes to the caller's sequence do not alter what a
        /// gather starts from.
        /// </summary>
        protected EntityRelationshipGatherer(IEnumerable<IEntity> selectedEntities)
        {
            InitialSelectedEntities = selectedEntities.ToList();
            InitialPregatheredEntities = new List<IEntity>();
        }

        public IEnumerable<IEntity> InitialSelectedEntities { get; private set; }

        public IEnumerable<IEntity> InitialPregatheredEntities { get; private set; }

        public bool GetLatest { get; set; }

        public bool ReleasedBiased { get; set; }

        public bool HasRelationshipInfo { get; private set; }

        public RelationshipOptions RelationshipOptions { get; private set; }

        /// <summary> The entities directly below the entity (contained or linked). </summary>
        protected abstract IEnumerable<IEntity> GetChildren(IEntity entity);

        public void GatherRelationships(RelationshipConfiguration relationshipConfiguration)
        {
            RelationshipOptions = relationshipConfiguration.RelationshipOptions;
            m_entities.Clear();
            m_children.Clear();
            m_parents.Clear();
            m_relationships.Clear();
            // Any of Child, Children or References turns on the walk below; without them only the
            // selected entities are recorded, with no links.
            bool children = (RelationshipOptions & (RelationshipOptions.Child | RelationshipOptions.Children | RelationshipOptions.References)) != 0;
            // Only Children walks deeper: with Child alone, for A -> B -> C only the pair A/B is
            // found, since B is never queued.
            bool recurse = (RelationshipOptions & RelationshipOptions.Children) != 0;
            Queue<IEntity> pending = new Queue<IEntity>();
            foreach (IEntity selected in InitialSelectedEntities)
            {
                Instance(selected);
                pending.Enqueue(selected);
            }
            while (children && pending.Count > 0)
            {
                IEntity parent = pending.Dequeue();
                foreach (IEntity child in GetChildren(parent))
                {
                    // Read before Instance(child) adds the child, so an entity seen earlier (or
                    // selected) is not queued again; this keeps a cycle such as A -> B -> A from
                    // looping.
                    bool known = m_entities.ContainsKey(child);
                    EntityRelationship relationship = new EntityRelationship(Instance(parent), Instance(child));
                    // The same pair gives the same key, so a repeat overwrites instead of adding a
                    // second entry.
                    m_relationships[relationship.Key] = relationship;
                    Relationships(m_children, parent)[relationship.Key] = relationship;
                    Relationships(m_parents, child)[relationship.Key] = relationship;
                    if (recurse && !known)
                        pending.Enqueue(child);
                }
            }
            // Set even when no children were asked for.
            HasRelationshipInfo = true;
        }

        private EntityInstance Instance(IEntity entity)
        {
            EntityInstance instance;
            if (!m_entities.TryGetValue(entity, out instance))
                m_entities[entity] = instance = new EntityInstance(entity);
            return instance;
        }

        /// <summary>
        /// Creates and stores an empty map for an entity that has none, so asking
        /// GetChildRelationships about an entity adds it to AllChildRelationships.
        /// </summary>
        private static Dictionary<string, EntityRelationship> Relationships(Dictionary<IEntity, Dictionary<string, EntityRelationship>> all, IEntity entity)
        {
            Dictionary<string, EntityRelationship> relationships;
            if (!all.TryGetValue(entity, out relationships))
                all[entity] = relationships = new Dictionary<string, EntityRelationship>();
            return relationships;
        }

        public IDictionary<string, EntityRelationship> GetChildRelationships(IEntity entity)
        {
            return Relationships(m_children, entity);
        }

        public IDictionary<string, EntityRelationship> GetParentRelationships(IEntity entity)
        {
            return Relationships(m_parents, entity);
        }

        public IDictionary<IEntity, Dictionary<string, EntityRelationship>> AllChildRelationships
        {
            get { return m_children; }
        }

        public IDictionary<IEntity, Dictionary<string, EntityRelationship>> AllParentRelationships
        {
            get { return m_parents; }
        }

        public IDictionary<IEntity, EntityInstance> AllGatheredFiles
        {
            get { return m_entities; }
        }

        public IDictionary<string, EntityRelationship> AllGatheredRelationships
        {
            get { return m_relationships; }
        }
    }
}
