using System.Collections.Generic;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// What a rename, replace or copy does to a node's file and how the node is linked to the rest
    /// of the operation: the files it references (ChildDependencies), those that reference it
    /// (ParentDependencies, the same list as Parents), its project file and, for a member of a
    /// factory, the factory's node.
    /// </summary>
    public partial class PluginOperationNode
    {
        /// <summary> What is done to a file. </summary>
        public enum FileOperationType
        {
            None = 0,
            UNCHECKED, LOOSE_FILES, BY_DESIGN, Unchanged, Copy, Create, Delete, Link, Move, NewRelease,
            Overwrite, Publish, Remove, Replace, RevisionAdd, RevisionDelete, UpdateProject
        }

        private List<PluginVersionDependency> m_childDependencies;
        private bool m_checkoutAllowed = true;

        /// <summary> A node of the file in the vault folder, without a local copy yet. </summary>
        public PluginOperationNode(FileVersion fileVersion, VirtualFolder virtualPath)
            : this(fileVersion, (string)null)
        {
            VirtualPath = virtualPath;
        }

        public FileOperationType OperationType { get; set; }

        /// <summary> The name the file had when the operation began. </summary>
        public string OriginalFileName
        {
            get { return FileVersion == null ? null : FileVersion.Name; }
        }

        /// <summary> The files this one references. </summary>
        public List<PluginVersionDependency> ChildDependencies
        {
            get { return m_childDependencies ?? (m_childDependencies = new List<PluginVersionDependency>()); }
        }

        /// <summary> The files that reference this one. </summary>
        public List<PluginOperationNode> ParentDependencies
        {
            get { return Parents; }
        }

        /// <summary> The node of the project file the file is resolved with, if any. </summary>
        public PluginOperationNode ProjectFile { get; set; }

        /// <summary> For a member of a factory: the factory's node. </summary>
        public PluginOperationNode Factory { get; set; }

        /// <summary> The local folder that stands for the vault root. </summary>
        public string LocalRootDir { get; set; }

        public bool CheckoutAllowed
        {
            get { return m_checkoutAllowed; }
            set { m_checkoutAllowed = value; }
        }

        /// <summary> 0 when left out, 1 when picked by the user, 2 when added by a handler. </summary>
        public int IncludeInOperation { get; set; }

        public bool UpdatePartNumber { get; set; }

        public bool Processed { get; set; }
    }
}
