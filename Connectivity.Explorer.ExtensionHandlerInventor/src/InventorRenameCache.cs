/*
 * Collects rename work in several maps and then carries it out against Inventor files through an
 * Apprentice instance. Callers first register data with the Add methods. PerformRename then orders
 * the parents so that a referenced parent is handled before the parents that reference it. For
 * each parent it opens the file under its project file and libraries, copies each child to its new
 * name, redirects the reference and saves redirection info to TempDir, and afterwards copies the
 * plain renames. UpdatePartNumber and UpdateFactoryFolders are separate passes that report their
 * outcomes as RenameResult entries.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Document;
using Connectivity.Request.Util.Apprentice;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Request.File;
using Connectivity.Services.Document;
using ReferenceFileCacheEntry = Autodesk.DataManagement.Client.ExtensionHandler.Inventor.ReferenceFileCacheEntry;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    /// <summary>
    /// Holds the state for one batch of renames; every map is filled by the public Add methods and
    /// only read by PerformRename, UpdatePartNumber and UpdateFactoryFolders.
    /// </summary>
    public class InventorRenameCache
    {
        /// <summary>
        /// Local temp working root. ReplaceReferencedFile swaps it for the working folder of "$"
        /// when matching references, and PerformRename passes it to SaveRedirectionInfo.
        /// </summary>
        string m_tempDir;
        public string TempDir
        {
            get
            {
                return m_tempDir;
            }
            set
            {
                m_tempDir = value;
            }
        }
        /// <summary>
        /// Project file name to (library label to LibraryReplace); within one project the first
        /// mapping registered for a label wins.
        /// </summary>
        Dictionary<string, Dictionary<string, LibraryReplace>> m_ipj2LibraryReplace = new Dictionary<string, Dictionary<string, LibraryReplace>>();
        /// <summary>
        /// Parent file to project file. Its keys are exactly the parents GetProcessingOrder can
        /// return; a null value makes PerformRename generate tmp.ipj in the parent's folder.
        /// </summary>
        Dictionary<string, string> m_parent2Ipj = new Dictionary<string, string>();
        /// <summary>
        /// Parent file to the child references to redirect in it; entries are appended without
        /// de-duplication.
        /// </summary>
        Dictionary<string, List<ReferenceReplace>> m_parent2ReferenceReplace = new Dictionary<string, List<ReferenceReplace>>();
        /// <summary>
        /// Old path to new path for plain copies done after the parent phase; the first new path
        /// registered for an old path wins.
        /// </summary>
        Dictionary<string, string> m_renameOps = new Dictionary<string, string>();
        /// <summary>
        /// Used only as a set of factory nodes; every value is string.Empty.
        /// </summary>
        Dictionary<PluginOperationNode, string> m_factories = new Dictionary<PluginOperationNode, string>();
        /// <summary>
        /// Member local path (case-sensitive key) to that member's factory node, read by
        /// IsFactoryAndMember.
        /// </summary>
        Dictionary<string, PluginOperationNode> m_memberFiles = new Dictionary<string, PluginOperationNode>();
        List<ReferenceReplace> m_updatePartNumberInfos = new List<ReferenceReplace>();

        public void AddUpdatePartNumberInfo(ReferenceReplace refReplace)
        {
            m_updatePartNumberInfos.Add(refReplace);
        }
        /// <summary>
        /// Registering the same node a second time is ignored, so UpdateFactoryFolders visits it
        /// once.
        /// </summary>
        public void AddFactory(PluginOperationNode opNode)
        {
            if (!m_factories.ContainsKey(opNode))
            {
                m_factories.Add(opNode, string.Empty);
            }
        }
        /// <summary>
        /// Keyed by the member's LocalPath; a second registration for the same path keeps the first
        /// factory.
        /// </summary>
        public void AddMember(PluginOperationNode opNode)
        {
            string member = opNode.LocalPath;
            if (!m_memberFiles.ContainsKey(member))
            {
                m_memberFiles.Add(member, opNode.Factory);
            }
        }
        /// <summary>
        /// Dictionary keys compare case-sensitively, but the project names compare ignoring case.
        /// For example, "a.iam" to "x.ipj" followed by "a.iam" to "X.IPJ" is accepted, while a
        /// later "a.iam" to "y.ipj" throws.
        /// </summary>
        public void AddProjectFileMapping(string parentFileName, string ipjName)
        {
            if (m_parent2Ipj.ContainsKey(parentFileName))
            {
                string existingReplace = m_parent2Ipj[parentFileName];
                if (String.Compare(existingReplace, ipjName, true) != 0)
                {
                    throw new Exception(string.Format(Strings.renameIpjFileNotUnique, parentFileName, m_parent2Ipj[parentFileName], ipjName));
                }
            }
            else
            {
                m_parent2Ipj.Add(parentFileName, ipjName);
            }
        }
        /// <summary>
        /// Creates the inner label map on the first mapping for a project; a repeated label under
        /// the same project keeps the earlier paths.
        /// </summary>
        public void AddLibraryMapping(string label, string path, string vaultPath, string ipjName)
        {
            if (m_ipj2LibraryReplace.ContainsKey(ipjName))
            {
                Dictionary<string, LibraryReplace> labelPathPairs = (Dictionary<string, LibraryReplace>) m_ipj2LibraryReplace[ipjName];
                if (!labelPathPairs.ContainsKey(label))
                {
                    labelPathPairs.Add(label, new LibraryReplace(label, path, vaultPath));
                }
            }
            else
            {
                Dictionary<string, LibraryReplace> labelPath = new Dictionary<string, LibraryReplace>();

                labelPath.Add(label, new LibraryReplace(label, path, vaultPath));
                m_ipj2LibraryReplace.Add(ipjName, labelPath);
            }
        }
        public void AddRename(string fileOld, string fileNew, bool updatePartNumber)
        {
            if (!m_renameOps.ContainsKey(fileOld))
            {
                m_renameOps.Add(fileOld, fileNew);
            }
        }
        /// <summary>
        /// Precondition: each parent given here must also be registered with AddProjectFileMapping,
        /// otherwise GetProcessingOrder throws KeyNotFoundException, which PerformRename records as
        /// an error result.
        /// </summary>
        public void AddReferenceReplace(string childOld, string childNew, string parent, bool updatePartNumber)
        {
            if (m_parent2ReferenceReplace.ContainsKey(parent))
            {
                List<ReferenceReplace> childPath = m_parent2ReferenceReplace[parent];
                childPath.Add(new ReferenceReplace(childOld, childNew, updatePartNumber));
            }
            else
            {
                List<ReferenceReplace> childPath = new List<ReferenceReplace>();
                childPath.Add(new ReferenceReplace(childOld, childNew, updatePartNumber));
                m_parent2ReferenceReplace.Add(parent, childPath);
            }
        }
        /// <summary>
        /// Copies rather than moves. It returns a failed result when the source is missing, the
        /// target path is invalid or the copy throws. It returns null when the target already
        /// exists, which callers read as nothing done.
        /// </summary>
        RenameResult RenameFile(string fileNameOld, string fileNameNew)
        {
            System.IO.FileInfo fileInfoOld = new System.IO.FileInfo(fileNameOld);
            System.IO.FileInfo fileInfoNew;

            if (!fileInfoOld.Exists)
            {
                string error = string.Format(Strings.renameFileNotExist, fileNameOld);
                return new InventorRenameErrorResult(error);
            }
            try
            {
                // The FileInfo constructor throws for malformed paths, so this turns such a path
                // into an error result instead of an exception.
                fileInfoNew = new System.IO.FileInfo(fileNameNew);
            }
            catch (Exception e)
            {
                return new InventorRenameErrorResult(e.Message);
            }
            if (!fileInfoNew.Exists)
            {
                InventorRenameFileResult operation = null;
                try
                {
                    // File.Copy without overwrite; the Exists check above has already handled an
                    // existing target.
                    System.IO.File.Copy(fileNameOld, fileNameNew);
                    operation = new InventorRenameFileResult(fileNameOld, fileNameNew, true);

                }
                catch (Exception e)
                {
                    return new InventorRenameErrorResult(e.Message);
                }
                return operation;
            }
            return null;
        }
        /// <summary>
        /// Walks the open document's reference cache and redirects the first entry whose key
        /// matches the old name. On a match it returns success or, if the redirect throws, a failed
        /// result carrying the exception message, which makes PerformRename stop. When nothing
        /// matches it still reports success.
        /// </summary>
        RenameResult ReplaceReferencedFile(Apprentice apprentice, string filenameOld, string filenameNew)
        {
            string ownerFilename = apprentice.DocFileName;
            Dictionary<string, ReferenceFileCacheEntry> refFileCache = apprentice.GetCacheReferencedFiles();
            System.Collections.IDictionaryEnumerator enm = (System.Collections.IDictionaryEnumerator) refFileCache.GetEnumerator();
            while (enm.MoveNext())
            {
                string rf = enm.Key.ToString();

                // We need to account for any search paths set by user. If this is the case, we will not be able to match
                // filenames right away. Instead we need to take TempDir and subsitute for the first portion of the vault path that
                // should be in search path
                Connectivity.Common.Vault.CurrentWorkingFolder cwf = Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance.CurrentWorkingFolder;
                // Working folder mapped to the vault root "$", used to rewrite temp paths into
                // search-path form for matching.
                string root = cwf.Retrieve(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, "$");
                string oldNameTemp = filenameOld;
                // Example: with TempDir "T" and old name "T\Parts\a.ipt", the prefix "T\" is
                // replaced by the root, giving root + "Parts\a.ipt"; names outside TempDir stay
                // unchanged.
                oldNameTemp = oldNameTemp.Replace(m_tempDir + System.IO.Path.DirectorySeparatorChar, root);
                bool matches = false;

                // Either the literal old name or its rewritten form may match, both compared
                // ignoring case.
                if (String.Compare(filenameOld, rf, true) == 0 ||
                    String.Compare(oldNameTemp, rf, true) == 0)
                {
                    matches = true;
                }
                if (matches)
                {
                    try
                    {
                        apprentice.SetCacheReferencedFileName(enm.Value as ReferenceFileCacheEntry, filenameNew);
                        return new InventorRenameReferenceReplaceResult(filenameOld, filenameNew, ownerFilename, true);
                    }
                    catch (Exception e)
                    {
                        InventorRenameReferenceReplaceResult operation = new InventorRenameReferenceReplaceResult(filenameOld, filenameNew, ownerFilename, false);
                        operation.CustomMessage = e.Message;
                        return operation;
                    }
                }
            }
            // No matching reference is not treated as an error.
            return new InventorRenameReferenceReplaceResult(filenameOld, filenameNew, ownerFilename, true);
        }
        /// <summary>
        /// This method creates an order by which files should be processed, which can't be handled simply via length
        /// since the length does not do what we need, we need to play with tree depth to deal with assembly, part cycles
        /// </summary>
        /// <returns></returns>
        List<string> GetProcessingOrder()
        {
            //mapping from parent index to parent
            Dictionary<int, string> reverseParents = new Dictionary<int, string>();

            //Mapping from parent to index
            Dictionary<string, int> indexParents = new Dictionary<string, int>();
            int index = 0;

            //step 1-> iterate over parents and create the mapping referred to above
            foreach (KeyValuePair<string, string> kv in m_parent2Ipj)
            {
                string parent = kv.Key;
                indexParents.Add(parent, index);
                reverseParents.Add(index, parent);
                index++;
            }
            // Only parents registered through AddProjectFileMapping get an index; every other file
            // is ignored by the ordering.
            int numParents = reverseParents.Count;

            //step 2, create a bool[,] matrix of the links between files: matrixDepend[parent, child] is true
            //if the parent references the child
            bool[,] matrixDepend = new bool[numParents, numParents];
            foreach (KeyValuePair<string, List<ReferenceReplace>> kv in m_parent2ReferenceReplace)
            {
                string parent = kv.Key;
                // Throws if this parent was never registered in m_parent2Ipj.
                int indexParent = indexParents[parent];
                List<ReferenceReplace> childs = kv.Value;
                foreach (ReferenceReplace rr in childs)
                {
                    string child = rr.OldPath;
                    // Children that are not themselves parents add no edge, since only
                    // parent-to-parent order matters.
                    if (indexParents.ContainsKey(child))
                    {
                        int indexChild = indexParents[child];
                        matrixDepend[indexParent, indexChild] = true;
                    }
                }
            }

            //step 3, we iterate over the matrix finding links, and for each link from a parent to a child we add
            //the links of the child to the parent, so indirect dependencies become direct ones
            for (int i = 0; i < numParents; i++)
            {
                for (int j = 0; j < numParents; j++)
                {
                    if (matrixDepend[i, j])
                    {
                        for (int k = 0; k < numParents; k++)
                        {
                            if (matrixDepend[j, k])
                            {
                                matrixDepend[i, k] = true;
                            }
                        }
                    }
                }
            }
            // Marks parents already emitted, so that restarting the scan does not add them twice.
            bool[] freeIndicator = new bool[numParents];
            List<string> retVal = new List<string>();
            // Worked example: parents A, B and C with A referencing B and B referencing C give
            // links A-B, B-C and, after step 3, A-C. C is emitted first and its column is cleared,
            // then B, then A, so the order is C, B, A.
            for (int i = 0; i < numParents; i++)
            {
                if (!freeIndicator[i])
                {
                    int k = 0;
                    //scan row to determine if link exists, if it does, we cannot add this node right now
                    for (k = 0; k < numParents; k++)
                    {
                        if (matrixDepend[i, k])
                        {
                            break;
                        }
                    }
                    //if no links exist then we can claim this node, therefore we clear its column (removing all links to it)
                    if (k == numParents)
                    {
                        string candidate = reverseParents[i];
                        retVal.Add(candidate);
                        //this zeros the column index
                        for (int j = 0; j < numParents; j++)
                        {
                            matrixDepend[j, i] = false;
                        }
                        freeIndicator[i] = true;
                        // Set to -1 so that the loop increment restarts the scan at 0, because
                        // clearing this column may free earlier rows.
                        i = -1;
                    }
                }
            }
            
            return retVal;
        }
        /// <summary>
        /// Returns path\tmp.ipj and creates it only if it is absent; an existing tmp.ipj is reused
        /// as it is, whatever it contains.
        /// </summary>
        string GetTempProjectFileName(string path)
        {
            string tempProjectPath = path + System.IO.Path.DirectorySeparatorChar + "tmp.ipj";

            System.IO.FileInfo tempProjectFile = new System.IO.FileInfo(tempProjectPath);
            if (!tempProjectFile.Exists)
            {
                char[] nl = { '\r' };

                System.IO.StreamWriter sw = new System.IO.StreamWriter(tempProjectPath);
                // The resource text takes '\r' as its {0} placeholder and is then split on '\r',
                // so each piece is written with WriteLine's own line ending.
                string[] fileLines = string.Format(Strings.renameLibraryAssemblyProjectFileContents, nl[0]).Split(nl);
                foreach (string line in fileLines)
                {
                    sw.WriteLine(line);
                }
                sw.Close();
            }
            return tempProjectPath;
        }
        /// <summary>
        /// For each recorded replacement it sends an AddOnly metadata update for the new path, with
        /// its file name minus extension as the value; for example "...\Bracket-02.ipt" gives
        /// "Bracket-02". A request with a null Result adds no entry; otherwise a success or failure
        /// entry is appended to the caller's list.
        /// </summary>
        public void UpdatePartNumber(ref List<RenameResult> renameResults)
        {
            if (m_updatePartNumberInfos.Count > 0)
            {
                foreach (ReferenceReplace refReplace in m_updatePartNumberInfos)
                {
                    string newFileNoExt = System.IO.Path.GetFileNameWithoutExtension(refReplace.NewPath);
                    UpdateFileMetadata request = new UpdateFileMetadata(Application.VaultBase.ConnectionManager.Instance.Connection, Connectivity.Request.Document.Internal.Utils.PropertyUpdateMode.AddOnly, refReplace.NewPath, newFileNoExt);

                    Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

                    if (request.Result != null)
                    {
                        if (request.Result.ResultEnum == Connectivity.ContentSourceProperties.Currency.ResultEnum.SUCCESS)
                        {
                            InventorUpdatePartNumberResult operation = new InventorUpdatePartNumberResult(refReplace.NewPath, true);
                            renameResults.Add(operation);
                        }
                        else
                        {
                            InventorUpdatePartNumberResult operation = new InventorUpdatePartNumberResult(refReplace.NewPath, false);
                            renameResults.Add(operation);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns true only when cancellation was seen in the parent phase; normal completion and
        /// failures both return false, so callers must check the Success flags in renameResults.
        /// mapProjectNodeUsed records, for each child old path handled, the project file in effect.
        /// </summary>
        public bool PerformRename(IProgressNotifier progressNotifier,  out List<RenameResult> renameResults, out Dictionary<string,string> mapProjectNodeUsed)
        {
            bool userCancelled = false;
            mapProjectNodeUsed = new Dictionary<string,string>();
            // The using block disposes the Apprentice on every exit, including the early returns
            // below.
            using (Apprentice apprentice = new Apprentice())
            {
                renameResults = new List<RenameResult>();

                // Progress total is plain renames + ordered parents + their child replacements;
                // for example, 2 renames and 3 parents holding 4 children in all give 9, matching
                // the IncrementProgress calls below.
                int numFiles = m_renameOps.Count;
                if (m_parent2Ipj.Count > 0)
                {
                    try
                    {
                        List<string> processingOrder = GetProcessingOrder();
                        numFiles += processingOrder.Count;
                        foreach (string parent in processingOrder)
                        {
                            // This first pass over the order only counts work, so NumFiles is set
                            // before any file is touched.
                            List<ReferenceReplace> refreplace = (m_parent2ReferenceReplace.ContainsKey(parent))
                                ? (List<ReferenceReplace>) m_parent2ReferenceReplace[parent]
                                : null;
                            if (refreplace != null)
                            {
                                numFiles += refreplace.Count;
                            }
                        }
                        progressNotifier.NumFiles = numFiles;
                        foreach (string parent in processingOrder)
                        {
                            if (progressNotifier.CancellationPending)
                            {
                                userCancelled = true;
                                break;
                            }
                            progressNotifier.Status = RequestWrapper.FormatUserReadablePath(string.Format(Strings.renameProcessingFile, System.IO.Path.GetFileName(parent)), System.IO.Path.DirectorySeparatorChar);
                            
                            //guaranteed to find this parent
                            string projectName = m_parent2Ipj[parent];
                            
                            // A parent path without a directory separator makes Substring throw;
                            // the outer catch records that as an error result.
                            if (projectName == null)
                            {
                                string path = parent.Substring(0, parent.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                                projectName = GetTempProjectFileName(path);
                            }
                            apprentice.ProjectFile = projectName;

                            // The lookup uses the effective project name, so a generated tmp.ipj
                            // only gets libraries registered under that exact path
                            // (case-sensitive).
                            if ( m_ipj2LibraryReplace.ContainsKey(projectName))
                            {
                                Dictionary<string,LibraryReplace> labelPaths = (Dictionary<string,LibraryReplace>) m_ipj2LibraryReplace[projectName];
                                if ( labelPaths != null)
                                {
                                    foreach(KeyValuePair<string, LibraryReplace> kvLabel in labelPaths)
                                    {
                                        LibraryReplace lr = kvLabel.Value;
                                        apprentice.SetLibrary(lr.Label, lr.Path, lr.VaultPath);
                                    }
                                }
                            }

                            // A parent that cannot be opened, or that needs migration, ends the
                            // whole run with false; the results gathered so far are kept.
                            if ( !OpenApprenticeDoc(apprentice, parent, renameResults))
                            {
                                return false;
                            }
                            List<ReferenceReplace> refreplace = (m_parent2ReferenceReplace.ContainsKey(parent))
                                ? (List<ReferenceReplace>) m_parent2ReferenceReplace[parent]
                                : null;
                            // A parent without replacements is only opened and closed and counts
                            // as one progress step.
                            if ( refreplace == null)
                            {
                                apprentice.CloseDoc();
                                progressNotifier.IncrementProgress();
                            }
                            else
                            {
                                foreach (ReferenceReplace child in refreplace)
                                {
                                    if (progressNotifier.CancellationPending)
                                    {
                                        userCancelled = true;
                                        break;
                                    }
                                    progressNotifier.Status = RequestWrapper.FormatUserReadablePath(string.Format(Strings.renameRenamingFile, System.IO.Path.GetFileName(child.OldPath), System.IO.Path.GetFileName(child.NewPath)), System.IO.Path.DirectorySeparatorChar);
                                    // The child is copied before its reference is redirected; a
                                    // null result means the target already existed and the
                                    // redirect still goes ahead.
                                    RenameResult fileMove = RenameFile(child.OldPath, child.NewPath);

                                    //failed file move, get outta Dodge
                                    if (fileMove != null && !fileMove.Success)
                                    {
                                        renameResults.Add(fileMove);
                                        return false;
                                    }
                                    //remember which filename mapped to which ipj for operations later
                                    mapProjectNodeUsed[child.OldPath] = projectName;

                                    RenameResult refReplace=null;
                                    // When this parent is the registered factory of the child, the
                                    // factory table is updated by bare file names instead of
                                    // redirecting a cache entry.
                                    if(IsFactoryAndMember(parent, child.OldPath))
                                    {
                                        refReplace = UpdateFactoryTable(apprentice, System.IO.Path.GetFileName(child.OldPath), System.IO.Path.GetFileName(child.NewPath));
                                    }
                                    else
                                    {
                                        refReplace = ReplaceReferencedFile(apprentice, child.OldPath, child.NewPath);
                                    }

                                    // The reference result goes before the copy result, and the
                                    // copy result is dropped when the redirect failed.
                                    if (refReplace != null)
                                    {
                                        renameResults.Add(refReplace);
                                    }
                                    if (fileMove != null)
                                    {
                                        if (refReplace == null || refReplace.Success)
                                        {
                                            renameResults.Add(fileMove);
                                        }
                                    }
                                    //if the reference replacement failed we stop here
                                    if (refReplace != null && !refReplace.Success)
                                    {
                                        return false;
                                    }
                                    progressNotifier.IncrementProgress();
                                }

                                // Runs after all children or after a cancel break. A save failure
                                // is only recorded, and processing continues with the next parent.
                                try
                                {
                                    apprentice.SaveRedirectionInfo(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, TempDir);
                                    apprentice.CloseDoc();
                                    InventorRepairFileResult operation = new InventorRepairFileResult(parent, true);
                                    renameResults.Add(operation);
                                }
                                catch (Exception e)
                                {
                                    renameResults.Add( new InventorRepairFileResult(parent, false, Strings.renameFileSaveError + " " + e.Message));
                                }
                                progressNotifier.IncrementProgress();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        renameResults.Add( new InventorRenameErrorResult(ex.Message));
                    }
                }
                else
                {
                    progressNotifier.NumFiles = numFiles;
                }

                // Plain renames run after every parent has been repaired; the first failed copy
                // ends the run with false.
                foreach (KeyValuePair<string,string> fileOld_FileNew in m_renameOps)
                {
                    string fileOld = fileOld_FileNew.Key;
                    string fileNew = fileOld_FileNew.Value;
                    if (progressNotifier.CancellationPending)
                    {
                        // Cancellation here adds a failed result with empty paths as a marker but
                        // leaves userCancelled unchanged.
                        renameResults.Add(new RenameResult(string.Empty, string.Empty, false));
                        break;
                    }
                    progressNotifier.Status = RequestWrapper.FormatUserReadablePath(string.Format(Strings.renameRenamingFile, System.IO.Path.GetFileName(fileOld), System.IO.Path.GetFileName(fileNew)), System.IO.Path.DirectorySeparatorChar);

                    // A null result (target already existed) adds no entry, but progress is still
                    // advanced.
                    RenameResult rr = RenameFile(fileOld, fileNew);
                    if (rr != null)
                    {
                        renameResults.Add(rr);
                    }
                    progressNotifier.IncrementProgress();
                    if (rr != null && !rr.Success)
                    {
                        return false;
                    }
                }
            }
            return userCancelled;
        }

        /// <summary>
        /// The member is looked up by its exact path, and its factory's LocalPath is compared with
        /// factoryFile ignoring case; an unregistered member gives false.
        /// </summary>
        public bool IsFactoryAndMember(string factoryFile, string memberFile)
        {
            string key = memberFile;
            if (m_memberFiles.ContainsKey(key))
            {
                PluginOperationNode opNode = m_memberFiles[key];

                return (String.Compare(opNode.LocalPath, factoryFile, true) == 0);
            }
            return false;
        }

        /// <summary>
        /// For each factory given a new file name, it renames the vault folder named after the old
        /// file name to the new one. For example, "Bolt.ipt" to "Screw.ipt" renames folder "Bolt"
        /// under VirtualPath to "Screw". A failed folder lookup is swallowed and adds no result.
        /// </summary>
        public List<RenameResult> UpdateFactoryFolders()
        {
            List<RenameResult> operations = new List<RenameResult>();

            foreach (PluginOperationNode opNode in (m_factories.Keys as Dictionary<PluginOperationNode,string>.KeyCollection))
            {
                // only rename the folder if the factory got a new file name
                if (opNode.NewFileName.Length > 0)
                {
                    string newFolderName = System.IO.Path.GetFileNameWithoutExtension(opNode.NewFileName);
                    string oldFolderName = System.IO.Path.GetFileNameWithoutExtension(opNode.OriginalFileName);
                    Folder folder = null;
                    try
                    {
                        folder = RequestWrapper.GetFolderByPathRequestWrapper(opNode.VirtualPath.AddFolderToPath(oldFolderName).FolderPathWithoutEndDelimeter());
                    }
                    catch (Exception)
                    { }
                    if (folder != null)
                    {
                        // Reports the folder's stored name rather than the one derived from
                        // OriginalFileName.
                        oldFolderName = folder.Name;

                        if (SimpleRenameFolderCommand.DoRename(folder, newFolderName, true))
                        {
                            operations.Add(new InventorRenameFolderResult(oldFolderName, newFolderName, true));
                        }
                        else
                        {
                            operations.Add(new InventorRenameFolderResult(oldFolderName, newFolderName, false));
                        }
                    }
                }
            }
            return operations;
        }

        /// <summary>
        /// Returns null on success (a null or empty error string), which PerformRename treats as
        /// success when deciding whether to keep the copy result.
        /// </summary>
        private RenameResult UpdateFactoryTable(Apprentice apprentice, string oldMemberName, string newMemberName)
        {
            RenameResult result = null;
            string error = apprentice.UpdateMemberName(oldMemberName, newMemberName);
            if (error != null && error.Length > 0)
            {
                result = new UpdateMemberNameRenameResult(oldMemberName, newMemberName, error);
            }
            return result;
        }
        /// <summary>
        /// A null DocFileName after OpenDoc is taken as an open failure. Either failure adds a
        /// failed repair result and returns false.
        /// </summary>
        bool OpenApprenticeDoc(Apprentice apprentice, string file, List<RenameResult> renameResults)
        {
            apprentice.OpenDoc(file);
            if (apprentice.DocFileName == null)
            {
                renameResults.Add( new InventorRepairFileResult(file, false, Strings.renameCannotOpenFile));
                return false;
            }
            if (apprentice.DocNeedsMigrating)
            {
                renameResults.Add( new InventorRepairFileResult(file, false, Strings.renameFileNeedsToBeMigrated));
                return false;
            }
            return true;
        }
    }
}
