/*
 * Exposes the gatherer's results through the entity-based interface by casting. FileVersion keys
 * become IEntity, and entity arguments are cast back to FileVersion before they reach the typed
 * methods and shared maps of the other part of the class.
 */
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;
using FileVersion = Connectivity.Services.Document.FileVersion;

using Connectivity.Explorer.Document.ViewModel;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    /// <summary> The same relationships as an entity gatherer, for the relationship grid (file versions are entities). </summary>
    public partial class RevisionRelationshipGatherer : IEntityRelationshipGatherer
    {
        IEnumerable<IEntity> IEntityRelationshipGatherer.InitialSelectedEntities
        {
            get { return InitialSelectedFiles.Cast<IEntity>(); }
        }

        IEnumerable<IEntity> IEntityRelationshipGatherer.InitialPregatheredEntities
        {
            // Always empty: every gathered version comes from the selection or from the
            // dependencies that GatherRelationships finds.
            get { return Enumerable.Empty<IEntity>(); }
        }

        IDictionary<string, EntityRelationship> IEntityRelationshipGatherer.GetChildRelationships(IEntity entity)
        {
            // An entity that is not a FileVersion fails this cast with an InvalidCastException.
            return GetChildRelationships((FileVersion)entity);
        }

        IDictionary<string, EntityRelationship> IEntityRelationshipGatherer.GetParentRelationships(IEntity entity)
        {
            return GetParentRelationships((FileVersion)entity);
        }

        IDictionary<IEntity, Dictionary<string, EntityRelationship>> IEntityRelationshipGatherer.AllChildRelationships
        {
            // Builds a new dictionary on each read, so adding or removing keys in it leaves the
            // gatherer's own map unchanged. The inner relationship dictionaries are the same
            // objects.
            get { return AllChildRelationships.ToDictionary(p => (IEntity)p.Key, p => p.Value); }
        }

        IDictionary<IEntity, Dictionary<string, EntityRelationship>> IEntityRelationshipGatherer.AllParentRelationships
        {
            get { return AllParentRelationships.ToDictionary(p => (IEntity)p.Key, p => p.Value); }
        }

        IDictionary<IEntity, EntityInstance> IEntityRelationshipGatherer.AllGatheredFiles
        {
            get { return AllGatheredFiles.ToDictionary(p => (IEntity)p.Key, p => p.Value); }
        }
    }
}
