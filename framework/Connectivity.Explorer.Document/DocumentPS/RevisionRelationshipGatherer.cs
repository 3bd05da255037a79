/*
 * Collects the parent and child dependency links that the document service reports for a selection
 * of file versions, and indexes them three ways. GatherRelationships resets all state, seeds the
 * selection, makes one server call and files each dependency under its key, under its parent's
 * child map and under its child's parent map. The read methods then serve those maps. Instance
 * keeps one EntityInstance per file version, so a version met in several links shares one
 * instance.
 */
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using EntityInstance = Connectivity.Request.Foundation.Currency.EntityInstance;
using EntityRelationship = Connectivity.Explorer.Document.ViewModel.EntityRelationship;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    /// <summary>
    /// Gathers the relationships of the selected file versions at their revisions: their children
    /// (references and attachments, recursively) and, when asked, their parents. Latest follows
    /// the files' latest versions; released-biased prefers released revisions.
    /// (A class of the document-features plug-in, kept here so the plug-ins built before it share one copy.)
    /// </summary>
    public partial class RevisionRelationshipGatherer : IFileRelationshipGatherer
    {
        /// <summary>
        /// Every version seen, whether selected or reached through a dependency, with its single
        /// EntityInstance; lookups use FileVersion's own equality.
        /// </summary>
        private readonly Dictionary<FileVersion, EntityInstance> m_files = new Dictionary<FileVersion, EntityInstance>();
        private readonly Dictionary<FileVersion, Dictionary<string, EntityRelationship>> m_children = new Dictionary<FileVersion, Dictionary<string, EntityRelationship>>();
        private readonly Dictionary<FileVersion, Dictionary<string, EntityRelationship>> m_parents = new Dictionary<FileVersion, Dictionary<string, EntityRelationship>>();
        private readonly Dictionary<string, EntityRelationship> m_relationships = new Dictionary<string, EntityRelationship>();

        public RevisionRelationshipGatherer(List<FileVersion> selectedFiles)
        {
            InitialSelectedFiles = selectedFiles;
        }

        public List<FileVersion> InitialSelectedFiles { get; set; }

        public bool GetLatest { get; set; }

        public bool ReleasedBiased { get; set; }

        /// <summary>
        /// False until the first GatherRelationships call completes; it is not reset when a later
        /// call starts.
        /// </summary>
        public bool HasRelationshipInfo { get; private set; }

        public RelationshipOptions RelationshipOptions { get; private set; }

        public void GatherRelationships(RelationshipConfiguration relationshipConfiguration)
        {
            RelationshipOptions = relationshipConfiguration.RelationshipOptions;
            // Clearing all four maps first makes each call a fresh gathering rather than an
            // addition to the previous one.
            m_files.Clear();
            m_children.Clear();
            m_parents.Clear();
            m_relationships.Clear();
            // Seeding the selection puts every selected version in AllGatheredFiles, even one with
            // no dependencies.
            foreach (FileVersion selected in InitialSelectedFiles)
                Instance(selected);
            // With nothing selected there is nothing to ask the server, so the result stands
            // complete and empty.
            if (InitialSelectedFiles.Count == 0)
            {
                HasRelationshipInfo = true;
                return;
            }

            bool parents = (RelationshipOptions & RelationshipOptions.Parent) != 0;
            // Any one of Child, Children or References turns children on. For example, Parent |
            // References makes both flags true, so both association types become All; Child alone
            // gives parentType None and childType All.
            bool children = (RelationshipOptions & (RelationshipOptions.Child | RelationshipOptions.Children | RelationshipOptions.References)) != 0;
            FileAssociationTypeEnum parentType = parents ? FileAssociationTypeEnum.All : FileAssociationTypeEnum.None;
            FileAssociationTypeEnum childType = children ? FileAssociationTypeEnum.All : FileAssociationTypeEnum.None;
            bool includeHidden = false;

            // Latest mode sends master ids so the service resolves each file's latest version;
            // otherwise the selected version ids themselves are sent. If the call throws, the maps
            // hold only the selection and HasRelationshipInfo keeps its earlier value.
            List<List<FileVersion.Dependency>> lists = GetLatest
                ? DocServices.Instance.GetLatestFileDependencyAssociations(InitialSelectedFiles.Select(f => f.MasterId).ToArray(), parentType, parents, childType, children, false, includeHidden, ReleasedBiased)
                : DocServices.Instance.GetRevisionFileDependencyAssociations(InitialSelectedFiles.Select(f => f.Id).ToArray(), parentType, parents, childType, children, false, includeHidden, ReleasedBiased);
            foreach (List<FileVersion.Dependency> list in lists)
            {
                foreach (FileVersion.Dependency dependency in list)
                {
                    // A dependency missing either end cannot form a relationship and is dropped.
                    if (dependency.Parent == null || dependency.Child == null)
                        continue;
                    EntityRelationship relationship = new EntityRelationship(Instance(dependency.Parent), Instance(dependency.Child));
                    m_relationships[relationship.Key] = relationship;
                    // The same object goes into both directional maps, so a parent's child map and
                    // the child's parent map share each relationship.
                    Relationships(m_children, dependency.Parent)[relationship.Key] = relationship;
                    Relationships(m_parents, dependency.Child)[relationship.Key] = relationship;
                }
            }
            HasRelationshipInfo = true;
        }

        private EntityInstance Instance(FileVersion fileVersion)
        {
            EntityInstance instance;
            if (!m_files.TryGetValue(fileVersion, out instance))
                m_files[fileVersion] = instance = new EntityInstance(fileVersion);
            return instance;
        }

        /// <summary>
        /// Gets a version's relationship map, adding an empty one first if there is none. Because
        /// the public getters use this, asking about a version that was never gathered adds an
        /// empty entry to the matching All map.
        /// </summary>
        private static Dictionary<string, EntityRelationship> Relationships(Dictionary<FileVersion, Dictionary<string, EntityRelationship>> all, FileVersion fileVersion)
        {
            Dictionary<string, EntityRelationship> relationships;
            if (!all.TryGetValue(fileVersion, out relationships))
                all[fileVersion] = relationships = new Dictionary<string, EntityRelationship>();
            return relationships;
        }

        public IDictionary<string, EntityRelationship> GetChildRelationships(FileVersion fileVersion)
        {
            return Relationships(m_children, fileVersion);
        }

        public IDictionary<string, EntityRelationship> GetParentRelationships(FileVersion fileVersion)
        {
            return Relationships(m_parents, fileVersion);
        }

        public IDictionary<FileVersion, Dictionary<string, EntityRelationship>> AllChildRelationships
        {
            get { return m_children; }
        }

        public IDictionary<FileVersion, Dictionary<string, EntityRelationship>> AllParentRelationships
        {
            get { return m_parents; }
        }

        public IDictionary<FileVersion, EntityInstance> AllGatheredFiles
        {
            get { return m_files; }
        }

        public IDictionary<string, EntityRelationship> AllGatheredRelationships
        {
            get { return m_relationships; }
        }
    }
}
