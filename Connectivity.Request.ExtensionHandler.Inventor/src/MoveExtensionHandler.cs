    /*
     * Supplies the Inventor-specific steps of a file move for the listed extensions. These steps
     * decide which parents need their references updated, find a project file and attach it to the
     * operation graph, and report or carry out follow-up work on companion folders.
     * GatherAdditionalDependencies finds the project file and stores it in m_projectNode.
     * GatherReferences, UpdateReferences and GetRestrictionsListRequiredFiles read that field
     * later, so their results depend on that call having run first on the same handler instance.
     * GatherReferences hands m_oldRefMap to SetupReferenceReplacements, and UpdateReferences
     * passes the same map instance to UpdateAllReferences. A per-instance cache maps a selected
     * folder path to its project file lookup for ParentNeedsUpdateReferences.
     */
    #region using statements
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Connectivity.Request.Common.Currency;
    using Connectivity.Request.Common.Internal.Utils;
    using Connectivity.Request.Document;
    using Connectivity.Request.Document.Currency;
    using Connectivity.Request.Document.Currency.ExtensionHandler;
    using Connectivity.Request.Document.Shared.Utils;
    using Connectivity.Request.Runtime;
    using Connectivity.Request.Util.Apprentice;
    using Connectivity.Request.Vault;
    using Autodesk.Connectivity.WebServices;
    using VF = Connectivity.Request.Document.Currency.VirtualFolder;
    using VDFDoc = Connectivity.Services.Document;
    using FolderUtils = Connectivity.Request.Document.Shared.Utils.FolderUtils;
    using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
    #endregion

    namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
    {
        // This class is responsible for move file-type-specific move operations such as determining if a referenced needs updating, or outputting of warning triangles
        [Connectivity.Request.Document.Services.ExtensionHandler(new string[] { "ipt", "iam", "ipn", "idw", "ipj",
                                                                                "ide", "idv", "designdocument" },
                   FileOwner = FileOwner.Vault)]
        public class MoveExtensionHandler : Connectivity.Request.Document.Currency.ExtensionHandler.IMoveExtensionHandler
        {
            #region private-vars
            // Project file node set by GatherAdditionalDependencies whenever it finds a project
            // file. It is only ever assigned, never reset, so it keeps the last project found
            // until another is found.
            private PluginOperationNode m_projectNode = null;
            // Per-node lists of reference cache entries. GatherReferences passes this same
            // instance to SetupReferenceReplacements, and UpdateReferences passes it to
            // UpdateAllReferences, so both calls work on one shared map.
            private Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>> m_oldRefMap = new Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>>();
            // Extensions that make a root file eligible for the project lookup in
            // GatherAdditionalDependencies, matched through HasExtension. The class attribute also
            // routes .ipj, .ide, .idv and designdocument files here, but those skip the lookup.
            private static readonly string[] inventorExtensions = new string[] { ".iam", ".ipn", ".ipt", ".idw", ".dwg" };
            // Cache of project file lookups keyed by the selected folder's path in lower case,
            // filled on the first miss in ParentNeedsUpdateReferences. A lookup that found nothing
            // is cached too, as a pair of nulls.
            Dictionary<string, ProjectFileVersionAndFolder> m_mapCommonPathToProjectFile =  new Dictionary<string, ProjectFileVersionAndFolder>() ;
            // Pairs a project file version with the folder it was found in, so one cache entry
            // answers both questions.
            private class ProjectFileVersionAndFolder
            {
                public VDFDoc.Folder ProjectFolder;
                public VDFDoc.FileVersion ProjectFileVersion;

                public ProjectFileVersionAndFolder(VDFDoc.FileVersion projectFileVersion, VDFDoc.Folder projectFolder)
                {
                    ProjectFolder = projectFolder;
                    ProjectFileVersion = projectFileVersion;
                }
            };
            #endregion

            // constructor
            public MoveExtensionHandler() { }

            #region IExtensionHandler Members
            // Answers true only for project files, as decided by FixReferenceUtils.IsProjectFile
            // on the version's name, and false for every other file.
            public bool FileNeedsUpdateReferences(RequestContext rContext, VDFDoc.FileVersion.Path vp)
            {
                FixReferenceUtils frUtils = new FixReferenceUtils(rContext);

                if (frUtils.IsProjectFile(vp.FileVersion.Name))
                {
                    return true;
                }

                return false;
            }

            // removes update children options if not relevant
            public void OptimizeFilesToBeUpdated(RequestContext rContext, List<PluginOperationNode> opNodes, out List<PluginOperationNode> excludeList)
            {
                // Starts empty on every call. Each node is added at most once, because each add is
                // followed by break or continue, or comes at the end of that node's handling.
                excludeList = new List<PluginOperationNode>();

                foreach (PluginOperationNode parentOpNode in opNodes)
                {
                    // Project node already attached to this parent, for example by SetProject. It
                    // may be null, and the checks below test for that.
                    PluginOperationNode currentProject = parentOpNode.ProjectFile;

                    bool childRelationShipWithDrawingsExists = false;
                    // First pass: a parent in state Move_Rename, New or Other that has any child
                    // also in one of those three states is excluded. The flag then skips the
                    // second pass for it.
                    foreach (PluginVersionDependency depNode in parentOpNode.ChildDependencies)
                    {
                        //If the FC is "Contents" (designdocument) and the parent op node has parents then skip
                        if (parentOpNode.FileVersion.FileClass == FileClassification.DesignDocument &&
                            depNode.OperationNode.FileVersion.FileClass == FileClassification.DesignVisualization &&
                            parentOpNode.ParentDependencies.Count > 0)
                            continue;

                        if ((parentOpNode.OperationType == PluginOperationNode.FileOperationType.Move_Rename ||
                            parentOpNode.OperationType == PluginOperationNode.FileOperationType.New ||
                            parentOpNode.OperationType == PluginOperationNode.FileOperationType.Other))
                        {
                            if ((depNode.OperationNode.OperationType == PluginOperationNode.FileOperationType.Move_Rename ||
                                depNode.OperationNode.OperationType == PluginOperationNode.FileOperationType.New ||
                                depNode.OperationNode.OperationType == PluginOperationNode.FileOperationType.Other))
                            {
                                excludeList.Add(parentOpNode);
                                childRelationShipWithDrawingsExists = true;
                                break;
                            }
                        }

                    }

                    // Second pass, only for Move_Rename parents not excluded above. It decides
                    // whether the parent is an orphaned move whose references need no update.
                    if (!childRelationShipWithDrawingsExists && parentOpNode.OperationType == PluginOperationNode.FileOperationType.Move_Rename)
                    {
                        // Exclude the parent that is not a file moved
                        if (parentOpNode.ParentDependencies.Count == 0 &&
                            parentOpNode.ChildDependencies.Count == 0)
                        {
                            // A parent with no parents and no children is excluded unless it is a
                            // version of its own project file, judged by its MasterId matching the
                            // project's MasterId.
                            if (currentProject == null ||
                                parentOpNode.FileVersion.MasterId != currentProject.FileVersion.MasterId)
                            {
                                excludeList.Add(parentOpNode);
                                continue;
                            }
                        }

                        // include starts true, and each check below can only turn it false. A
                        // parent that passes every check goes onto the exclude list, so include
                        // here means adding the parent to that list.
                        bool include = true;
                        // A grandparent that is New, or a Move_Rename grandparent whose own
                        // project file is not moving, keeps this parent in the update set. The
                        // first such grandparent ends the scan.
                        foreach (PluginOperationNode gpNode in parentOpNode.ParentDependencies)
                        {
                            if (gpNode.OperationType == PluginOperationNode.FileOperationType.New)
                            {
                                include = false;
                                break;
                            }

                            if (gpNode.OperationType == PluginOperationNode.FileOperationType.Move_Rename &&
                                gpNode.ProjectFile != null &&
                                gpNode.ProjectFile.OperationType != PluginOperationNode.FileOperationType.Move_Rename)
                            {
                                include = false;
                                break;
                            }
                        }

                        if (include)
                        {
                            // A New child in the project's folder or any folder below it also
                            // keeps the parent. For example, a project at $/Designs/P.ipj and a
                            // new child at $/Designs/Sub/A.ipt give the folders $/Designs and
                            // $/Designs/Sub, and the child's folder lies below the project's
                            // folder.
                            foreach (PluginVersionDependency childDepNode in parentOpNode.ChildDependencies)
                            {
                                if (childDepNode.OperationNode.OperationType == PluginOperationNode.FileOperationType.New &&
                                    currentProject != null)
                                {
                                    VirtualFolder projectFolder = VirtualFolder.FromVirtualFilePath(currentProject.VirtualPath.ToString());
                                    VirtualFolder childDepFolder = VirtualFolder.FromVirtualFilePath(childDepNode.OperationNode.VirtualPath.ToString());
                                    if (childDepFolder.IsEqualOrSubFolderOf(projectFolder, true))
                                    {
                                        include = false;
                                        break;
                                    }
                                }
                            }

                        }

                        // A project that is not itself in Move_Rename also keeps the parent. Only
                        // parents whose project moves with them reach the exclude list here.
                        if (include &&
                            currentProject != null &&
                            currentProject.OperationType != PluginOperationNode.FileOperationType.Move_Rename)
                        {
                            include = false;
                        }

                        if (include) // orphaned parent move/rename, add to exclude list
                        {
                            excludeList.Add(parentOpNode);
                        }
                    }
                }
            }

            // Answers false only when three conditions all hold: the parent lies in or under
            // selectFolder, the parent is not a project file, and the project folder found for
            // selectFolder also lies in or under selectFolder. Every other case answers true.
            public bool ParentNeedsUpdateReferences(RequestContext rContext, VDFDoc.FileVersion.Path parentVp, VF selectFolder)
            {
                FixReferenceUtils frUtils = new FixReferenceUtils(rContext);
                ProjectFileTools pfUtils = new ProjectFileTools(rContext);

                // if project file then don't update
                bool doUpdateReferences = true;

                if (VF.FromVirtualFilePath(parentVp.VirtualPath).IsEqualOrSubFolderOf(selectFolder, true) == true)
                {
                    if (frUtils.IsProjectFile(parentVp.FileVersion.Name) == false)
                    {
                        VDFDoc.FileVersion projectFV = null;
                        VDFDoc.Folder projectFolder = null;

                        // Cache key: the selected folder without its end delimiter, in lower case,
                        // so paths that differ only in case share one lookup.
                        string commonSrcDest = selectFolder.FolderPathWithoutEndDelimeter().ToLower();
                        if (m_mapCommonPathToProjectFile.ContainsKey(commonSrcDest))
                        {
                            var pair = m_mapCommonPathToProjectFile[commonSrcDest];
                            projectFV = pair.ProjectFileVersion;
                            projectFolder = pair.ProjectFolder;
                        }
                        else
                        {
                            // On a miss the lookup runs once and its result is stored, even when
                            // both values are null. Later parents under the same folder then reuse
                            // it without searching again.
                            pfUtils.FindProjectFileVersion((VDFDoc.FileVersion)null, (VDFDoc.Folder)null, out projectFV, out projectFolder);
                            var pair = new ProjectFileVersionAndFolder(projectFV, projectFolder);
                            m_mapCommonPathToProjectFile.Add(commonSrcDest, pair);
                        }


                        // A null project folder skips this test, so the parent keeps
                        // doUpdateReferences = true.
                        if ((projectFolder != null) &&
                            VF.FromVirtualFolderPath(projectFolder.FullName).IsEqualOrSubFolderOf(selectFolder, true))
                        {
                            doUpdateReferences = false;
                        }
                    }
                }

                return doUpdateReferences;
            }

            // Receives the operation node, and should return a list of PluginOperationNodes that are additional required for this parent (e.g. Inventor: project file)
            // Also can return a restriction string saying that the parent is restricted to this move operation (e.g. Inventor: parent will not update)
            public List<PluginOperationNode> GatherAdditionalDependencies(RequestContext rContext, PluginOperationNode rootOpNode, out string restriction)
            {
                Request.Common.Internal.Utils.FileUtils fileUtils = new Request.Common.Internal.Utils.FileUtils(rContext);
                Utilities utils = new Utilities(rContext);
                ProjectFileTools pfUtils = new ProjectFileTools(rContext);

                List<PluginOperationNode> list = new List<PluginOperationNode>();

                // restriction stays empty unless an eligible root finds no project file. A root
                // without one of the Inventor extensions gets an empty list and an empty
                // restriction.
                restriction = string.Empty;

                if (fileUtils.HasExtension(rootOpNode.FileVersion.Name, inventorExtensions))
                {
                    // The distinct virtual folders of the root's graph form the search area for
                    // the project file.
                    Dictionary<string, string> uniqueVirtulFolders = utils.GetUniqueVirtualFolders(rootOpNode);

                    VDFDoc.FileVersion projectFileVersion = null;
                    VDFDoc.Folder projectFolder = null;
                    pfUtils.FindProjectFileVersion(uniqueVirtulFolders, out projectFileVersion, out projectFolder);

                    if (projectFileVersion != null)
                    {
                        //1. create project op node off of version
                        VDFDoc.File file = projectFileVersion.File;
                        // The node is built from the version the File object holds, not from
                        // projectFileVersion itself, and placed at the project's folder.
                        m_projectNode = new PluginOperationNode(file.FileVersion, VF.FromVirtualFolderPath(projectFolder.FullName));
                        //2. add project op node to the project file list
                        list.Add(m_projectNode);
                        // Attaches the project node to the root and, recursively, to descendants
                        // that have none. OptimizeFilesToBeUpdated and
                        // DoesChildReferenceNeedToBeUpdated later read ProjectFile from these
                        // nodes.
                        SetProject(rContext, rootOpNode, m_projectNode);
                    }
                    else
                    {
                        restriction = Resource.NoProjectFile;
                    }
                }

                return list;
            }

            // if a new file version has been added since, update the file with the latest version
            // that is not going to have any current checkouts
            private bool UpdateToLatestFileVersion(RequestContext rContext, VDFDoc.File file, bool skipCheckedOutVersions)
            {

                // Replaces file.FileVersion with the version GetLatestFileVersion returns, passing
                // skipCheckedOutVersions through. A null result leaves the File unchanged.
                Document.Shared.Utils.FileUtils fUtils = new Document.Shared.Utils.FileUtils(rContext);
                VDFDoc.FileVersion latestFileVer = fUtils.GetLatestFileVersion(file, skipCheckedOutVersions);
                if (latestFileVer != null)
                {
                    file.FileVersion = latestFileVer;
                }

                return false;
            }

            // This is used to add references to the graph if required (e.g. Inventor: adding previously unnoticed references)
            public bool GatherReferences(RequestContext rContext, PluginOperationNode parentNode, List<PluginOperationNode> filesList, IProgressNotifier progressNotifier, out List<PluginStatus> results)
            {
                FixReferenceUtils frUtils = new FixReferenceUtils(rContext);
                results = new List<PluginStatus>();

                // Works only once GatherAdditionalDependencies has set a project node. Without one
                // the call returns false, leaves results empty and does not touch m_oldRefMap.
                if (m_projectNode != null)
                {
                    // The notifier's file count is set before setup starts, so progress is
                    // measured against filesList.
                    progressNotifier.NumFiles = filesList.Count;
                    return frUtils.SetupReferenceReplacements(rContext,
                                                               progressNotifier,
                                                               m_oldRefMap,
                                                               filesList,
                                                               results,
                                                               m_projectNode);
                }

                return false;
            }

            // This is the main function call for doing the work. This is where the dependency modifications take place, such as changing references in an assembly
            public bool UpdateReferences(RequestContext rContext, PluginOperationNode parentNode, List<PluginOperationNode> filesList, IProgressNotifier progressNotifier, out List<PluginStatus> results, out PluginOperationNode projectNode)
            {
                FixReferenceUtils frUtils = new FixReferenceUtils(rContext);

                results = new List<PluginStatus>(); // empty for now
                progressNotifier.NumFiles = filesList.Count;

                // The out value mirrors m_projectNode. A null value selects
                // UpdateAllProjectReferences, which receives no reference map. Otherwise
                // UpdateAllReferences receives the map built in GatherReferences and the project
                // node.
                projectNode = m_projectNode;

                if (m_projectNode == null)
                {
                    return frUtils.UpdateAllProjectReferences(progressNotifier,
                                                               filesList,
                                                               results);
                }

                return frUtils.UpdateAllReferences(rContext,
                                                    progressNotifier,
                                                    m_oldRefMap,
                                                    filesList,
                                                    false,
                                                    results,
                                                    m_projectNode);
            }
            // This member and the next two give fixed answers: no precheck, no per-file
            // restriction text, and references not relative to the parent.
            public bool IsPrecheckRequired(RequestContext rContext, VDFDoc.FileVersion fv, string fileName)
            {
                return false;
            }
            public string GetMoveRestrictions(RequestContext rContext, VDFDoc.FileVersion fv, string fullFileName)
            {
                return string.Empty;
            }
            public bool ReferencesAreRelativeToParent(RequestContext rContext, VDFDoc.FileVersion fv)
            {
                return false;
            }
            // Adds no issues, so opNodes never produce a validity complaint from this handler.
            public void CheckMoveValidity(RequestContext rContext, List<PluginOperationNode> opNodes, List<string> issues)
            { }
            // Builds one message entry per restricted file. Design documents are refused outright,
            // design visualizations are checked through their companion folder, and project files
            // get a fixed message. Other files add nothing.
            public List<RequestStringInformation> GetVaultMoveRestrictions(RequestContext rContext,
                                                                              List<VDFDoc.File> filesList,
                                                                              Dictionary<VDFDoc.File, List<PluginOperationNode>> parentToDeps,
                                                                              VDFDoc.Folder targetFolder)
            {
                var vqRequestEventArgs = rContext.RequestArgs as VaultRequestEventArgs;
                List<RequestStringInformation> result = new List<RequestStringInformation>();
                var vaultUtils = new Request.Common.Internal.Utils.FileUtils(rContext);
                FolderUtils folderUtils = new FolderUtils(rContext);

                // restriction is shared across iterations, but every branch that adds an entry
                // assigns it first, so no entry carries text from an earlier file.
                string restriction = string.Empty;
                foreach (VDFDoc.File file in filesList)
                {
                    var fv = file.FileVersion;
                    if (fv.FileClass == FileClassification.DesignDocument)
                    {
                        restriction = Resource.cannotMoveFactoryMember;
                        result.Add(new RequestStringInformation(Path.GetFileName(file.Name), restriction));
                        continue;

                    }
                    else if (fv.FileClass == FileClassification.DesignVisualization)
                    {
                        // Every lookup below runs inside the try. Any exception, such as an empty
                        // ParentFolders list failing at index 0, leaves this file without an entry
                        // and the loop goes on.
                        try
                        {
                            var virtualPath = fv.File.ParentFolders;
                            // Companion folder path: the first parent folder, then '/', then the
                            // file name without its extension. For example, parent $/Parts and
                            // Bolt.ipt give $/Parts/Bolt.
                            string targetPath = virtualPath[0].FullName + Path.AltDirectorySeparatorChar + Path.GetFileNameWithoutExtension(fv.Name);
                            VDFDoc.Folder companionFolder = folderUtils.FindFoldersByPaths(new string[] { targetPath })[0];
                            if (companionFolder != null)
                            {
                                // The companion folder's own move restrictions toward targetFolder
                                // are joined, one message per line, into a single entry for this
                                // file.
                                List<VDFDoc.DocumentRestriction> dr = VDFDoc.FolderServices.Instance.GetFolderMoveRestrictions(companionFolder, targetFolder);
                                if (dr.Count > 0)
                                {
                                    StringBuilder restrictionBuilder = new StringBuilder();
                                    foreach (VDFDoc.DocumentRestriction item in dr)
                                    {
                                        restrictionBuilder.Append(item.Message + Environment.NewLine);
                                    }
                                    restriction = restrictionBuilder.ToString();
                                    result.Add(new RequestStringInformation(Path.GetFileName(file.Name), restriction));
                                }
                            }
                            else
                            {
                                // check parents if any of the configuration is the same thing as current phys doc.
                                bool IsMyConfigurationFilerelatedToMySelf = false;
                                // With no companion folder, the file is restricted when any
                                // DesignDocument parent lists it among its children. The first
                                // match adds one entry and ends both loops.
                                foreach (KeyValuePair<VDFDoc.File, List<PluginOperationNode>> item in parentToDeps)
                                {
                                    VDFDoc.File parent = item.Key;
                                    List<PluginOperationNode> children = item.Value;
                                    if (parent.FileVersion.FileClass == FileClassification.DesignDocument)
                                    {
                                        foreach (var child in children)
                                        {
                                            if (child.FileVersion.File.Equals(fv.File))
                                            {
                                                restriction = string.Format(Resource.moveFileIPartInDifferentFolderError, targetPath);
                                                result.Add(new RequestStringInformation(Path.GetFileName(file.Name), restriction));
                                                IsMyConfigurationFilerelatedToMySelf = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (IsMyConfigurationFilerelatedToMySelf) break;
                                }

                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (vaultUtils.HasExtension(fv.Name, ".ipj") &&
                             filesList.Count > 0)
                    {
                        // Project files get a fixed message, separate from the class-based checks
                        // above.
                        restriction = Resource.cannotUpdateProjectFile;
                        result.Add(new RequestStringInformation(Path.GetFileName(file.Name), restriction));
                    }
                }
                return result;
            }


            // Only design visualizations have follow-up work here. After the file moves, the
            // companion folder at the source folder plus '/' plus the file name without extension
            // is moved to destFolder.
            public bool PostVaultMove(RequestContext rContext, VDFDoc.FileVersion fv, VDFDoc.Folder sourceFolder, VDFDoc.Folder destFolder)
            {
                if (fv.FileClass == FileClassification.DesignVisualization)
                {
                    FolderUtils fUtils = new FolderUtils(rContext);
                    string phyDocFolder = sourceFolder.FullName + Path.AltDirectorySeparatorChar + Path.GetFileNameWithoutExtension(fv.Name);
                    VDFDoc.Folder moveFolder = fUtils.GetFolderByPath(phyDocFolder);
                    if (moveFolder != null)
                    {
                        fUtils.MoveFolder(moveFolder, destFolder);
                        // Returns true only when the companion folder was found and MoveFolder was
                        // called. Every other case returns false.
                        return true;
                    }
                }
                return false;
            }
            // Only for Move, not for Move&Rename
            public List<string> IsTargetLocationValid(RequestContext rContext, VDFDoc.Folder targetFolder, List<VDFDoc.File> fileList)
            {
                // No target location problems are reported; the result is always an empty list.
                return new List<string>();
            }
            // set update children or not
            public void EvaluateIfChildRefencesNeedUpdating(RequestContext rContext, List<PluginOperationNode> dependenciesList)
            {
                // The flag is reset for each parent and set true as soon as one child pair has
                // either side outside Move_Rename, New and Other. It is passed to
                // SetUpdateChildReferences for every parent, so a parent with no children gets
                // false.
                bool requiresCheckbox = false;

                foreach (PluginOperationNode parentOpNode in dependenciesList)
                {
                    requiresCheckbox = false;

                    foreach (PluginVersionDependency depNode in parentOpNode.ChildDependencies)
                    {
                        if (!(parentOpNode.OperationType == PluginOperationNode.FileOperationType.Move_Rename ||
                              parentOpNode.OperationType == PluginOperationNode.FileOperationType.New ||
                              parentOpNode.OperationType == PluginOperationNode.FileOperationType.Other) ||
                            !(depNode.OperationNode.OperationType == PluginOperationNode.FileOperationType.Move_Rename ||
                              depNode.OperationNode.OperationType == PluginOperationNode.FileOperationType.New ||
                              depNode.OperationNode.OperationType == PluginOperationNode.FileOperationType.Other))
                        {
                            requiresCheckbox = true;
                            break;
                        }
                    }

                    parentOpNode.SetUpdateChildReferences(rContext, requiresCheckbox);
                }

            }
            // Both overloads allow reference updates in every case.
            public bool CanUpdateReferences(RequestContext rContext)
            {
                return true;
            }
            public bool CanUpdateReferences(RequestContext rContext, PluginOperationNode opNode)
            {
                return true;
            }

            // Returns the project node as the only required file, or an empty list before one has
            // been found. filesList is not read.
            public List<PluginOperationNode> GetRestrictionsListRequiredFiles(RequestContext rContext, List<VDFDoc.File> filesList)
            {
                List<PluginOperationNode> result = new List<PluginOperationNode>();

                if (m_projectNode != null)
                {
                    result.Add(m_projectNode);
                }

                return result;
            }

            public bool DoesChildReferenceNeedToBeUpdated(RequestContext rContext,
                                                           PluginOperationNode ParentOpNode,
                                                           PluginOperationNode ChildOpNode)
            {
                // Null nodes, or a parent without a project file, answer false before any
                // operation type is compared.
                if ((ParentOpNode == null) || (ChildOpNode == null))
                {
                    return false;
                }

                if (ParentOpNode.ProjectFile == null)
                {
                    return false;
                }

                // The answer is true unless parent, child and project are all Move_Rename, or none
                // of the three is. For example, a moved parent and child whose project stays in
                // place give true.
                bool updateChildReferences = true;

                if (ParentOpNode.OperationType == PluginOperationNode.FileOperationType.Move_Rename &&
                    ChildOpNode.OperationType == PluginOperationNode.FileOperationType.Move_Rename &&
                    ParentOpNode.ProjectFile.OperationType == PluginOperationNode.FileOperationType.Move_Rename)
                {
                    updateChildReferences = false;
                }

                if (ParentOpNode.OperationType != PluginOperationNode.FileOperationType.Move_Rename &&
                    ChildOpNode.OperationType != PluginOperationNode.FileOperationType.Move_Rename &&
                    ParentOpNode.ProjectFile.OperationType != PluginOperationNode.FileOperationType.Move_Rename)
                {
                    updateChildReferences = false;
                }

                return updateChildReferences;
            }
            #endregion

            #region local methods
            // True when the name has one of the extensions in inventorExtensions.
            private bool FilterParent(RequestContext rContext, string name)
            {
                var vqFileUtils = new Request.Common.Internal.Utils.FileUtils(rContext);

                return vqFileUtils.HasExtension(name, inventorExtensions);
            }

            // Appends '/' only when the path is non-empty and does not already end with it, so an
            // empty string comes back empty.
            private string CopyVPWithTrailingSlash(string virtualPath)
            {
                string copy = virtualPath;

                if (copy.Length > 0 &&
                    copy[copy.Length - 1] != Path.AltDirectorySeparatorChar)
                {
                    copy += Path.AltDirectorySeparatorChar;
                }

                return copy;
            }

            // terrible hack to set all depends .projectNode to theLocalProject file
            // because the vault closure does not build a perfect graph each time
            private void SetProject(RequestContext rContext, PluginOperationNode rootOpNode, PluginOperationNode project)
            {
                // The node is set before its children are visited. Children that already have a
                // project file, and everything below them, are left as they are.
                rootOpNode.SetProjectFile(rContext, project);

                foreach (var dep in rootOpNode.ChildDependencies)
                {
                    if (dep.OperationNode.ProjectFile == null)
                    {
                        SetProject(rContext, dep.OperationNode, project);
                    }
                }
            }

            // if the project file is in a different folder it needs to
            // expand its search for the project file to update
            private string GetAdditionalProjectFolder(RequestContext rContext, PluginOperationNode rootOpNode)
            {
                // The walk starts with an empty folder, which means no candidate has been chosen
                // yet.
                string additionalFolder = string.Empty;
                return GetAdditionalProjectFolderHelper(rContext, rootOpNode, additionalFolder);
            }

            // go find the upper folder of the moved node structure
            private string GetAdditionalProjectFolderHelper(RequestContext rContext, PluginOperationNode rootOpNode, string additionalFolder)
            {
                // Only nodes with a new path count. Both parent paths are trimmed of '/' and
                // compared case-insensitively; for example, original $/A/ and new $/B/x.ipt give
                // $/A and $/B, which differ. The original folder then becomes the candidate if
                // none is set yet, or if utils.VirtualPathIsEqualOrSubfolder(current candidate,
                // original) holds.
                if (!string.IsNullOrEmpty(rootOpNode.NewVirtualPath))
                {
                    Utilities utils = new Utilities(rContext);
                    string newParentPath = VF.FromVirtualFilePath(rootOpNode.NewVirtualPath).ToString().TrimEnd(new char[] { Path.AltDirectorySeparatorChar });
                    string origParentPath = rootOpNode.OrigVirtualPath.ToString().TrimEnd(new char[] { Path.AltDirectorySeparatorChar });

                    if (string.Compare(origParentPath, newParentPath, true) != 0)
                    {

                        if (string.IsNullOrEmpty(additionalFolder) ||
                            utils.VirtualPathIsEqualOrSubfolder(additionalFolder, origParentPath))
                        {
                            additionalFolder = origParentPath;
                        }
                    }
                }

                // Children are visited after the node itself, and the candidate is carried from
                // one to the next, so the result covers the whole subtree.
                foreach (var dep in rootOpNode.ChildDependencies)
                {
                    additionalFolder = GetAdditionalProjectFolderHelper(rContext, dep.OperationNode, additionalFolder);
                }

                return additionalFolder;
            }

            #endregion
        }
    }
