/*
 * Collects pending file renames and reference updates, then carries them out in PerformRename.
 * AddRename records plain old-to-new copies, and AddReferenceReplace groups child replacements
 * under the local path of the parent that references them. PerformRename first walks the parents
 * in the order from GetProcessingOrder, children before the parents that reference them. For each
 * parent it copies each child to its new name once (tracked in m_children), then rewrites the
 * references inside a drawing or updates a project's dependencies, and saves; the plain renames
 * run after that. Results build up in the out list, and the return value is true only when the
 * user cancelled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    public class AutocadRenameCache
    {
        /// <summary>
        /// Plain renames keyed by old path; the first target added for a path is kept.
        /// </summary>
        private Dictionary<string, string> m_renameOps;
        /// <summary>
        /// Reference updates grouped by the parent's local path; these keys are the nodes of the
        /// graph built in GetProcessingOrder.
        /// </summary>
        private Dictionary<string, List<ReferenceReplace>> m_parentXrefReplace;
        /// <summary>
        /// Old child paths already copied during PerformRename, so a child referenced by several
        /// parents is copied once; nothing here clears it, so it carries over between calls on the
        /// same cache.
        /// </summary>
        private List<string> m_children = new List<string>();
        /// <summary>
        /// Config file names only, without folders, kept without duplicates.
        /// </summary>
        private List<string> m_configFiles = new List<string>();
        /// <summary>
        /// File versions whose rebuilt dependency has no RefId; UpdateChildPath clears and refills
        /// it, and PerformRename reads it after updating a project.
        /// </summary>
        private List<string> m_listOfFileMissingRefId = new List<string>();
        public AutocadRenameCache()
        {
            m_renameOps = new Dictionary<string, string>();
            m_parentXrefReplace = new Dictionary<string,List<ReferenceReplace>>();
        }

        /// <summary>
        /// Matches on file name alone, so two config files with the same name in different folders
        /// count as one.
        /// </summary>
        public void AddConfigFiles(PluginOperationNode evp)
        {
            if (m_configFiles.IndexOf(evp.FileVersion.Name) == -1)
                m_configFiles.Add(evp.FileVersion.Name);
        }

        public bool IsConfigFile(PluginOperationNode evp)
        {
            if (m_configFiles.IndexOf(evp.FileVersion.Name) == -1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// A second rename for the same old path is ignored rather than replacing the first.
        /// </summary>
        public void AddRename(string fileOld, string fileNew)
        {
            if (!m_renameOps.ContainsKey(fileOld))
            {
                m_renameOps.Add(fileOld, fileNew);
            }
        }

        /// <summary>
        /// Replacements for the same parent path go into one list in the order added; duplicates
        /// are not filtered.
        /// </summary>
        public void AddReferenceReplace(string childOld, string childNew, PluginOperationNode parentNode)
        {
            List<ReferenceReplace> references;

            if (m_parentXrefReplace.ContainsKey(parentNode.LocalPath))
            {
                references = m_parentXrefReplace[parentNode.LocalPath];
                references.Add(new ReferenceReplace(childOld, childNew, parentNode));
            }
            else
            {
                List<ReferenceReplace> newReferences = new List<ReferenceReplace>();
                newReferences.Add(new ReferenceReplace(childOld, childNew, parentNode));
                m_parentXrefReplace.Add(parentNode.LocalPath, newReferences);
            }
        }

        /// <summary>
        /// Orders the parent paths so each comes after every other parent it references, directly
        /// or through others. An edge runs from a parent to a child only when the child's old path
        /// is itself a parent key; the closure loop then adds indirect edges, and the selection
        /// loop repeatedly takes the lowest-index unvisited node with no outgoing edge. Example: A
        /// references B and B references C, indexed 0, 1, 2; closure adds A to C, and the picks are
        /// C, then B, then A.
        /// </summary>
        private List<string> GetProcessingOrder()
        {
            //No cycles should be present as dependnecy graph is maintained at legacy vault and cycles are detected
            Dictionary<int, string> nametoIntMap = new Dictionary<int, string>();
            Dictionary<string, int> IntToNameMap = new Dictionary<string, int>();
            // Indexes follow the enumeration order of m_parentXrefReplace, which decides the order
            // among parents that do not depend on each other.
            int i = 0;
            foreach (var entry in m_parentXrefReplace)
            {
                string name = entry.Key;
                IntToNameMap.Add(name, i);
                nametoIntMap.Add(i, name);
                i++;
            }

            int size = nametoIntMap.Count;
            bool[,] graph = new bool[size, size];
            foreach (var entry in m_parentXrefReplace)
            {
                string parentFile = entry.Key;
                int pIndex = IntToNameMap[parentFile];
                List<ReferenceReplace> replaces = entry.Value;
                foreach (var replace in replaces)
                {
                    string child = replace.OldPath;
                    // Children that are not parents in this cache have no index, so they add no
                    // ordering constraint.
                    if (IntToNameMap.ContainsKey(child))//Ignore parent denpendncies
                    {
                        int childIdx = IntToNameMap[child];
                        graph[pIndex, childIdx] = true;
                    }
                }
            }
            //transitive closure
            for (int j = 0; j < size; j++)
            {
                //From all nodes
                for (int k = 0; k < size; k++)
                {
                    //to node k
                    if (graph[j, k])
                    {
                        // Copies the successors of each node k reachable from j into j's row.
                        for (int p = 0; p < size; p++)
                        {
                            //k to all nodes
                            if (graph[k, p])
                            {
                                //if there is a path j->k and k->p then add j->p
                                graph[j, p] = true;
                            }
                        }
                    }
                }
            }

            // visited marks nodes already output; a node that keeps an outgoing edge, as in a
            // cycle, is never output and so does not appear in the result.
            bool[] visited = new bool[size];
            List<string> list = new List<string>();
            int src = 0;

            for (src = 0; src < size; src++)
            {
                if (!visited[src])
                {
                    int c;
                    for (c = 0; c < size; c++)
                    {
                        if (graph[src, c])
                            break;
                    }

                    //Found Leaf Node
                    if (c == size)
                    {
                        string name = nametoIntMap[src];
                        list.Add(name);
                        // Clearing column src removes every edge into the chosen node, so parents
                        // that only pointed at it can become leaves.
                        for (int j = 0; j < size; j++)
                            graph[j, src] = false;
                        visited[src] = true;
                        // Setting src to -1 makes the loop increment restart the scan at 0, so the
                        // next pick is again the lowest-index leaf; the scan ends once a full pass
                        // finds none, which costs up to about n cubed checks for n parents.
                        src = -1;
                    }

                }
            }
            return list;
        }

        /// <summary>
        /// Runs the reference phase, then the plain renames. Returns false as soon as a drawing
        /// parent cannot be opened or has an unsupported version, or a child copy or plain rename
        /// fails; returns true only if the user cancelled during the plain renames, otherwise
        /// false. Results already added stay in renameResults on an early exit.
        /// </summary>
        public bool PerformRename(Request.Document.Currency.IProgressNotifier progressNotifier, out List<RenameResult> renameResults)
        {
            bool cancelledByUser = false;
            renameResults = new List<RenameResult>();
            int totalOps = m_renameOps.Count;
            DwgDatabase dwgDatabase = null;
            if (m_parentXrefReplace.Count > 0)
            {
                try
                {
                    IDictionaryEnumerator enumerator = m_parentXrefReplace.GetEnumerator();
                    //Find refs operation counts
                    totalOps = totalOps + m_parentXrefReplace.Count;

                    foreach (KeyValuePair<string, List<ReferenceReplace>> kvp in m_parentXrefReplace)
                    {
                        List<ReferenceReplace> replaces = kvp.Value;
                        totalOps = totalOps + replaces.Count;
                    }

                    // The progress total is one step per plain rename, one per parent and one per
                    // child replacement; for 2 renames and one parent with 3 replacements it is 2
                    // + 1 + 3 = 6, matching the IncrementProgress calls below.
                    progressNotifier.NumFiles = totalOps;

                    enumerator.Reset();
                    // Parents are handled children first, so a nested parent's file is updated
                    // before the parent that references it.
                    List<string> processingOrder = GetProcessingOrder();

                    foreach (string key in processingOrder)
                    {
                        List<ReferenceReplace> replaces = m_parentXrefReplace[key];
                        bool isProject = FixReferenceUtils.IsAceProjectFile(key);
                        bool isDwg = FixReferenceUtils.IsDwgFile(key);
                        bool isDgn = FixReferenceUtils.IsDgnFile(key);

                        progressNotifier.Status = RequestWrapper.FormatUserReadablePath(string.Format(Strings.renameProcessingFile, Path.GetFileName(key)), Path.DirectorySeparatorChar);

                        //Edit Project Files
                        AceCopyDesign.AceCDProject project = new AceCopyDesign.AceCDProject();
                        // Project parents collect operation nodes here: an UpdateProject node for
                        // the parent itself and an Overwrite node for each non-project child.
                        List<AceCopyDesign.AceOperationNode> updateNodes = new List<AceCopyDesign.AceOperationNode>();
                        if (isProject)
                        {
                            AceCopyDesign.AceOperationNode opNode = new AceCopyDesign.AceOperationNode(key, Path.GetFileName(key), Path.GetDirectoryName(key),
                            AceCopyDesign.AceOperationNode.FileOperationType.UpdateProject);
                            updateNodes.Add(opNode);

                        }
                        else if (isDwg || isDgn)
                        {
                            // A drawing parent that cannot be opened or has an unsupported version
                            // ends the whole operation with a failed result for that file, and the
                            // plain renames are not run.
                            try
                            {
                                dwgDatabase = new DwgDatabase(key);
                            }
                            catch (Exception)
                            {
                                
                                renameResults.Add(new AutocadRepairFileResult(key, false, Strings.renameCannotOpenFile));
                                return false;
                            }
                            if (!dwgDatabase.IsSupportedFileVersion())
                            {
                                renameResults.Add(new AutocadRepairFileResult(key, false, Strings.renameACADOldVersion));
                                return false;
                            }
                        }
                        //Handle xref,Images,GhostINfo
                        foreach (ReferenceReplace replace in replaces)
                        {
                            String oldChild = replace.OldPath.ToString();
                            String newChild = replace.NewPath.ToString();

                            progressNotifier.Status = RequestWrapper.FormatUserReadablePath(string.Format(Strings.renameRenamingFile,
                                Path.GetFileName(oldChild), Path.GetFileName(newChild)), Path.DirectorySeparatorChar);

                            RenameResult renameResult = null;
                            //If children is not there in m_children then only perform rename
                            if (!m_children.Contains(oldChild))
                            {
                                // A null result means the target already existed; it is not
                                // reported, not treated as a failure, and the child is still
                                // marked as done.
                                renameResult = RenameFile(oldChild, newChild);
                                if (renameResult != null)
                                    renameResults.Add(renameResult);

                                if ((renameResult != null) && (!renameResult.Success))
                                {
                                    // The open drawing is closed before the early return.
                                    if (dwgDatabase != null)
                                        dwgDatabase.Close();
                                    return false;
                                }
                                m_children.Add(oldChild);
                            }
                            //Handle Project
                            if (FixReferenceUtils.IsAceProjectFile(oldChild))
                            {
                                // When the child is itself a project file, ReplaceString swaps the
                                // child's old base name for its new one in the parent's file name,
                                // the parent is copied to that name, and the parents of this
                                // project get their child paths updated.
                                string oldName = Path.GetFileNameWithoutExtension(oldChild);
                                string newName = Path.GetFileNameWithoutExtension(replace.NewPath.ToString());
                                string parentFileName = Path.GetFileName(key);
                                string newParentFileName = Common.FileSystemRequest.ReplaceString(parentFileName, oldName, newName);
                                string newParent = key.Replace(parentFileName, newParentFileName);
                                progressNotifier.Status = RequestWrapper.FormatUserReadablePath(string.Format(Strings.renameRenamingFile,
                                    Path.GetFileName(key), Path.GetFileName(newParent)), Path.DirectorySeparatorChar);

                                //Rename the key project and update name in child dependencies
                                renameResult = RenameFile(key, newParent);
                                // The dependency update runs whenever RenameFile returned a
                                // result, including a failed one; it is skipped when the target
                                // already existed.
                                if (renameResult != null)
                                {
                                    renameResults.Add(renameResult);
                                    UpdateChildPathInParentDependencies(key);

                                }

                            }
                            else
                            {
                                String oldChildFullPath;
                                String newChildFullPath;

                                String parentDir = Path.GetDirectoryName(key);
                                string newRelPath = Utilities.FindRelativePath(parentDir, newChild);
                                string oldRelPath = Utilities.FindRelativePath(parentDir, oldChild);
                                if (isProject)
                                {
                                    string oldName = Path.GetFileNameWithoutExtension(oldChild);
                                    string newName = Path.GetFileNameWithoutExtension(newChild);

                                    // For a project parent, the child becomes an Overwrite node
                                    // carrying its new file name and folder.
                                    AceCopyDesign.AceOperationNode opNode = new AceCopyDesign.AceOperationNode(oldChild, Path.GetFileName(newChild), Path.GetDirectoryName(newChild),
                                    AceCopyDesign.AceOperationNode.FileOperationType.Overwrite);
                                    updateNodes.Add(opNode);
                                }
                                else if (isDwg || isDgn)
                                {
                                    // The old path is re-read from the parent's open database
                                    // through GetOldChildPathFromParent and passed with the new
                                    // path to NewRepairRelativePaths; the edit is written by Save
                                    // after all children are processed.
                                    oldChild = FixReferenceUtils.GetOldChildPathFromParent(dwgDatabase, string.Empty,
                                        oldChild);
                                    bool result = dwgDatabase.NewRepairRelativePaths(key, oldChild, newChild);
                                }
                            }

                            // One progress step per child replacement.
                            progressNotifier.IncrementProgress();
                        }
                        try
                        {
                            // After all children, a project parent gets its child dependency paths
                            // updated. If any rebuilt dependency lacks a RefId, a failed result
                            // listing those files one per line is added and the parent loop stops,
                            // skipping the remaining parents and this parent's progress step but
                            // not the plain renames.
                            if (isProject)
                            {
                                AceCopyDesign.AceOperationNode[] nodes = new AceCopyDesign.AceOperationNode[updateNodes.Count];
                                updateNodes.CopyTo(nodes);
                                UpdateChildPathInChildDependencies(key);
                                if (m_listOfFileMissingRefId.Count > 0)
                                {
                                    renameResults.Add(new AutocadRepairFileResult(key, false,
                                        string.Format(Strings.renameMissingRefIdError, string.Join("\r\n", m_listOfFileMissingRefId.ToArray()))));
                                    break;
                                }
                            }
                            else if (isDwg || isDgn)
                            {
                                // Save(false) writes the repaired references, and closing releases
                                // the drawing before the next parent opens its own.
                                dwgDatabase.Save(false); //Save Changes
                                dwgDatabase.Close();
                            }
                            // Other file types get no repair result, only their child copies.
                            if (isProject || isDwg || isDgn)
                            {
                                renameResults.Add(new AutocadRepairFileResult(key, true));
                            }
                        }
                        catch (Exception)
                        {
                            // A save or update failure is reported for this parent only, and the
                            // loop goes on to the next parent.
                            renameResults.Add(new AutocadRepairFileResult(key, false, Strings.acadFileSaveError));
                        }
                        progressNotifier.IncrementProgress();
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception ends the reference phase with a generic error result,
                    // after which the plain renames still run.
                    renameResults.Add(new AutocadRenameErrorResult(ex.Message));
                }
            }
            else
            {
                // With no parents, the total is just the plain rename count.
                progressNotifier.NumFiles = totalOps;
            }
            if (m_renameOps.Count > 0)
            {
                foreach (KeyValuePair<String, String> entry in m_renameOps)
                {
                    // Cancellation is checked only here, before each plain rename; stopping leaves
                    // the remaining renames undone and makes the method return true.
                    if (progressNotifier.CancellationPending)
                    {
                        cancelledByUser = true;
                        break;
                    }
                    String oldFile = entry.Key;
                    String newFile = entry.Value;
                    progressNotifier.Status = RequestWrapper.FormatUserReadablePath(string.Format(Strings.renameRenamingFile,
                        Path.GetFileName(oldFile), Path.GetFileName(newFile)), Path.DirectorySeparatorChar);

                    RenameResult renameResult = RenameFile(oldFile, newFile);
                    if (renameResult != null)
                        renameResults.Add(renameResult);

                    progressNotifier.IncrementProgress();

                    // The first failed plain rename stops the rest and returns false.
                    if ((renameResult != null) && (!renameResult.Success))
                    {
                        return false;
                    }
                }
            }
            return cancelledByUser;
        }

        /// <summary>
        /// Copies rather than moves, so the old file stays in place. Returns an error result when
        /// the source is missing, when FileInfo rejects the new path or when the copy throws, and a
        /// success result after a copy. It returns null when a file already exists at the new path,
        /// so an existing target is never overwritten.
        /// </summary>
        private RenameResult RenameFile(String fileNameOld, String fileNameNew)
        {

            FileInfo oldFile = new FileInfo(fileNameOld);
            //Old File does not exist
            if (!oldFile.Exists)
            {
                String message = String.Format(Connectivity.Explorer.ExtensionHandlerAutocad.Strings.renameFileNotExist, fileNameOld);
                return new AutocadRenameErrorResult(message);
            }
            FileInfo newFile;
            try
            {
                newFile = new FileInfo(fileNameNew);
            }
            catch (Exception e)
            {
                return new AutocadRenameErrorResult(e.Message);
            }
            if (!newFile.Exists)
            {
                AutocadRenameFileResult successResult = null;
                try
                {
                    File.Copy(fileNameOld, fileNameNew);
                    successResult = new AutocadRenameFileResult(fileNameOld, fileNameNew, true);
                }
                catch (Exception e)
                {
                    return new AutocadRenameErrorResult(e.Message);
                }
                return successResult;
               
                    
            }
           
            return null;

        }
        /// <summary>
        /// Rewrites the ChildPath of each Create-type child of opNode to its first parent folder
        /// plus its new file name, and pushes each change into the project file. It is all or
        /// nothing: if any rebuilt child lacks a RefId, its file version is recorded in
        /// m_listOfFileMissingRefId and no node or project entry is changed.
        /// </summary>
        private void UpdateChildPath(PluginOperationNode opNode)
        {
            // Create-type children whose file has no cached parent folders are gathered so their
            // folders can be fetched in one request, because ParentFolders[0] is read below.
            List<Services.Document.File> childMissingFolders = new List<Connectivity.Services.Document.File>();

            foreach (PluginVersionDependency childVer in opNode.ChildDependencies)
            {
                if (!childVer.OperationNode.FileVersion.File.HasCachedParentFolders)
                {
                    if (childVer.OperationNode.OperationType == PluginOperationNode.FileOperationType.Create)
                        childMissingFolders.Add(childVer.OperationNode.FileVersion.File);
                }
            }

            List<List<Services.Document.Folder>> listOfFolders = RequestWrapper.GetParentFoldersByFilesRequestWrapper(childMissingFolders);
            // The returned lists are matched to files by position, so they must come back in input
            // order.
            for (int i = 0; i < childMissingFolders.Count; ++i)
            {
                Services.Document.File file = childMissingFolders[i];
                List<Services.Document.Folder> folders = listOfFolders[i];
                file.ParentFolders = folders.ToArray();
            }

            // Cleared on each call, so the list holds only this node's children.
            m_listOfFileMissingRefId.Clear();
            List<PluginVersionDependency> newChildOperationNodes = new List<PluginVersionDependency>();

            //Update child path
            foreach (PluginVersionDependency childVer in opNode.ChildDependencies)
            {
                PluginVersionDependency pluginVersionDependency = childVer;

                //Update NewChildPath, OldPath will still have old refeence
                if (childVer.OperationNode.OperationType == PluginOperationNode.FileOperationType.Create)
                {
                    // Only children whose current path differs, ignoring case, from VirtualPath
                    // plus NewFileName are rebuilt; with a null VirtualPath the comparison uses
                    // the new file name alone. The new path is the first parent folder's FullName,
                    // a slash and the new name, so folder Projects/A with B.dwg gives
                    // Projects/A/B.dwg.
                    if (!string.Equals(childVer.ChildPath, childVer.OperationNode.VirtualPath?.ToString() + childVer.OperationNode.NewFileName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        pluginVersionDependency = new PluginVersionDependency(childVer.OperationNode,
                            childVer.ManualAdd, childVer.LinkType, childVer.RefId, childVer.PathChanged, childVer.OperationNode.FileVersion.File.ParentFolders[0].FullName + "/" + childVer.OperationNode.NewFileName);
                        newChildOperationNodes.Add(pluginVersionDependency);
                        if (string.IsNullOrEmpty(pluginVersionDependency.RefId))
                        {
                            m_listOfFileMissingRefId.Add(pluginVersionDependency.OperationNode.FileVersion.ToString());
                        }
                    }
                }
            }


            if (m_listOfFileMissingRefId.Count > 0)
                return;
            else
            {
                //Replace OperationNodes
                AceCopyDesign.AceCDProject project = new AceCopyDesign.AceCDProject();
                foreach (PluginVersionDependency childVer in newChildOperationNodes)
                {
                    // Each rebuilt dependency replaces the old child entry on opNode, and the
                    // project entry for its RefId is pointed at the child's new fully qualified
                    // path.
                    opNode.RemoveChildNode(childVer.OperationNode);
                    opNode.AddChild(childVer.OperationNode, childVer.ManualAdd, childVer.LinkType,
                        childVer.RefId, childVer.PathChanged, childVer.ChildPath);
                    //Update project file as well, it is Fire and Forget so placing this code after renameresult updates
                    project.UpdateProject(opNode.FullyQualifiedNewFile, childVer.RefId, childVer.OperationNode.FullyQualifiedNewFile);
                }

            }

        }

        /// <summary>
        /// Updates child paths on the parent node stored with each of this parent's replacements;
        /// the same node can be processed once per replacement.
        /// </summary>
        private void UpdateChildPathInChildDependencies(string parentFile)
        {
            List<ReferenceReplace> replacements = m_parentXrefReplace[parentFile];
            if (replacements == null)
            {
                return;
            }

            foreach (ReferenceReplace replace in replacements)
            {
                PluginOperationNode parentNode = replace.ParentNode;

                if (parentNode != null)
                    UpdateChildPath(parentNode);
            }
        }

        /// <summary>
        /// For a renamed project, updates child paths in every parent dependency of each
        /// replacement's parent node, so the files above the project receive its new name.
        /// </summary>
        private void UpdateChildPathInParentDependencies(string parentFile)
        {
            List<ReferenceReplace> replacements = m_parentXrefReplace[parentFile];
            if (replacements == null)
            {
                return;
            }

            foreach (ReferenceReplace replace in replacements)
            {
                foreach (PluginOperationNode parentNode in replace.ParentNode.ParentDependencies)
                {
                    PluginOperationNode parentOpNode = parentNode;

                    if (parentOpNode != null)
                        UpdateChildPath(parentOpNode);
                }
            }
        }
    }

    /// <summary>
    /// Immutable record of one child reference change: the child's old and new paths and the
    /// operation node of the file that references it.
    /// </summary>
    public class ReferenceReplace
    {
        private string m_oldPath;
        private string m_newPath;
        private PluginOperationNode m_parentNode;

        public ReferenceReplace(string oldPath, string newPath, PluginOperationNode parentNode)
        {
            m_oldPath = oldPath;
            m_newPath = newPath;
            m_parentNode = parentNode;
        }

        public string OldPath
        {
            get { return m_oldPath; }
        }

        public string NewPath
        {
            get { return m_newPath; }
        }

        public PluginOperationNode ParentNode
        {
            get { return m_parentNode; }
        }
    }
}
