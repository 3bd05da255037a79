using System.Collections.Generic;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Services.Document;
using EntityRelationship = Connectivity.Explorer.Document.ViewModel.EntityRelationship;

namespace Connectivity.Explorer.Document
{
    /// <summary>One row of a relationship grid's design view: an entity and the nodes of its children.</summary>
    public class FileRelationshipTreeNode
    {
        public FileRelationshipTreeNode(object entity)
        {
            Entity = entity;
            Children = new List<FileRelationshipTreeNode>();
        }

        public object Entity { get; private set; }

        public List<FileRelationshipTreeNode> Children { get; private set; }

        /// <summary>Whether the parent holds this file as an attachment rather than as a reference.</summary>
        public bool IsAttachment { get; set; }
    }

    /// <summary>Turns what a gatherer found into the data of the relationship grid's views.</summary>
    public static class FileViewDataComposer
    {
        /// <summary>
        /// The design view: one tree per selected file, each file's children below it. A file
        /// that is its own ancestor is shown once more but not expanded again.
        /// </summary>
        public static List<FileRelationshipTreeNode> GetDesignViewData(IFileRelationshipGatherer gatherer)
        {
            List<FileRelationshipTreeNode> nodes = new List<FileRelationshipTreeNode>();
            if (gatherer == null || gatherer.InitialSelectedFiles == null)
                return nodes;
            foreach (FileVersion fileVersion in gatherer.InitialSelectedFiles)
                nodes.Add(BuildNode(gatherer, fileVersion, new HashSet<long>()));
            return nodes;
        }

        private static FileRelationshipTreeNode BuildNode(IFileRelationshipGatherer gatherer, FileVersion fileVersion, HashSet<long> ancestors)
        {
            FileRelationshipTreeNode node = new FileRelationshipTreeNode(fileVersion);
            if (!ancestors.Add(fileVersion.Id))
                return node;
            IDictionary<string, EntityRelationship> children = gatherer.GetChildRelationships(fileVersion);
            if (children != null)
            {
                foreach (EntityRelationship relationship in children.Values)
                {
                    FileVersion child = relationship.Child == null ? null : relationship.Child.Entity as FileVersion;
                    if (child != null)
                        node.Children.Add(BuildNode(gatherer, child, ancestors));
                }
            }
            ancestors.Remove(fileVersion.Id);
            return node;
        }
    }
}
