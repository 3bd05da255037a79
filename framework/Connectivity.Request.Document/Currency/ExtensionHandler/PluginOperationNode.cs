using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary>
    /// One file of a copy, move, rename, open or pack-and-go operation as the extension handlers
    /// see it: the version, where it stands in the vault and on disk, what is done to it, and its
    /// links to the other files of the operation.
    /// </summary>
    public partial class PluginOperationNode
    {
        /// <summary>
        /// What is done to a file. The names are those the handler generations use; each is its
        /// own value.
        /// </summary>
        public enum FileOperationType
        {
            None = 0,
            Add, BY_DESIGN, ClonedUpdate, Copy, CopyAs, CopyAsToNewFolder, CopyAsWithNoReAttachment,
            CopyAsWithRetainFolder, Create, Delete, Get, Ignore, LOOSE_FILES, Link, Locationing, Manual,
            Mirror, Move, Move_Rename, New, NewRelease, Other, Overwrite, Pin, Publish, Remove, Replace,
            RevisionAdd, RevisionDelete, Skip, Substitute, SyncProperties, UNCHECKED, Unchanged, Update,
            UpdateProject, WIPClonedUpdate
        }

        /// <summary> How the name of a copy is made. </summary>
        public enum GenCopyFileName
        {
            NameSuffix,
            GenAbsoluteDynamic,
            GenCopyPrepended
        }

        private readonly HashSet<FileOperationType> m_supported = new HashSet<FileOperationType>();
        private string m_localRootDir;
        private string m_localPath;
        private VirtualFolder m_localRootVirtualFolder;

        public PluginOperationNode(FileVersion fileVersion, VirtualFolder virtualPath)
        {
            FileVersion = fileVersion;
            VirtualPath = virtualPath ?? VirtualFolder.FromVirtualFolderPath(VirtualFolder.Root);
            OrigVirtualPath = VirtualPath.Clone();
            OriginalFileName = fileVersion == null ? null : fileVersion.Name;
            NewFileName = OriginalFileName;
            ChildDependencies = new List<PluginVersionDependency>();
            ParentDependencies = new List<PluginOperationNode>();
            CheckoutAllowed = true;
        }

        /// <summary> A node at a vault path: the file's path (ending in its name) or its folder's. </summary>
        public PluginOperationNode(FileVersion fileVersion, string virtualPath)
            : this(fileVersion, IsFilePath(fileVersion, virtualPath) ? VirtualFolder.FromVirtualFilePath(virtualPath) : VirtualFolder.FromVirtualFolderPath(virtualPath))
        {
        }

        private static bool IsFilePath(FileVersion fileVersion, string path)
        {
            return fileVersion != null && path != null
                && path.Replace('\\', '/').TrimEnd('/').EndsWith("/" + fileVersion.Name, StringComparison.OrdinalIgnoreCase);
        }

        public FileVersion FileVersion { get; set; }

        /// <summary> The vault folder the file stands in (after a move, the new one). </summary>
        public VirtualFolder VirtualPath { get; private set; }

        /// <summary> The vault folder the file stood in when the operation began. </summary>
        public VirtualFolder OrigVirtualPath { get; private set; }

        public string VirtualPathPlusFileVersionName
        {
            get { return VirtualPath.AddFileNameToPath(FileVersion.Name); }
        }

        /// <summary> The vault path (folder and name) the file gets, or null while it keeps its own. </summary>
        public string NewVirtualPath { get; set; }

        public string OriginalFileName { get; private set; }

        public string NewFileName { get; private set; }

        public FileOperationType OperationType { get; private set; }

        public List<PluginVersionDependency> ChildDependencies { get; private set; }

        public List<PluginOperationNode> ParentDependencies { get; private set; }

        /// <summary> Whether the child dependencies were read from the server. </summary>
        public bool RetrievedChildDeps { get; set; }

        public PluginOperationNode ProjectFile { get; private set; }

        /// <summary> The node this one is derived from (a substitute's parent), if any. </summary>
        public PluginOperationNode DeriveParentNode { get; set; }

        /// <summary> The node of the factory a member file belongs to, if any. </summary>
        public PluginOperationNode Factory { get; set; }

        public bool HaveDerivedParentToBeCopied { get; set; }

        public bool OperationProcessed { get; private set; }

        public bool Processed { get; set; }

        public bool UpdateChildReferences { get; private set; }

        public bool UpdatePartNumber { get; set; }

        public bool CheckoutAllowed { get; private set; }

        /// <summary> 0 when left out, 1 when picked by the user, 2 when added by a handler. </summary>
        public int IncludeInOperation { get; set; }

        public uint AvailableOperations { get; private set; }

        public GenCopyFileName CopyNameType { get; private set; }

        /// <summary> The id of the component to open inside the file, if any. </summary>
        public string ComponentUniqueId { get; set; }

        public bool AutoPublishingDocumentation { get; set; }

        /// <summary> The local folder that stands for the operation's vault root. </summary>
        public string LocalRootDir
        {
            get { return m_localRootDir; }
        }

        /// <summary> Where the file stands on disk: its vault path under the local root, unless set. </summary>
        public string LocalPath
        {
            get { return m_localPath ?? LocalPathOf(VirtualPath, FileVersion == null ? OriginalFileName : FileVersion.Name); }
            set { m_localPath = value; }
        }

        /// <summary> Where the file is written under its new name and path. </summary>
        public string FullyQualifiedNewFile
        {
            get
            {
                if (!string.IsNullOrEmpty(NewVirtualPath))
                    return LocalPathOf(VirtualFolder.FromVirtualFilePath(NewVirtualPath), Path.GetFileName(NewVirtualPath.Replace('/', Path.DirectorySeparatorChar)));
                return LocalPathOf(VirtualPath, NewFileName);
            }
        }

        private string LocalPathOf(VirtualFolder folder, string name)
        {
            if (m_localRootDir == null)
                return null;
            string relative = folder.ToString();
            string root = m_localRootVirtualFolder == null ? VirtualFolder.Root : m_localRootVirtualFolder.ToString();
            relative = relative.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? relative.Substring(root.Length) : relative.TrimStart('$', '/');
            return Path.Combine(Path.Combine(m_localRootDir, relative.Replace('/', Path.DirectorySeparatorChar)), name ?? string.Empty);
        }

        public void SetOperationType(RequestContext rContext, FileOperationType operationType)
        {
            OperationType = operationType;
        }

        public void SetOperationSupported(RequestContext rContext, FileOperationType operationType, bool supported)
        {
            if (supported)
                m_supported.Add(operationType);
            else
                m_supported.Remove(operationType);
        }

        public bool IsOperationSupported(FileOperationType operationType)
        {
            return m_supported.Contains(operationType);
        }

        public void SetAvailableOperations(RequestContext rContext, uint operations)
        {
            AvailableOperations = operations;
            if (operations == 0)
                m_supported.Clear();
        }

        public void SetUpdateChildReferences(RequestContext rContext, bool update)
        {
            UpdateChildReferences = update;
        }

        public void SetOperationProcessed(RequestContext rContext, bool processed)
        {
            OperationProcessed = processed;
        }

        public void SetCheckoutAllowed(RequestContext rContext, bool allowed)
        {
            CheckoutAllowed = allowed;
        }

        public void SetCopyNameType(RequestContext rContext, GenCopyFileName copyNameType)
        {
            CopyNameType = copyNameType;
        }

        public void SetProjectFile(RequestContext rContext, PluginOperationNode projectFile)
        {
            ProjectFile = projectFile;
        }

        public void SetNewFileName(RequestContext rContext, string newFileName)
        {
            NewFileName = newFileName;
        }

        /// <summary> Moves the node to another vault folder; the original folder is kept unless told otherwise. </summary>
        public void SetVirtualPath(RequestContext rContext, VirtualFolder virtualPath, bool keepOriginal)
        {
            VirtualPath = virtualPath;
            if (!keepOriginal)
                OrigVirtualPath = virtualPath.Clone();
        }

        /// <summary> Puts the operation's vault root (the folder given) at the local folder. </summary>
        public void SetLocalRootDir(RequestContext rContext, string virtualRoot, string localRootDir)
        {
            m_localRootVirtualFolder = VirtualFolder.FromVirtualFolderPath(virtualRoot);
            m_localRootDir = localRootDir;
        }

        /// <summary> Puts the vault root "$/" at the local folder. </summary>
        public void SetLocalRootDir(RequestContext rContext, string localRootDir)
        {
            SetLocalRootDir(rContext, VirtualFolder.Root, localRootDir);
        }

        public bool IsAutoPublishingDocumentation(RequestContext rContext)
        {
            return AutoPublishingDocumentation;
        }

        /// <summary> Whether every child has the operation type (true when there are none). </summary>
        public bool AllChildrenMatchOperationType(RequestContext rContext, FileOperationType operationType)
        {
            return ChildDependencies.All(d => d.OperationNode.OperationType == operationType);
        }

        /// <summary>
        /// The index of the node of the file (same master) in the list, -1 when it is not there;
        /// the node found is handed back.
        /// </summary>
        public static int FindMatchingFileInList(List<PluginOperationNode> nodes, FileVersion fileVersion, out PluginOperationNode match)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].FileVersion != null && nodes[i].FileVersion.MasterId == fileVersion.MasterId)
                {
                    match = nodes[i];
                    return i;
                }
            }
            match = null;
            return -1;
        }

        public override string ToString()
        {
            return VirtualPath.AddFileNameToPath(OriginalFileName);
        }
    }
}
