// A later version of the document services: a relationship between two entities, kept beside its
// only callers (the name is taken by the explorer view model in the namespaces the explorer imports).
using System.Collections.Generic;

namespace Connectivity.Services.Document
{
    /// <summary>
    /// A parent-child relationship between two entities (file versions) as the relationship
    /// requests hand it back; each end holds its entity.
    /// </summary>
    public class EntityRelationship
    {
        public EntityRelationship(global::Connectivity.Request.Foundation.Currency.EntityInstance parent, global::Connectivity.Request.Foundation.Currency.EntityInstance child, RelationType relationType, string linkType)
        {
            Parent = parent;
            Child = child;
            RelationType = relationType;
            LinkType = linkType;
        }

        public global::Connectivity.Request.Foundation.Currency.EntityInstance Parent { get; private set; }
        public global::Connectivity.Request.Foundation.Currency.EntityInstance Child { get; private set; }
        public RelationType RelationType { get; private set; }
        public string LinkType { get; private set; }

        /// <summary> The relationships of 068's document services, with both ends as entities. </summary>
        public static List<List<EntityRelationship>> FromFileRelationships(List<List<FileRelationship>> relationships)
        {
            var result = new List<List<EntityRelationship>>();
            foreach (List<FileRelationship> inner in relationships)
            {
                var list = new List<EntityRelationship>();
                foreach (FileRelationship r in inner)
                {
                    list.Add(new EntityRelationship(new global::Connectivity.Request.Foundation.Currency.EntityInstance(r.Parent.FileVersion), new global::Connectivity.Request.Foundation.Currency.EntityInstance(r.Child.FileVersion), r.RelationType, r.LinkType));
                }
                result.Add(list);
            }
            return result;
        }
    }
}
