/*
 * Declares two relationship-gatherer contracts over IRelationshipGatherer, one keyed by IEntity
 * and one by FileVersion, with matching members. Each takes a RelationshipConfiguration in
 * GatherRelationships and exposes parent and child relationship maps for one item, for every item,
 * and for all gathered relationships by string key.
 */
using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary> A gatherer that finds the parents and children of the selected entities. </summary>
    public interface IEntityRelationshipGatherer : IRelationshipGatherer
    {
        /// <summary>
        /// The selected entities come as a read-only sequence, unlike the file gatherer's settable
        /// list.
        /// </summary>
        IEnumerable<IEntity> InitialSelectedEntities { get; }
        IEnumerable<IEntity> InitialPregatheredEntities { get; }
        RelationshipOptions RelationshipOptions { get; }
        /// <summary>
        /// The configuration carries the RelationshipOptions flags and the entity classes whose
        /// links are gathered too.
        /// </summary>
        void GatherRelationships(RelationshipConfiguration relationshipConfiguration);
        /// <summary>
        /// Returns one entity's child relationships, keyed by string.
        /// </summary>
        IDictionary<string, EntityRelationship> GetChildRelationships(IEntity entity);
        IDictionary<string, EntityRelationship> GetParentRelationships(IEntity entity);
        /// <summary>
        /// The same child maps as GetChildRelationships, held for every entity at once.
        /// </summary>
        IDictionary<IEntity, Dictionary<string, EntityRelationship>> AllChildRelationships { get; }
        IDictionary<IEntity, Dictionary<string, EntityRelationship>> AllParentRelationships { get; }
        /// <summary>
        /// Maps each entity to its EntityInstance.
        /// </summary>
        IDictionary<IEntity, EntityInstance> AllGatheredFiles { get; }
        IDictionary<string, EntityRelationship> AllGatheredRelationships { get; }
    }

    /// <summary> A gatherer of file versions: the same lists keyed by file version. </summary>
    public interface IFileRelationshipGatherer : IRelationshipGatherer
    {
        /// <summary>
        /// A settable list, so the selection can be replaced after the gatherer is created.
        /// </summary>
        List<FileVersion> InitialSelectedFiles { get; set; }
        RelationshipOptions RelationshipOptions { get; }
        void GatherRelationships(RelationshipConfiguration relationshipConfiguration);
        IDictionary<string, EntityRelationship> GetChildRelationships(FileVersion fileVersion);
        IDictionary<string, EntityRelationship> GetParentRelationships(FileVersion fileVersion);
        /// <summary>
        /// The per-file-version counterpart of GetChildRelationships, with the same string-keyed
        /// maps.
        /// </summary>
        IDictionary<FileVersion, Dictionary<string, EntityRelationship>> AllChildRelationships { get; }
        IDictionary<FileVersion, Dictionary<string, EntityRelationship>> AllParentRelationships { get; }
        IDictionary<FileVersion, EntityInstance> AllGatheredFiles { get; }
        IDictionary<string, EntityRelationship> AllGatheredRelationships { get; }
    }
}
