/*
 * Keeps one restriction per entity iteration id and a list of named general restrictions, and
 * tells listeners when either changes. Every mutating call ends in OnChanged, which raises
 * RestrictionsChanged only while no Begin/EndUpdate bracket is open, so a batch of edits yields
 * one event at the final EndUpdate. Suppression marks an entity's restriction inactive without
 * removing it. GetRestrictionReasonPairs and HasActiveRestrictions read both collections to decide
 * what is shown and whether anything still blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The restrictions a command's dialog collects for the entities it works on, keyed by entity
    /// iteration id, plus general restrictions that concern no single entity. A user can suppress
    /// an entity's restriction by unchecking the entity.
    /// </summary>
    public class EntityRestrictionManager
    {
        /// <summary> One entity's restriction. </summary>
        public class EntityRestriction : RestrictionsDialog.IRestrictionReasonPair
        {
            public EntityRestriction(long entityId, IEntity entity, string restrictionMessage, RestrictionType type)
            {
                EntityId = entityId;
                Entity = entity;
                RestrictionMessage = restrictionMessage;
                Type = type;
            }

            public long EntityId { get; private set; }
            public IEntity Entity { get; private set; }
            public string RestrictionMessage { get; set; }
            public RestrictionType Type { get; set; }
            public bool Suppressed { get; set; }

            public string Name
            {
                // An entity restriction made without an entity shows an empty name.
                get { return Entity != null ? Entity.EntityName : string.Empty; }
            }

            public string Reason
            {
                get { return RestrictionMessage; }
            }

            public string Restriction
            {
                get { return Name; }
            }
        }

        private class GeneralRestriction : RestrictionsDialog.IRestrictionReasonPair
        {
            public GeneralRestriction(string name, string reason)
            {
                Name = name;
                Reason = reason;
            }

            public string Name { get; private set; }
            public string Reason { get; private set; }
            public string Restriction { get { return Name; } }
        }

        /// <summary>
        /// Keyed by EntityIterationId, so two entity objects with the same iteration id share one
        /// restriction.
        /// </summary>
        private readonly Dictionary<long, EntityRestriction> m_restrictions = new Dictionary<long, EntityRestriction>();
        private readonly List<GeneralRestriction> m_generalRestrictions = new List<GeneralRestriction>();

        public IEnumerable<EntityRestriction> Restrictions
        {
            // Returns a copied list, so callers can add or remove restrictions while iterating it.
            get { return m_restrictions.Values.ToList(); }
        }

        /// <summary>
        /// Nesting count of open BeginUpdate calls; events are held while it is above zero.
        /// </summary>
        private int m_updateDepth;

        /// <summary> Raised when the restrictions change; changes grouped in Begin/EndUpdate raise it once, at the end. </summary>
        public event EventHandler RestrictionsChanged;

        /// <summary> Whether a restriction that is not suppressed, or a general one, stands. </summary>
        public bool HasActiveRestrictions
        {
            // General restrictions count as active whenever present, and entity restrictions
            // whenever not suppressed. Type is not checked, so an unsuppressed warning also
            // counts.
            get { return m_generalRestrictions.Count > 0 || m_restrictions.Values.Any(r => !r.Suppressed); }
        }

        public void BeginUpdate()
        {
            m_updateDepth++;
        }

        public void EndUpdate()
        {
            // The guard keeps the count from going negative, and OnChanged still runs. For
            // example, Begin, Begin, add, End (depth 1, no event), End (depth 0) raises one event;
            // an extra EndUpdate at depth 0 raises one more.
            if (m_updateDepth > 0)
                m_updateDepth--;
            OnChanged();
        }

        private void OnChanged()
        {
            if (m_updateDepth == 0 && RestrictionsChanged != null)
                RestrictionsChanged(this, EventArgs.Empty);
        }

        public void AddOrUpdateRestriction(IEntity entity, string restrictionMessage, RestrictionType type)
        {
            EntityRestriction restriction;
            // Updating in place keeps the existing restriction's entity and its Suppressed flag,
            // so a user's unchecking survives a new message.
            if (m_restrictions.TryGetValue(entity.EntityIterationId, out restriction))
            {
                restriction.RestrictionMessage = restrictionMessage;
                restriction.Type = type;
            }
            else
            {
                m_restrictions[entity.EntityIterationId] = new EntityRestriction(entity.EntityIterationId, entity, restrictionMessage, type);
            }
            OnChanged();
        }

        public void AddGeneralRestriction(string restriction, string reason)
        {
            // A name already present keeps its first reason; the change event is raised either
            // way.
            if (!m_generalRestrictions.Any(r => r.Name == restriction))
                m_generalRestrictions.Add(new GeneralRestriction(restriction, reason));
            OnChanged();
        }

        public void RemoveGeneralRestriction(string restriction)
        {
            m_generalRestrictions.RemoveAll(r => r.Name == restriction);
            OnChanged();
        }

        public void RemoveRestriction(IEntity entity)
        {
            RemoveRestriction(entity.EntityIterationId);
        }

        public void RemoveRestriction(long entityId)
        {
            // Removing an id that has no restriction changes nothing, but the change event still
            // fires.
            m_restrictions.Remove(entityId);
            OnChanged();
        }

        public void RemoveAllRestrictions()
        {
            m_restrictions.Clear();
            m_generalRestrictions.Clear();
            OnChanged();
        }

        public EntityRestriction GetRestriction(IEntity entity)
        {
            return GetRestriction(entity.EntityIterationId);
        }

        public EntityRestriction GetRestriction(long entityId)
        {
            EntityRestriction restriction;
            return m_restrictions.TryGetValue(entityId, out restriction) ? restriction : null;
        }

        public bool ContainsRestriction(IEntity entity)
        {
            return ContainsRestriction(entity.EntityIterationId);
        }

        public bool ContainsRestriction(long entityId)
        {
            return m_restrictions.ContainsKey(entityId);
        }

        public void UpdateSuppression(IEntity entity, bool suppressed)
        {
            UpdateSuppression(entity.EntityIterationId, suppressed);
        }

        public void UpdateSuppression(long entityId, bool suppressed)
        {
            EntityRestriction restriction = GetRestriction(entityId);
            // An unknown id changes nothing but still raises the event.
            if (restriction != null)
                restriction.Suppressed = suppressed;
            OnChanged();
        }

        /// <summary>
        /// The restrictions to show: the general ones, then each entity's, leaving out suppressed
        /// ones and warnings unless asked for.
        /// </summary>
        public List<RestrictionsDialog.IRestrictionReasonPair> GetRestrictionReasonPairs(bool includeSuppressed, bool includeWarnings)
        {
            // General restrictions always come first and are never filtered, since they carry no
            // suppression or type.
            List<RestrictionsDialog.IRestrictionReasonPair> pairs = new List<RestrictionsDialog.IRestrictionReasonPair>(m_generalRestrictions);
            // For example, with includeSuppressed false and includeWarnings true, a suppressed
            // error is left out and an unsuppressed warning is kept.
            pairs.AddRange(m_restrictions.Values.Where(r => (includeSuppressed || !r.Suppressed) && (includeWarnings || r.Type != RestrictionType.Warning)));
            return pairs;
        }
    }
}
