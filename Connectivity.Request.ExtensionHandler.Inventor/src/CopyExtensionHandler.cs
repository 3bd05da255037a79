/*
 * Plugs Inventor copy-design behaviour into Vault's copy workflow for part, assembly,
 * presentation, drawing, project and design-document files. GetDependents runs first: it builds
 * the dependency list with the selected version as root, finds the associated .ipj project and its
 * cone of influence, then sets which operations each node supports and its default operation.
 * RemoveDocumentation/IncludeDocumentation and ExcludeAttachments/IncludeAttachments are paired
 * calls that park documentation and manually attached nodes in fields and later restore them.
 * PreCopy rewrites project library paths, DoCopy sets up reference replacements and copies each
 * node, and PostCopy reuses DoCopy's stored reference map and node list to update references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Connectivity.Request.Common;
using Connectivity.Request.Common.Internal.Utils;
using Connectivity.Request.Common.Services;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Runtime;
using Connectivity.Request.Util.Apprentice;
using Connectivity.Request.Vault;
using CircularReferenceManager = Connectivity.Request.Document.Internal.Utils.CircularReferenceManager;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
using FilePathAbsolute = Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute;
using FileSystemUtils = Autodesk.DataManagement.Client.Framework.Internal.FileSystemUtils;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    /// <summary>
    /// Registers the handler for these extensions, owned by Inventor; every method below is called
    /// through ICopyExtensionHandler for nodes of those kinds.
    /// </summary>
    [ExtensionHandler(new[] { "ipt", "iam", "ipn", "idw", "ipj", "designdocument" },
        FileOwner = FileOwner.Inventor)]
    internal class CopyExtensionHandler : ICopyExtensionHandler
    {
        // Project (.ipj) node. It is set by GetDependents when a project file is found, by DoCopy
        // from the first node's ProjectFile, and by RecalculateAvailableOperations. When null, the
        // base folder is the vault root, GetCopyRestrictions reports NoProjectFile, and DoCopy and
        // PostCopy skip all reference work.
        private PluginOperationNode m_projectNode;
        // Documentation nodes held out of the copy list by RemoveDocumentation;
        // IncludeDocumentation appends them back and clears the list. Contains checks keep each
        // node in it once.
        private List<PluginOperationNode> m_docOpNodes = new List<PluginOperationNode>();
        // Maps a non-documentation node's FileVersion to the List<PluginOperationNode> of
        // documentation parents that RemoveDocumentation detached from it; IncludeDocumentation
        // reattaches and then clears them.
        private Hashtable m_docDeps = new Hashtable();
        // Parent node to the manually added child dependencies that ExcludeAttachments unlinked
        // from it; IncludeAttachments relinks them and clears the map.
        private Dictionary<PluginOperationNode, List<PluginVersionDependency>> m_nodeToAttachDeps =
            new Dictionary<PluginOperationNode, List<PluginVersionDependency>>();
        // Version passed to GetDependents. RemoveDocumentation, CheckToIncludeIpn and
        // CalculateAvailableOperations compare against its Id or MasterId, so it must be set
        // before they run.
        private FileVersion m_selectedFileVersion;

        // Node list from DoCopy, kept so PostCopy can update references on the same nodes.
        private List<PluginOperationNode> m_opNodes;
        // Old reference map filled by SetupReferenceReplacements in DoCopy and read by
        // UpdateAllReferences in PostCopy; it is recreated on each DoCopy.
        private Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>> m_oldRefMap;
        // Starts at the vault root and is recomputed by GetDependents only when a project node
        // exists.
        private VirtualFolder m_rootFolder = VirtualFolder.FromVirtualFolderPath("$/");
        // Virtual cone-of-influence folder derived from the project file; it is only read while
        // m_projectNode is set.
        private VirtualFolder m_virtualCOI;

        // Set by SetUpdatePartNumber and passed to UpdateAllReferences in PostCopy.
        private bool m_updatePartNumber;
        // Recomputed on each CalculateAvailableOperations pass; true if any node's file is
        // cloaked.
        private bool m_hasCloakedFiles;
        // Supplied by GetDependents; IsCheckoutAllowed reads its CircularDependencies to avoid
        // walking around reference cycles.
        private CircularReferenceManager m_circularReferenceManager;

        // Extensions treated as Inventor files when choosing the root for the project lookup,
        // filtering related-document queries and answering IsFileAffectedByChildDeps. It includes
        // .dwg but not .ipj.
        private static readonly string[] inventorExtensions = new string[] { ".iam", ".ipn", ".ipt", ".idw", ".dwg" };

        // Returns true when the user cancelled. Reference replacements are prepared only when a
        // project node exists, and CopyFiles runs only if that setup neither cancelled nor added
        // any status to copyResults. opNodes must not be empty, because its first element supplies
        // the project file.
        public bool DoCopy(RequestContext rContext, IProgressNotifier iProgressNotifier,
            List<PluginOperationNode> opNodes, out List<PluginStatus> copyResults)
        {
            bool userCancelled = false;
            copyResults = new List<PluginStatus>();

            m_oldRefMap = new Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>>();
            m_opNodes = opNodes;

            // Replaces any project node left by GetDependents with the one attached to the first
            // node; GetDependents attaches it through SetProjectFile on dependents[0].
            m_projectNode = m_opNodes[0].ProjectFile;

            // if project node exists call setup reference
            if (m_projectNode != null)
            {
                FixReferenceUtils fixRefUtils = new FixReferenceUtils(rContext);
                // Fills m_oldRefMap, which PostCopy later needs to rewrite references after the
                // files are copied.
                userCancelled = fixRefUtils.SetupReferenceReplacements(rContext, iProgressNotifier, m_oldRefMap, opNodes, copyResults, m_projectNode);
            }

            // For example, setup that returns no statuses and no cancel lets copying proceed; a
            // single status from setup skips copying, and DoCopy returns false with that status in
            // copyResults.
            if (copyResults.Count == 0 && !userCancelled)
            {
                userCancelled = CopyFiles(rContext, iProgressNotifier, m_opNodes, copyResults);
            }

            return userCancelled;
        }

        // Returns true for any non-null version whose name does not end in .ipj; a null version
        // returns false.
        public bool OperationIsSupportedForSelection(RequestContext rContext, FileVersion fv)
        {
            // Eliminate IPJ management files from supported by inventor
            if (fv != null && !new FileUtils(rContext).HasExtension(fv.Name, ".ipj"))
            {
                return true;
            }
            return false;
        }

        // Builds a new list with documentation left out unless it belongs to the selected file. A
        // documentation node is kept if it is the selected version, or if it is an .ipn with a
        // parent that is the selected version; otherwise it is parked in m_docOpNodes.
        // Visualization files whose parents are all documentation follow their parent's decision.
        // Every other node stays, and its documentation parents (other than the selected version)
        // are detached and stored in m_docDeps for IncludeDocumentation.
        public List<PluginOperationNode> RemoveDocumentation(RequestContext rContext, List<PluginOperationNode> copyList)
        {
            FileUtils fileUtils = new FileUtils(rContext);
            List<PluginOperationNode> newCopyList = new List<PluginOperationNode>();

            foreach (PluginOperationNode opNode in copyList)
            {
                // IDW, DWG, IDW_DWG classified nodes
                if (HasDocumentationExtension(fileUtils, opNode.FileVersion))
                {
                    // Example: with D.idw selected, D.idw itself stays in the list, while another
                    // drawing E.idw is parked.
                    if (opNode.FileVersion.Id != m_selectedFileVersion.Id)
                    {
                        // An .ipn survives only when something that uses it is the selected file.
                        // For example, P.ipn whose parent list contains the selected D.idw stays
                        // in the list, and an orphan .ipn is parked.
                        if (fileUtils.HasExtension(opNode.FileVersion.Name, ".ipn") && opNode.ParentDependencies.Count > 0)
                        {
                            if (CheckToIncludeIpn(opNode))
                                newCopyList.Add(opNode);
                            else if (!m_docOpNodes.Contains(opNode))
                                m_docOpNodes.Add(opNode);
                        }
                        else if (!m_docOpNodes.Contains(opNode))
                            m_docOpNodes.Add(opNode);
                    }
                    else
                    {
                        newCopyList.Add(opNode);
                    }
                    // Documentation nodes never reach the parent-detachment step below, so their
                    // own parent links are left untouched.
                    continue;
                }

                // satisfying file can move with their parents
                PluginOperationNode foundParentNode;
                // foundParentNode is the last parent checked. A visualization file with no parents
                // returns true with a null parent and falls through to normal handling.
                if (IsDocumentationDWFFile(fileUtils, opNode.FileVersion.Name, opNode, out foundParentNode) && foundParentNode != null)
                {
                    // The visualization file is judged by its documentation parent: it is kept if
                    // that parent is the selected version or an .ipn used by the selected version,
                    // and parked otherwise.
                    if (foundParentNode.FileVersion.Id != m_selectedFileVersion.Id)
                    {
                        if (fileUtils.HasExtension(foundParentNode.FileVersion.Name, ".ipn") && foundParentNode.ParentDependencies.Count > 0)
                        {
                            if (CheckToIncludeIpn(foundParentNode))
                                newCopyList.Add(opNode);
                            else if (!m_docOpNodes.Contains(opNode))
                                m_docOpNodes.Add(opNode);
                        }
                        else if (!m_docOpNodes.Contains(opNode))
                            m_docOpNodes.Add(opNode);
                    }
                    else
                    {
                        newCopyList.Add(opNode);
                    }
                    continue;
                }

                // Non-documentation nodes always stay in the list; only their links to
                // documentation parents are cut.
                newCopyList.Add(opNode);
                // find all parent documentation with parent nodes of satisfying files
                List<PluginOperationNode> parentsToRemove = new List<PluginOperationNode>();
                // Parents are collected first and removed in a second loop because removing from
                // ParentDependencies while enumerating it would throw.
                foreach (PluginOperationNode parentNode in opNode.ParentDependencies)
                {
                    if (HasDocumentationExtension(fileUtils, parentNode.FileVersion) &&
                        parentNode.FileVersion.Id != m_selectedFileVersion.Id)
                        parentsToRemove.Add(parentNode);
                }

                // remove them and save into hashtable
                foreach (PluginOperationNode parentNode in parentsToRemove)
                    opNode.ParentDependencies.Remove(parentNode);
                // An entry is written for every remaining node, even when the list is empty;
                // IncludeDocumentation then adds nothing back for it.
                m_docDeps[opNode.FileVersion] = parentsToRemove;
            }

            return newCopyList;
        }

        // Reverses RemoveDocumentation: detached documentation parents are restored per
        // FileVersion, the parked nodes are appended to the end of the given list, and both stores
        // are cleared. A second call without a new RemoveDocumentation therefore changes nothing,
        // and the passed list itself is modified and returned.
        public List<PluginOperationNode> IncludeDocumentation(RequestContext rContext, List<PluginOperationNode> copyList)
        {
            foreach (PluginOperationNode opNode in copyList)
            {
                ICollection collection = m_docDeps[opNode.FileVersion] as ICollection;
                // Versions with no stored entry give null and are skipped.
                if (collection != null)
                    opNode.ParentDependencies.AddRange(collection as List<PluginOperationNode>);
            }
            copyList.AddRange(m_docOpNodes);
            m_docOpNodes.Clear();
            m_docDeps.Clear();
            return copyList;
        }

        // Undoes ExcludeAttachments by relinking each stored manual attachment to its parent and
        // adding it back to the list; a node attached to several parents is added once.
        public List<PluginOperationNode> IncludeAttachments(RequestContext rContext, List<PluginOperationNode> copyList)
        {
            foreach (KeyValuePair<PluginOperationNode, List<PluginVersionDependency>> p in m_nodeToAttachDeps)
            {
                foreach (PluginVersionDependency versionDependency in p.Value)
                {
                    p.Key.ChildDependencies.Add(versionDependency);
                    if (!copyList.Contains(versionDependency.OperationNode))
                        copyList.Add(versionDependency.OperationNode);
                }
            }

            // Cleared so that calling this again does not add the same child dependencies to a
            // parent twice.
            m_nodeToAttachDeps.Clear();
            return copyList;
        }

        // Returns a copy of the list without manually attached nodes; the input list is not
        // changed, but each affected parent loses those child dependencies until
        // IncludeAttachments restores them. A node is taken out of the result if any of its
        // parents lists it as a manual attachment.
        public List<PluginOperationNode> ExcludeAttachments(RequestContext rContext,
            List<PluginOperationNode> copyList)
        {
            // Working on a copy lets nodes be removed while the original list is still being
            // enumerated.
            List<PluginOperationNode> copyListWithoutAttachments = new List<PluginOperationNode>(copyList);

            foreach (PluginOperationNode node in copyList)
            {
                foreach (PluginOperationNode parentNode in node.ParentDependencies)
                {
                    PluginVersionDependency dependency;
                    if (IsManualAttachedDependency(node, parentNode, out dependency))
                    {
                        List<PluginVersionDependency> list;
                        // Groups the dependencies by parent so IncludeAttachments can put each
                        // back on the right parent.
                        if (m_nodeToAttachDeps.ContainsKey(parentNode)) list = m_nodeToAttachDeps[parentNode];
                        else
                        {
                            list = new List<PluginVersionDependency>();
                            m_nodeToAttachDeps.Add(parentNode, list);
                        }
                        list.Add(dependency);
                    }
                }
            }

            // Runs as a separate pass so that no ChildDependencies or ParentDependencies
            // collection changes while the first loop is enumerating it.
            foreach (KeyValuePair<PluginOperationNode, List<PluginVersionDependency>> p in m_nodeToAttachDeps)
            {
                foreach (PluginVersionDependency dependency in p.Value)
                {
                    p.Key.ChildDependencies.Remove(dependency);
                    copyListWithoutAttachments.Remove(dependency.OperationNode);
                }
            }

            return copyListWithoutAttachments;
        }

        // Builds the full node list for the selected version, with dependents[0] treated as the
        // root throughout. Optional related documents and their immediate children are added,
        // virtual paths are computed, and the project file is located. If a project is found, the
        // cone of influence and root folder are derived from it and the project node is appended.
        // Finally, circular references are detected and supported and default operations are set
        // on every node.
        public List<PluginOperationNode> GetDependents(RequestContext rContext, FileVersion fileVersion,
            bool includeRelatedDocs, bool getLatest, CircularReferenceManager circularReferenceManager)
        {
            VaultRequestEventArgs requestArgs = rContext.RequestArgs as VaultRequestEventArgs;

            FileUtils fileUtils = new FileUtils(rContext);
            EntityClass fileClass =
                new EntityClassUtils(rContext).GetEntityClass("FILE");
            // Whether revisions are supported comes from the FILE entity class; the helper is also
            // told to use date-biased dependency lookup.
            GetFileVersionDependentsHelper dependentHelper =
                new GetFileVersionDependentsHelper(requestArgs.VDFConnection, fileVersion, fileClass.SupportsRevisions, true);
            dependentHelper.SupportsDateBiased = true;

            // The consumable lifecycle flag of the selected version is passed to every dependency
            // query below.
            bool isConsumedAssembly = fileVersion.LifecycleInfo.IsConsumable;
            List<PluginOperationNode> dependents = dependentHelper.GetChildDependents(rContext, true,
                getLatest, Connectivity.Services.Document.File.Attributes.None, isConsumedAssembly);

            // Stored before CalculateAvailableOperations runs, because that method compares each
            // node's MasterId against it.
            m_selectedFileVersion = fileVersion;

            if (includeRelatedDocs)
            {
                // Only Inventor-extension nodes are used to look up related documents such as
                // drawings and presentations.
                List<PluginOperationNode> inventorFiles = new List<PluginOperationNode>();
                foreach (var node in dependents)
                {
                    if (HasInventorExtension(fileUtils, node.FileVersion.Name))
                        inventorFiles.Add(node);
                }

                List<PluginOperationNode> relatedDocs = dependentHelper.GetRelatedDocuments(rContext, inventorFiles,
                    getLatest, Connectivity.Services.Document.File.Attributes.None, isConsumedAssembly);

                // Get any immediate children belonging to a related document
                List<PluginOperationNode> relatedDocChildren = dependentHelper.GetImmediateChildren(rContext,
                    relatedDocs, getLatest, Connectivity.Services.Document.File.Attributes.None, isConsumedAssembly);

                // Place in list of objects to publish
                dependents.AddRange(relatedDocChildren);
                // Both lists are appended after the existing nodes, so the selected root stays at
                // index 0.
                dependents.AddRange(relatedDocs);
            }

            // Compute Virtual Path
            dependentHelper.GetVirtualPaths(rContext, dependents);

            if (dependents != null && dependents.Count > 0)
            {
                // A project is searched for only when the root has an Inventor extension; for
                // other roots m_projectNode keeps whatever value it already had.
                PluginOperationNode root = dependents[0];
                if (HasInventorExtension(fileUtils, root.FileVersion.Name))
                {
                    FileVersion projectFileVersion = null;
                    Connectivity.Services.Document.Folder folder = null;

                    Utilities docUtils = new Utilities(rContext);
                    // Collects the distinct virtual folders used by the root's tree;
                    // FindProjectFileVersion looks for an .ipj in them and returns its folder as
                    // well.
                    Dictionary<string, string> uniqueFolders = docUtils.GetUniqueVirtualFolders(root);
                    ProjectFileTools pFileTools = new ProjectFileTools(rContext);
                    pFileTools.FindProjectFileVersion(uniqueFolders, out projectFileVersion, out folder);
                    if (projectFileVersion != null)
                    {
                        // An associative project file was found, bring it up to its latest version
                        Connectivity.Services.Document.File projFile = projectFileVersion.File;
                        docUtils.UpdateToLatestFileVersion(projFile, false);
                        // The node is built from the project's latest version and placed in the
                        // folder where the project file was found.
                        m_projectNode = new PluginOperationNode(
                            projFile.FileVersion,
                            VirtualFolder.FromVirtualFolderPath(folder.FullName)
                            );
                    }
                }
            }

            if (m_projectNode != null)
            {
                // Attaches the project to the root; DoCopy later reads it back through
                // m_opNodes[0].ProjectFile.
                dependents[0].SetProjectFile(rContext, m_projectNode);
                InventorProjectFileUtils invProjectFileUtils = new InventorProjectFileUtils(rContext);
                // The cone of influence is computed from the project version and its virtual path.
                // CalculateAvailableOperations treats folders inside it as the area where files
                // may be substituted.
                m_virtualCOI = VirtualFolder.FromVirtualFolderPath(invProjectFileUtils.CalculateVirtualConeOfInfluence(m_projectNode.FileVersion, m_projectNode.VirtualPath.ToString()));
                m_rootFolder = VirtualFolder.CalculateRootFolder(dependents, m_virtualCOI);
                // Keeps the root folder inside the cone. For example, with a cone of $/Designs, a
                // computed root of $/ is replaced by $/Designs, while $/Designs/Sub is kept.
                if (!m_rootFolder.IsEqualOrSubFolderOf(GetBaseFolderName(rContext), true)) m_rootFolder = GetBaseFolderName(rContext);
                // The project node is appended last, so it is part of the list but never the root.
                dependents.Add(m_projectNode);

                FixReferenceUtils fixRefUtils = new FixReferenceUtils(rContext);
                // Sets up derived-parent information; HaveDerivedParentToBeCopied, read by
                // IsOperationSupported and ResetSubstitutesStatus, depends on it.
                fixRefUtils.InitializeDerivedParentReference(dependents, m_projectNode);
            }

            // Stored before CalculateAvailableOperations because IsCheckoutAllowed reads its
            // circular-dependency table.
            m_circularReferenceManager = circularReferenceManager;
            if (dependents != null && dependents.Count > 0)
            {
                m_circularReferenceManager.DetectCircularReferences(dependents[0]);
            }

            // Supported operations must be computed first, because SetDefaultOpTypes chooses
            // defaults by asking IsOperationSupported.
            CalculateAvailableOperations(rContext, dependents);
            SetDefaultOpTypes(rContext, dependents);
            return dependents;
        }

        // Sets default operations. Every node starts as Skip, and auto-published documentation
        // whose direct parent is the root becomes Substitute when the root supports Substitute.
        // The root and everything that uses it, directly or indirectly, then become Substitute
        // where supported. Finally, nodes with a derived parent being copied are forced to
        // Substitute. dependents must not be empty.
        private void SetDefaultOpTypes(RequestContext rContext, List<PluginOperationNode> dependents)
        {
            PluginOperationNode root = dependents[0];
            foreach (PluginOperationNode node in dependents)
            {
                node.SetOperationType(rContext, PluginOperationNode.FileOperationType.Skip);

                if (node.IsAutoPublishingDocumentation(rContext) &&
                    IsOperationSupported(rContext, root, PluginOperationNode.FileOperationType.Substitute, false))
                {
                    foreach (PluginOperationNode parentNode in node.ParentDependencies)
                        if (parentNode == root)
                        {
                            node.SetOperationType(rContext, PluginOperationNode.FileOperationType.Substitute);
                            break;
                        }
                }
            }

            UpdateTargetToCopy(rContext, root, null);
            ResetSubstitutesStatus(rContext, dependents);
        }

        // Walks upward from opNode through ParentDependencies, marking each reachable node
        // Substitute where supported. handledNodes is shared across the recursion so each node is
        // visited once, which also ends the walk on reference cycles. Example: root A.iam used by
        // A.idw and A.ipn gives all three Substitute when each supports it; unrelated siblings
        // stay Skip.
        private void UpdateTargetToCopy(RequestContext rContext, PluginOperationNode opNode,
            List<PluginOperationNode> handledNodes)
        {
            if (handledNodes == null)
            {
                handledNodes = new List<PluginOperationNode>();
            }

            if (opNode != null && !handledNodes.Contains(opNode))
            {
                handledNodes.Add(opNode);

                if (IsOperationSupported(rContext, opNode, PluginOperationNode.FileOperationType.Substitute, false))
                {
                    opNode.SetOperationType(rContext, PluginOperationNode.FileOperationType.Substitute);
                }

                foreach (PluginOperationNode pNode in opNode.ParentDependencies)
                {
                    UpdateTargetToCopy(rContext, pNode, handledNodes);
                }
            }
        }

        // Overrides whatever default was chosen above, so a node whose derived parent is copied is
        // always Substitute.
        private void ResetSubstitutesStatus(RequestContext rContext, List<PluginOperationNode> dependents)
        {
            foreach (PluginOperationNode pon in dependents)
            {
                if (pon.OperationType != PluginOperationNode.FileOperationType.Substitute &&
                    pon.HaveDerivedParentToBeCopied)
                    pon.SetOperationType(rContext, PluginOperationNode.FileOperationType.Substitute);
            }
        }

        // Before copying, maps each node's original virtual path to its local path, both
        // lowercased; a duplicate path keeps the first node's local path. The first node with an
        // .ipj local path, compared case-insensitively, is the project. It is downloaded to its
        // local path, made writable, and its library paths are rewritten from the map. The method
        // always returns true.
        public bool PreCopy(RequestContext rContext, List<PluginOperationNode> copyFiles)
        {
            PluginOperationNode projectNode = null;
            Dictionary<string, string> projectLibMap = new Dictionary<string, string>();
            foreach (PluginOperationNode node in copyFiles)
            {
                if (projectNode == null)
                {
                    var ext = Path.GetExtension(node.LocalPath);
                    if (!String.IsNullOrEmpty(ext) && (String.Compare(ext, ".ipj", true) == 0))
                    {
                        projectNode = node;
                    }
                }

                string key = node.OrigVirtualPath.ToString().ToLower();
                if (!projectLibMap.ContainsKey(key))
                    projectLibMap.Add(key, node.LocalPath.ToLower());
            }

            if (projectNode != null)
            {
                string projLocalFile = projectNode.LocalPath;
                Connectivity.Request.Document.Shared.Utils.FileUtils docFileUtils = new Connectivity.Request.Document.Shared.Utils.FileUtils(rContext);
                // IgnoreResolve is set for this download.
                FileResolutionSettings fileRes = new FileResolutionSettings() { IgnoreResolve = true };
                docFileUtils.DownloadFileVersion(projectNode.FileVersion, projLocalFile, true, fileRes);
                // The downloaded project is made writable so UpdateProjectLibraryPaths can rewrite
                // it in place.
                FileSystemUtils.SetFileReadOnlyStatus(new FilePathAbsolute(projLocalFile), false);
                FixReferenceUtils fixRefUtils = new FixReferenceUtils(rContext);
                fixRefUtils.UpdateProjectLibraryPaths(projectNode.LocalPath, projectLibMap);
            }

            return true;
        }

        // Depends on DoCopy having run, since it reuses m_opNodes and m_oldRefMap. With a project
        // node, references are updated and every copied node is mapped to the project's local
        // path. Without one, it returns false with empty results and an empty map.
        public bool PostCopy(RequestContext rContext, IProgressNotifier iProgressNotifier, out List<PluginStatus> copyResults, out Dictionary<PluginOperationNode, String> mapProjectNodeUsed)
        {
            bool userCancelled = false;
            copyResults = new List<PluginStatus>();
            mapProjectNodeUsed = new Dictionary<PluginOperationNode, string>();

            if (m_projectNode != null)
            {
                // Still needed to handle IDW project file references
                FixReferenceUtils fixRefUtils = new FixReferenceUtils(rContext);
                userCancelled = fixRefUtils.UpdateAllReferences(rContext, iProgressNotifier, m_oldRefMap, m_opNodes, m_updatePartNumber, copyResults, m_projectNode);

                foreach (PluginOperationNode opNode in m_opNodes)
                {
                    mapProjectNodeUsed[opNode] = m_projectNode.LocalPath;
                }
            }

            return userCancelled;
        }

        // Returns a tooltip explaining why a change is blocked, or null when it is allowed.
        // Project files can never change. Ignore is refused for everything except .idw, .dwg and
        // .ipn; for example, .ipt to Ignore gets ToolTipInventorIgnore, while .idw to Ignore gets
        // null.
        public String GetOperationStateRestriction(RequestContext rContext,
            Connectivity.Request.Document.Currency.ExtensionHandler.PluginOperationNode.FileOperationType newOpType,
            Connectivity.Request.Document.Currency.ExtensionHandler.PluginOperationNode opNode)
        {
            FileUtils fileUtils = new FileUtils(rContext);
            String restrict = null;
            if (fileUtils.HasExtension(opNode.OriginalFileName, ".ipj"))
            {
                restrict = Resource.ToolTipCannotChangeIPJ;
            }
            else if (!fileUtils.HasExtension(opNode.OriginalFileName, new[] { ".idw", ".dwg", ".ipn" }) && newOpType == PluginOperationNode.FileOperationType.Ignore)
            {
                restrict = Resource.ToolTipInventorIgnore;
            }

            return restrict;
        }

        // Switches to a new project node, recomputes the cone of influence from it, and recomputes
        // supported operations for the given list; m_rootFolder is not recalculated. coneNode must
        // not be null.
        public void RecalculateAvailableOperations(RequestContext rContext, List<PluginOperationNode> copyFilesList, PluginOperationNode coneNode)
        {
            m_projectNode = coneNode;

            InventorProjectFileUtils invProjectFileUtils = new InventorProjectFileUtils(rContext);
            m_virtualCOI = VirtualFolder.FromVirtualFolderPath(invProjectFileUtils.CalculateVirtualConeOfInfluence(m_projectNode.FileVersion, m_projectNode.VirtualPath.ToString()));

            CalculateAvailableOperations(rContext, copyFilesList);
        }

        // Copying a project file on its own is refused. Otherwise a missing project node blocks
        // the copy, and null means no restriction.
        public String GetCopyRestrictions(RequestContext rContext, String fullFileName, PluginOperationNode rootOpNode)
        {
            FileUtils fileUtils = new FileUtils(rContext);
            string copyRestrit = null;

            if (fileUtils.HasExtension(rootOpNode.FileVersion.Name, ".ipj"))
            {
                copyRestrit = Resource.CannotCopyProjectFile;
            }
            else if (m_projectNode == null)
            {
                copyRestrit = Resource.NoProjectFile;
            }

            return copyRestrit;
        }

        // Lists the operations the user may switch a node to; the current operation is never
        // offered. Parts and assemblies get every supported operation from the four valid ones,
        // documentation follows a table keyed on its current operation, and any other file gets
        // null. Example: an .ipt currently Skip that supports Substitute and Skip gets
        // [Substitute].
        public PluginOperationNode.FileOperationType[] GetAvailableOperations(RequestContext rContext,
            PluginOperationNode opNode)
        {
            FileUtils fileUtils = new FileUtils(rContext);
            PluginOperationNode.FileOperationType[] opTypes = null;
            var tempOpTypes = new List<PluginOperationNode.FileOperationType>();

            PluginOperationNode.FileOperationType[] validOpTypes = new[]
            {
                Document.Currency.ExtensionHandler.PluginOperationNode.FileOperationType.Substitute,
                Document.Currency.ExtensionHandler.PluginOperationNode.FileOperationType.Skip,
                Document.Currency.ExtensionHandler.PluginOperationNode.FileOperationType.SyncProperties,
                Document.Currency.ExtensionHandler.PluginOperationNode.FileOperationType.Ignore
            };

            // Special Cases: ipt + iam
            if (fileUtils.HasExtension(opNode.LocalPath, new[] {".ipt", ".iam"}))
            {
                foreach (PluginOperationNode.FileOperationType opType in validOpTypes)
                {
                    if (IsOperationSupported(rContext, opNode, opType, true) && opNode.OperationType != opType)
                        tempOpTypes.Add(opType);
                }

                // Copies the list into an array, keeping the order Substitute, Skip,
                // SyncProperties, Ignore.
                int i = 0;
                opTypes = new PluginOperationNode.FileOperationType[tempOpTypes.Count];
                foreach (PluginOperationNode.FileOperationType newOp in tempOpTypes)
                {
                    opTypes[i] = newOp;
                    i++;
                }
            }
                // Special Cases: IDW + iPN + DWG
            else if (HasDocumentationExtension(fileUtils, opNode.FileVersion))
            {
                switch (opNode.OperationType)
                {
                    // A substituted drawing whose children are all substituted too, or that cannot
                    // be skipped, may only move to Ignore. If Ignore is unsupported as well, the
                    // result stays null.
                    case PluginOperationNode.FileOperationType.Substitute:
                        bool hasExt = IsOperationSupported(rContext, opNode, PluginOperationNode.FileOperationType.Ignore,
                            true);
                        if ((opNode.AllChildrenMatchOperationType(rContext, opNode.OperationType)) ||
                            (!IsOperationSupported(rContext, opNode, PluginOperationNode.FileOperationType.Skip, true)))
                        {
                            if (hasExt)
                                opTypes = new[] { PluginOperationNode.FileOperationType.Ignore };
                        }
                        else
                        {
                            if (hasExt)
                                opTypes = new[] {PluginOperationNode.FileOperationType.Skip, PluginOperationNode.FileOperationType.Ignore};
                            else
                                opTypes = new[] {PluginOperationNode.FileOperationType.Skip};
                        }
                        break;
                    // A skipped drawing can always move to Substitute, and to Ignore when that is
                    // supported.
                    case PluginOperationNode.FileOperationType.Skip:
                         if (IsOperationSupported(rContext, opNode, PluginOperationNode.FileOperationType.Ignore, true))
                            opTypes = new[] { PluginOperationNode.FileOperationType.Substitute, PluginOperationNode.FileOperationType.Ignore };
                        else
                             opTypes = new[] { PluginOperationNode.FileOperationType.Substitute };
                       break;
                    // Ignored or property-synced documentation can only change while some child
                    // has a different operation. When all children match, the result is null.
                    case PluginOperationNode.FileOperationType.Ignore:
                    case PluginOperationNode.FileOperationType.SyncProperties:
                        if (!opNode.AllChildrenMatchOperationType(rContext, opNode.OperationType))
                        {
                            if (IsOperationSupported(rContext, opNode, PluginOperationNode.FileOperationType.Skip, true))
                                opTypes = new[] { PluginOperationNode.FileOperationType.Substitute, PluginOperationNode.FileOperationType.Skip };
                            else if (IsOperationSupported(rContext, opNode, PluginOperationNode.FileOperationType.Substitute, true))
                                opTypes = new[] { PluginOperationNode.FileOperationType.Substitute };
                        }
                        break;
                }
            }

            return opTypes;
        }

        // When a part or assembly gets a new name, renames each parent drawing, DWG or
        // presentation that is the only parent of its kind, keeping the parent's original
        // extension. Example: Bracket.ipt renamed to Bracket2.ipt, with one Bracket.idw and two
        // .dwg parents, renames the .idw to Bracket2.idw and leaves both .dwg files alone.
        public void MatchName(RequestContext rContext, PluginOperationNode opNode)
        {
            FileUtils fileUtils = new FileUtils(rContext);
            //only proceed if the changed node represents an ipt/iam file
            if(!fileUtils.HasExtension(opNode.LocalPath, new []{".iam",".ipt"}))
                return;
            
            // Counts per extension find the kinds with exactly one parent; with two or more of a
            // kind, it is unclear which one should follow the new name.
            int idwCount = 0, dwgCount = 0, ipnCount = 0;
            foreach (PluginOperationNode parent in opNode.ParentDependencies)
            {
                if (fileUtils.HasExtension(parent.LocalPath, ".idw"))
                    idwCount++;
                else if (fileUtils.HasExtension(parent.LocalPath, ".dwg"))
                    dwgCount++;
                else if (fileUtils.HasExtension(parent.LocalPath, ".ipn"))
                    ipnCount++;
            }

            foreach (PluginOperationNode parent in opNode.ParentDependencies)
            {
                if ((fileUtils.HasExtension(parent.LocalPath, ".idw") && idwCount == 1) ||
                    (fileUtils.HasExtension(parent.LocalPath, ".dwg") && dwgCount == 1) ||
                    (fileUtils.HasExtension(parent.LocalPath, ".ipn") && ipnCount == 1))
                {
                    //set doc's to match the new ipt/iam name
                    string docName = Path.GetFileNameWithoutExtension(opNode.NewFileName);
                    parent.SetNewFileName(rContext, docName + Path.GetExtension(parent.OriginalFileName));

                    // Send currency change notification
                    PluginOperationNodeContainer pluginOperationNodeContainer = new PluginOperationNodeContainer(parent);
                    // Each renamed parent raises its own currency update so listeners see the new
                    // name.
                    ICurrencyChangeService currencyChangeService = rContext.GetService<ICurrencyChangeService>();
                    currencyChangeService.CurrencyUpdated(rContext.RequestArgs as CommonRequestEventArgs, 
                        pluginOperationNodeContainer);
                }
            }
        }

        // Only Inventor-list extensions, including .dwg, are reported as affected by their child
        // dependencies.
        public bool IsFileAffectedByChildDeps(RequestContext rContext, PluginOperationNode opNode)
        {
            FileUtils fileUtils = new FileUtils(rContext);
            return HasInventorExtension(fileUtils, opNode.OriginalFileName);
        }

        // Returns ParentWithAffects when a change should also affect parents: an .ipn moving to
        // Ignore or Substitute, or a part or assembly moving to Substitute or Skip. Every other
        // change returns None.
        public PluginStateChangeAction GetStateChangeAction(RequestContext rContext,
            PluginOperationNode.FileOperationType newOp, PluginOperationNode opNode)
        {
            FileUtils fileUtils = new FileUtils(rContext);
            PluginStateChangeAction pluginStateChangeAction = PluginStateChangeAction.None;

            if (fileUtils.HasExtension(opNode.OriginalFileName, ".ipn") &&
                (newOp == PluginOperationNode.FileOperationType.Ignore || newOp == PluginOperationNode.FileOperationType.Substitute))
            {
                pluginStateChangeAction = PluginStateChangeAction.ParentWithAffects;
            }
            else if (fileUtils.HasExtension(opNode.OriginalFileName, new[] { ".iam", ".ipt" }) &&
                     (newOp == PluginOperationNode.FileOperationType.Substitute ||
                      newOp == PluginOperationNode.FileOperationType.Skip))
            {
                pluginStateChangeAction = PluginStateChangeAction.ParentWithAffects;
            }

            return pluginStateChangeAction;
        }

        public bool IsDocumentationAvailable(RequestContext rContext)
        {
            return true;
        }

        public bool IsSupportingDocumentation(RequestContext rContext, FileVersion fv)
        {
            FileUtils fileUtils = new FileUtils(rContext);
            return HasDocumentationExtension(fileUtils, fv);
        }

        public bool IsProjectFile(RequestContext rContext, string fileName)
        {
            FileUtils fileUtils = new FileUtils(rContext);
            return fileUtils.HasExtension(fileName, ".ipj");
        }

        // Returns the root folder computed by GetDependents, or the vault root if no project was
        // found.
        public VirtualFolder GetRootFolderName(RequestContext rContext)
        {
            return m_rootFolder;
        }

        public bool GetCopyToNewFolder(RequestContext rContext)
        {
            return false;
        }

        // With a project, the base folder is the cone of influence; without one, the whole vault
        // from $/ counts as the base.
        public VirtualFolder GetBaseFolderName(RequestContext rContext)
        {
            if (m_projectNode != null)
                return m_virtualCOI;
            else
                return VirtualFolder.FromVirtualFolderPath(@"$/");
        }

        // Adds one data-loss warning per parent node and returns the question to show the user.
        public string GetDataLossWarnings(RequestContext rContext, List<PluginOperationNode> parentsList,
            out List<PluginStatus> warningsList)
        {
            warningsList = new List<PluginStatus>();
            foreach (PluginOperationNode node in parentsList)
                warningsList.Add(new PluginStatus(node.OriginalFileName, PluginStatus.PluginStatusCode.Warning,
                    Resource.CopyDesignDataLossWarning));

            return Resource.DataLossQuestion;
        }

        public void SetUpdatePartNumber(RequestContext rContext, bool updatePartNumer)
        {
            m_updatePartNumber = updatePartNumer;
        }

        public bool GetUpdatePartNumber(RequestContext rContext)
        {
            return m_updatePartNumber;
        }

        public bool GetSupportsPartNumber(RequestContext rContext)
        {
            return true;
        }

        public bool GetHasCloakedFiles(RequestContext rContext)
        {
            return m_hasCloakedFiles;
        }

        public bool GetConifyChildren(RequestContext rContext)
        {
            return false;
        }

        public string ValidateReplaceFile(RequestContext rContext, Connectivity.Services.Document.File originalFile, Connectivity.Services.Document.File newFile)
        {
            return string.Empty;
        }

        // Reports true when the node's original virtual path is outside the base folder. With no
        // project the base is $/, so a path under $/ is reported as inside.
        public bool IsOutOfConeLibrary(RequestContext rContext, PluginOperationNode opNode)
        {
            VirtualFolder baseFolder = GetBaseFolderName(rContext);
            if (!opNode.OrigVirtualPath.IsEqualOrSubFolderOf(baseFolder, true))
            {
                if (IsInventorCadLink(opNode)) return true;

                return true;
            }

            return false;
        }

        // A node whose derived parent is being copied supports only Substitute, whatever other
        // checks say. SyncProperties also needs every parent to be able to fix its reference to
        // the node. Everything else is decided by the shared Utils check, which also gets this
        // handler.
        public bool IsOperationSupported(RequestContext rContext, PluginOperationNode opNode,
            PluginOperationNode.FileOperationType opType, bool checkAdditional)
        {
            if (opNode.HaveDerivedParentToBeCopied)
            {
                if (opType == PluginOperationNode.FileOperationType.Substitute)
                {
                    return true;
                }
                return false;
            }
            if (opType == PluginOperationNode.FileOperationType.SyncProperties)
            {
                Utilities docUtils = new Utilities(rContext);
                foreach (PluginOperationNode parentNode in opNode.ParentDependencies)
                {
                    if (!docUtils.IsFixableDependent(parentNode, opNode))
                        return false;
                }
            }

            return new Connectivity.Request.Document.Internal.ExtensionHandlers.Utils(rContext).IsOperationSupported(this, opNode, opType, checkAdditional);
        }

        // True for .ipn, .idw or .dwg files classified as DesignDocument, and for any file whose
        // class is DesignRepresentation, whatever its extension. The DesignRepresentation test
        // compares enum names as strings because the two classification enums are different types.
        private bool HasDocumentationExtension(FileUtils fileUtils, FileVersion fv)
        {
            if ((fileUtils.HasExtension(fv.Name, new[] { ".ipn", ".idw", ".dwg" }) &&
                fv.FileClass == FileClassification.DesignDocument) ||
                fv.FileClass.ToString() == nameof(Autodesk.Connectivity.WebServices.FileClassification.DesignRepresentation))
            {
                return true;
            }
            return false;
        }

        // True when any parent of the node is the selected version.
        private bool CheckToIncludeIpn(PluginOperationNode node)
        {
            bool result = false;

            foreach (PluginOperationNode parentNode in node.ParentDependencies)
            {
                if (parentNode.FileVersion.Id == m_selectedFileVersion.Id)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        // Matches a visualization file classified DesignVisualization whose parents all have .ipn,
        // .idw or .dwg extensions; it returns false at the first parent that does not.
        // foundParentNode ends as the last parent checked, or null when there are no parents, in
        // which case the result is still true.
        private bool IsDocumentationDWFFile(FileUtils fileUtils, string path, PluginOperationNode opNode,
            out PluginOperationNode foundParentNode)
        {
            foundParentNode = null;
            if (fileUtils.HasVisualizationFileExtension(path) && opNode.FileVersion.FileClass == FileClassification.DesignVisualization)
            {
                foreach (PluginOperationNode parentNode in opNode.ParentDependencies)
                {
                    // check if it's parent is document
                    if (!fileUtils.HasExtension(parentNode.FileVersion.Name, new[] { ".ipn", ".idw", ".dwg" }))
                        return false;
                    else
                        foundParentNode = parentNode;
                }
                return true;
            }

            return false;
        }

        // Looks through the parent's child dependencies for one that points at node and was added
        // manually, returning the first match.
        private bool IsManualAttachedDependency(PluginOperationNode node, PluginOperationNode parentNode,
            out PluginVersionDependency dependency)
        {
            bool result = false;
            dependency = null;
            foreach (PluginVersionDependency d in parentNode.ChildDependencies)
            {
                if (d.OperationNode == node && d.ManualAdd)
                {
                    result = true;
                    dependency = d;
                    break;
                }
            }

            return result;
        }

        // Recursively forces every descendant not yet processed to Skip only and marks it
        // processed. The flag stops repeat visits through shared children and tells
        // CalculateAvailableOperations to keep these settings.
        private void ResetChildrenOnSharedParent(RequestContext rContext, PluginOperationNode opNode)
        {
            foreach (PluginVersionDependency d in opNode.ChildDependencies)
            {
                PluginOperationNode childNode = d.OperationNode;
                if (!childNode.OperationProcessed)
                {
                    childNode.SetAvailableOperations(rContext, 0);
                    childNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.Skip, true);
                    childNode.SetOperationType(rContext, PluginOperationNode.FileOperationType.Skip);
                    childNode.SetOperationProcessed(rContext, true);
                    if (childNode.ChildDependencies.Count > 0) ResetChildrenOnSharedParent(rContext, childNode);
                }
            }
        }

        // True when any parent holds a child dependency to this node with link type "AutoCAD". The
        // break leaves only the inner loop, but the result stays true.
        private bool IsAutoCadLink(PluginOperationNode opNode)
        {
            bool result = false;
            foreach (PluginOperationNode p in opNode.ParentDependencies)
            {
                foreach (PluginVersionDependency d in p.ChildDependencies)
                {
                    if (d.OperationNode == opNode && d.LinkType == "AutoCAD")
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        // Rebuilds supported operations for every node in one pass. Nodes marked processed keep
        // their earlier settings, and the project, nodes without retrieved children, and cloaked
        // files are forced to Skip along with their subtrees. Nodes in the cone of influence, and
        // .dwg files not classified as DesignDocument, get configuration and checkout rules plus
        // Substitute, Skip, Ignore and SyncProperties as allowed. All other nodes default to Skip
        // and keep their current vault location and name.
        private void CalculateAvailableOperations(RequestContext rContext, List<PluginOperationNode> dependents)
        {
            VaultRequestEventArgs requestArgs = rContext.RequestArgs as VaultRequestEventArgs;
            FileUtils fileUtils = new FileUtils(rContext);
            VirtualFolder coneOfInfluenceLowTrustDir = null;
            bool isMemberRoot = false;

            // The root being a configuration member relaxes the factory and checkout limits below.
            if (dependents[0].FileVersion.FileClass == FileClassification.ConfigurationMember)
                isMemberRoot = true;

            if (m_projectNode != null)
                coneOfInfluenceLowTrustDir = m_virtualCOI;

            m_hasCloakedFiles = false;

            // depCount is the 1-based position in the list, so depCount == 1 identifies the root.
            int depCount = 0;
            foreach (PluginOperationNode node in dependents)
            {
                depCount++;
                // These were already forced to Skip by ResetChildrenOnSharedParent for an earlier
                // node; their flag is cleared so the next pass evaluates them again.
                if (node.OperationProcessed)
                {
                    node.SetOperationProcessed(rContext, false);
                    continue;
                }

                // Clears every supported operation before the rules below add them back.
                node.SetAvailableOperations( rContext, 0);

                if (node.FileVersion.File.Cloaked)
                    m_hasCloakedFiles = true;

                if (node.FileVersion.FileClass == FileClassification.ConfigurationMember ||
                    node.FileVersion.FileClass == FileClassification.ConfigurationFactory ||
                    node.FileVersion.File.Cloaked)
                    node.SetCheckoutAllowed(rContext, false);

                // Handle skip on project file, not substitutable per spec (but is retained and updated on a local copy).
                // Also ignore derived related documents
                if (node == m_projectNode ||
                    (!node.RetrievedChildDeps && !node.IsAutoPublishingDocumentation(rContext)) ||
                    node.FileVersion.File.Cloaked)
                {
                    node.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.Skip, true);
                    node.SetOperationType(rContext, PluginOperationNode.FileOperationType.Skip);
                    ResetChildrenOnSharedParent(rContext, node);
                    continue;
                }

                // Logic to check if file is within the permissible substitution scope
                VirtualFolder nodeFolder = node.VirtualPath;
                if (nodeFolder != null)
                {
                    // && binds tighter than ||, so a node qualifies if it is inside the cone, or
                    // if it is a .dwg not classified DesignDocument. For example, a plain AutoCAD
                    // .dwg outside the cone still qualifies.
                    if ((coneOfInfluenceLowTrustDir != null &&
                                 nodeFolder.IsEqualOrSubFolderOf(coneOfInfluenceLowTrustDir, true)) ||
                        fileUtils.HasExtension(node.FileVersion.Name, ".dwg") &&
                        node.FileVersion.FileClass != FileClassification.DesignDocument)
                    {
                        // General rules
                        bool isMember = (node.FileVersion.FileClass == FileClassification.ConfigurationMember);
                        bool parentIsMember = false;
                        bool parentIsFactory = false;
                        bool isAutoLinkFromCad = IsAutoCadLink(node);
                        bool allParentsAllowCheckout = true;

                        foreach (PluginOperationNode pn in node.ParentDependencies)
                        {
                            if (pn.FileVersion.FileClass == FileClassification.ConfigurationMember)
                                parentIsMember = true;
                            if (pn.FileVersion.FileClass == FileClassification.ConfigurationFactory)
                                parentIsFactory = true;

                            if (allParentsAllowCheckout)
                                allParentsAllowCheckout = IsCheckoutAllowed(pn);
                        }

                        // A configuration member gets Substitute here only when it is the root.
                        if (!isMember || depCount == 1)
                            node.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.Substitute, true);

                        // Unless the root is a member, Substitute is withdrawn when any parent is
                        // a factory or when some parent or ancestor does not allow checkout.
                        if ((parentIsFactory && !isMemberRoot) || (!isMemberRoot && !allParentsAllowCheckout))
                        {
                            node.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.Substitute, false);
                        }

                        //Regardless if there are a combination of "checkout allowed" or "checkin only" parents, we allow Substitute
                        if (isMember && !parentIsFactory)
                        {
                            node.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.Substitute, true);
                            node.SetCheckoutAllowed(rContext, true);
                        }

                        node.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.Skip, true);
                        // Documentation other than the root can also be ignored.
                        if (HasDocumentationExtension(fileUtils, node.FileVersion))
                        {
                            if (depCount > 1)
                                node.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.Ignore, true);
                        }
                        else if (node.FileVersion.MasterId != m_selectedFileVersion.MasterId && 
                            !node.IsAutoPublishingDocumentation(rContext) && !isMember && 
                            !parentIsMember && !isAutoLinkFromCad)
                        {
                            node.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.SyncProperties, true);
                        }

                        // Auto-published documentation copies take a name built with a suffix.
                        if (node.IsAutoPublishingDocumentation(rContext))
                            node.SetCopyNameType(rContext, PluginOperationNode.GenCopyFileName.NameSuffix);
                    }
                    else
                    {
                        // Supports the skip operation only
                        node.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.Skip, true);

                        // A manually attached node outside the cone is never offered Substitute.
                        bool syncPropSup = false;
                        foreach (PluginOperationNode parent in node.ParentDependencies)
                        {
                            PluginVersionDependency dependency;
                            if (IsManualAttachedDependency(node, parent, out dependency))
                            {
                                syncPropSup = true;
                                break;
                            }
                        }

                        // Outside the cone, Substitute is offered only when a project exists and
                        // the file is not a configuration member or factory; the default is still
                        // Skip.
                        if (coneOfInfluenceLowTrustDir != null && !syncPropSup &&
                            node.FileVersion.FileClass != FileClassification.ConfigurationMember &&
                            node.FileVersion.FileClass != FileClassification.ConfigurationFactory)
                            node.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.Substitute, true);

                        node.SetOperationType(rContext, PluginOperationNode.FileOperationType.Skip);
                        // The target is pinned to the file's first current vault folder and
                        // current name, so a skipped file stays where it is. ParentFolders must
                        // not be empty.
                        node.SetVirtualPath(rContext, VirtualFolder.FromVirtualFolderPath(node.FileVersion.File.ParentFolders[0].FullName), true);
                        node.SetNewFileName(rContext, node.FileVersion.File.Name);
                    }
                }
            }
        }

        // Walks up through parents: null allows checkout, a node that disallows it returns false,
        // and otherwise every parent must allow it recursively. Parents listed as circular
        // dependencies are not followed, which keeps the recursion from looping. Example: C's
        // parent B allows checkout, but B's parent A does not, so C gives false.
        private bool IsCheckoutAllowed(PluginOperationNode parent)
        {
            if (parent == null)
                return true;
            else if (!parent.CheckoutAllowed)
                return false;
            else
                return !parent.ParentDependencies.Where(x => !m_circularReferenceManager.CircularDependencies.ContainsKey(x))
                    .Select(x => IsCheckoutAllowed(x)).Where(allowed => !allowed).Any();
        }

        private bool HasInventorExtension(FileUtils fileUtils, string path)
        {
            return fileUtils.HasExtension(path, inventorExtensions);
        }

        // Same check as IsAutoCadLink, but for link type "INVENTOR".
        private bool IsInventorCadLink(PluginOperationNode opNode)
        {
            bool result = false;
            foreach (PluginOperationNode p in opNode.ParentDependencies)
            {
                foreach (PluginVersionDependency d in p.ChildDependencies)
                {
                    if (d.OperationNode == opNode && d.LinkType == "INVENTOR")
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        // Copies the nodes in order and returns true if cancelled, leaving the remaining nodes
        // untouched. Cancellation is checked before each node, and progress advances for every
        // node, including skipped ones. Every node is handed to the shared CopyFile, and each
        // non-null status it returns is added to copyResults.
        private bool CopyFiles(RequestContext rContext, IProgressNotifier iProgressNotifier,
            List<PluginOperationNode> opNodes, List<PluginStatus> copyResults)
        {
            bool userCancelled = false;

            foreach (PluginOperationNode opNode in opNodes)
            {
                if (iProgressNotifier.CancellationPending)
                {
                    userCancelled = true;
                    break;
                }

                iProgressNotifier.IncrementProgress();

                // For substituted files, update the progress UI to show that this file is actually being copied
                if (opNode.OperationType == PluginOperationNode.FileOperationType.Substitute)
                {
                    // Only substituted files change the status label, showing the original and new
                    // name as a readable path.
                    FolderUtils folderUtils = new FolderUtils(rContext);
                    string fileOperation = string.Format(Resource.copyFileLabel, opNode.OriginalFileName, opNode.NewFileName);
                    iProgressNotifier.Status = folderUtils.FormatUserReadablePath(fileOperation, Path.DirectorySeparatorChar);
                }

                PluginStatus pluginStatus = null;
                Document.Internal.ExtensionHandlers.Utils docUtils = new Document.Internal.ExtensionHandlers.Utils(rContext);
                pluginStatus = docUtils.CopyFile(opNode);
                if (pluginStatus != null) copyResults.Add(pluginStatus);
            }

            return userCancelled;
        }
    }
}
