#region "NameSpaces"
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Common.Internal.Utils;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Runtime;
using Connectivity.Request.Util.Apprentice;
using Connectivity.Request.Vault;
using CurrentWorkingFolder = Connectivity.Common.Vault.CurrentWorkingFolder;
using VFolder = Connectivity.Request.Document.Currency.VirtualFolder;
using FolderUtils = Connectivity.Request.Document.Shared.Utils.FolderUtils;
using FileUtils = Connectivity.Request.Document.Shared.Utils.FileUtils;
using CommonFolderUtils = Connectivity.Request.Common.Internal.Utils.FolderUtils;
using CommonFileUtils = Connectivity.Request.Common.Internal.Utils.FileUtils;
using Apprentice = Connectivity.Request.Util.Apprentice;
using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Internal;
using FileSystemUtils = Autodesk.DataManagement.Client.Framework.Internal.FileSystemUtils;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
#endregion

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    #region "Internal use Class"

    /// <summary>
    /// Helper methods that update project library paths and file references when Inventor files are copied.
    /// </summary>
    #endregion

    internal class FixReferenceUtils
    {

        public const string INVENTOR_LINK_TYPE = "INVENTOR";
        public const string ACAD_LINK_TYPE = "AutoCAD";

        private CommonFileUtils m_fileUtils = null;
        private RequestContext m_reqContext = null;

        private readonly string[] m_inventorExtensions = new string[] { ".iam", ".ipn", ".ipt", ".idw", ".dwg" };

        /// <summary>
        /// Initializes a new instance of the FixReferenceUtils class
        /// </summary>
        public FixReferenceUtils(RequestContext reqContext)
        {
            m_reqContext = reqContext;
            m_fileUtils = new CommonFileUtils(reqContext);
        }

        /// <summary>
        /// Determines if we believe we're dealing with an Inventor Project File
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        /// <returns>Whether the file is a project file</returns>
        public bool IsProjectFile(string fileName)
        {
            if (m_fileUtils.HasExtension(fileName, ".ipj"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Updates project library paths in Inventor model
        /// </summary>
        /// <param name="projLocalPath">the full path to the project file being copied</param>
        /// <returns>An error message if a library lies in the workspace, otherwise an empty string.</returns>
        public string UpdateProjectLibraryPaths(string projLocalPath, Dictionary<string, string> virtToLocalPathMap)
        {
            string libErrMessage = string.Empty;
            using (Apprentice.Apprentice apprentice = new Apprentice.Apprentice())
            {
                apprentice.ProjectFile = projLocalPath;
                string workspacePath = apprentice.Workspace;
                // The trailing separator keeps a sibling folder such as "c:\ws2\lib" from matching
                // a workspace of "c:\ws" in the StartsWith test below.
                string wsPath = workspacePath + Path.DirectorySeparatorChar;

                int num = 0;
                string[] names = new string[0];
                string[] paths = new string[0];
                string[] vaults = new string[0];
                // The second array receives the library entries that are passed one by one to
                // GetLibraryVault, so names[i] ends up as the Vault path prefix of library i.
                apprentice.Libraries(out num, ref paths, ref vaults);
                names = new string[num];
                for (int i = 0; i < num; i++)
                {
                    string path = paths[i];
                    names[i] = apprentice.GetLibraryVault(path);
                }

                //
                // The project object can only retain one path per library, but
                // we want to account for any libraries that have more than one
                // path cached in Vault.  We want to be able to find the correct library
                // base on paths retrived from Vault.
                //
                foreach (KeyValuePair<string, string> pair in virtToLocalPathMap)
                {
                    string key = pair.Key;
                    int foundIndex = -1;
                    int longestMatchedLength = 0;
                    for (int i = 0; i < num; i++)
                    {
                        // Both sides are lowercased so the prefix test ignores case, matching the
                        // lowercased keys built by the caller.
                        string name = names[i].ToLower();
                        string vaultPath = key.ToLower();
                        int nameLen = name.Length;
                        int vaultPathLen = vaultPath.Length;
                        // This is a longest-prefix match: with library Vault paths "$/lib" and
                        // "$/lib/sub" and a key of "$/lib/sub/a.ipt", the second wins with length
                        // 9, so nested libraries map to the most specific one.
                        if ((nameLen > longestMatchedLength) && (vaultPathLen >= nameLen) && (vaultPath.Substring(0, nameLen) == name))
                        {
                            longestMatchedLength = nameLen;
                            foundIndex = i;
                        }
                    }
                    if (foundIndex != -1)
                    {
                        string localPath = pair.Value.ToLower();
                        // The matched prefix is cut from the original key, so its length equals
                        // longestMatchedLength.
                        string baseVaultPath = key.Substring(0, longestMatchedLength).ToLower();
                        string libPath = string.Empty; // this is the local disk path to the library base, if any is found

                        //
                        // Vault should give us the path with forward slashes (restore, results), but that won't
                        // be the case if we're reading from cached data, from checkout information for instanced,
                        // for example.
                        //
                        baseVaultPath = baseVaultPath.Substring(2).Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

                        //
                        // It's possible we have multiple instanced copies of Vault folders in different workspaces
                        // We want to get the path to the base folder on disk so we can determine if its in the workspace
                        // or not.
                        //
                        int folderIndex = localPath.LastIndexOf(baseVaultPath + Path.DirectorySeparatorChar);
                        if (folderIndex != -1)
                            libPath = localPath.Substring(0, folderIndex + baseVaultPath.Length);

                        //
                        // If there is no local path found then we won't have any file above the Vault root
                        // folder to account for, so we'll retain the Vault path.  If the local path is located
                        // inside the current workspace then we're retaining the Vault path, because the path
                        // has already been updated by Vault.  Otherwise, we found a path somewhere else on the system
                        // and so we want to manage that path.
                        //
                        if (string.IsNullOrEmpty(libPath) || (libPath.StartsWith(wsPath, StringComparison.CurrentCultureIgnoreCase)))
                        {
                            libErrMessage = string.Format(Resource.LibraryInWorkspace, paths[foundIndex]);
                            break;
                        }

                        //
                        // Otherwise we have a library that exists "above" the Vault root so we need to manage that
                        // library instead of the one that will be copied below.
                        //
                        else
                            apprentice.SetLibrary(paths[foundIndex], libPath, names[foundIndex]);
                    }
                }
            }
            return libErrMessage;
        }

        /// <summary>
        /// Sets up the fix reference replacement map to update dependencies and file paths later, during the UpdateReferences call.
        /// </summary>
        /// <param name="rContext">The request context</param>
        /// <param name="iProgressNotifier">The progress notifier for this request</param>
        /// <param name="oldRefMap">Queue of Vault paths to files being copied and their old references that point to any file being copied</param>
        /// <param name="opNodes">List of all file operation nodes</param>
        /// <param name="results">A list of the status result for this request</param>
        /// <returns>Whether request cancelled or not</returns>
        public bool SetupReferenceReplacements(RequestContext rContext, IProgressNotifier iProgressNotifier, Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>> oldRefMap, List<PluginOperationNode> opNodes, List<PluginStatus> results, PluginOperationNode projectNode)
        {
            VaultRequestEventArgs args = rContext.RequestArgs as VaultRequestEventArgs;
            bool cancelCopy = false;

            //Dictionary for storing virtual file path to local file path mapping.
            Dictionary<string, string> virtToLocalPathMap = new Dictionary<string, string>();

            foreach (PluginOperationNode opNode in opNodes)
            {
                // Keys and values are lowercased. When two nodes share a virtual path, the first
                // one in opNodes wins.
                string virtPath = opNode.OrigVirtualPath.ToString().ToLower();
                if (!virtToLocalPathMap.ContainsKey(virtPath))
                    virtToLocalPathMap.Add(virtPath, opNode.LocalPath.ToLower());
            }

            // This must run before the libraries below are repointed to the temporary root,
            // because it reads the library entries as they stand in the project file.
            string libErrorMessage = UpdateProjectLibraryPaths(projectNode.LocalPath, virtToLocalPathMap);

            // Process the libraries
            using (Apprentice.Apprentice apprentice = new Apprentice.Apprentice())
            {
                apprentice.ProjectFile = projectNode.LocalPath;
                int num = 0;
                string[] names = new string[0];
                string[] paths = new string[0];
                apprentice.Libraries(out num, ref names, ref paths);
                for (int i = 0; i < num; i++)
                {
                    // Only libraries with a Vault path are repointed. The temp path is built by
                    // replacing "$" in that Vault path with the node's local root.
                    string path = apprentice.GetLibraryVault(names[i]);
                    if(!string.IsNullOrEmpty(path))
                        apprentice.SetLibrary(names[i], GetLibTempPath(projectNode.LocalRootDir, path), path);
                }
                if (libErrorMessage != string.Empty)
                {
                    results.Add(new PluginStatus(Path.GetFileName(apprentice.ProjectFile), PluginStatus.PluginStatusCode.Error, libErrorMessage));
                }				
                // Nothing above sets cancelCopy, so this block always runs; cancellation is
                // checked per root node inside the loop.
                if (cancelCopy == false)
                {
                    // set up dictionary to contain old file path -> new file path entries
                    List<string> extensionFilter = new List<string>(m_inventorExtensions);
                    foreach (PluginOperationNode rootNode in opNodes)
                    {
                        if (iProgressNotifier.CancellationPending)
                        {
                            cancelCopy = true;
                            break;
                        }
                        iProgressNotifier.IncrementProgress();

                        // don't get references for root nodes that don't support referencing
                        if ((rootNode.OperationType == PluginOperationNode.FileOperationType.Add && !CheckAllChildrenForOperation(rootNode, PluginOperationNode.FileOperationType.Add))
                            || rootNode.OperationType == PluginOperationNode.FileOperationType.Copy
                            || rootNode.OperationType == PluginOperationNode.FileOperationType.Mirror)
                        {
                            // Get cache for root node 
                            CommonFolderUtils utils = new CommonFolderUtils(rContext);
                            string newStatusMessage = string.Format(Resource.copyGetReferencesLabel, rootNode.OriginalFileName);
                            iProgressNotifier.Status = utils.FormatUserReadablePath(newStatusMessage, Path.DirectorySeparatorChar);

                            // Skip files that we're not updating (such as .dwg files that are not actually inventor drawing
                            if (this.m_fileUtils.HasExtension(rootNode.LocalPath, extensionFilter.ToArray()))
                            {
                                // A .dwg passes only when Apprentice reports it as an Inventor
                                // drawing. This check opens a separate Apprentice instance for
                                // each file.
                                if (this.m_fileUtils.HasExtension(rootNode.LocalPath, ".dwg") == false || IsInventorDWG(rootNode.LocalPath))
                                {
                                    Dictionary<string, ReferenceFileCacheEntry> cachedReferences = new Dictionary<string, ReferenceFileCacheEntry>();
                                    PluginStatus pluginStatus = OpenApprenticeDoc(apprentice, rootNode.LocalPath);
                                    // If the document fails to open, cachedReferences stays empty.
                                    // Every node then goes through the fallback path below, which
                                    // finds nothing.
                                    if (pluginStatus == null || pluginStatus.Success)
                                    {
                                        cachedReferences = apprentice.GetCacheReferencedFiles();
                                        apprentice.CloseDoc();
                                    }
                                    else
                                        results.Add(pluginStatus);

                                    // The physical path of "$" is looked up lazily, at most once
                                    // per root node, and only when a direct lookup misses.
                                    string rootVaultRoot = String.Empty;


                                    // Load all the references for the selected root node and set the associated values to be replaced for the later calll to UpdateReferences
                                    foreach (PluginOperationNode opNode in opNodes)
                                    {
                                        // The cache is keyed by lowercased local path, so the
                                        // lookup lowercases too.
                                        if (cachedReferences.ContainsKey(opNode.LocalPath.ToLower()))
                                        {
                                            // A node may be referenced by several roots. The list
                                            // collects each distinct cache entry once, in the
                                            // order found.
                                            if (!oldRefMap.ContainsKey(opNode))
                                            {
                                                oldRefMap[opNode] = new List<ReferenceFileCacheEntry>();
                                                oldRefMap[opNode].Add(cachedReferences[opNode.LocalPath.ToLower()]);
                                            }
                                            else if (!oldRefMap[opNode].Contains(cachedReferences[opNode.LocalPath.ToLower()]))
                                            {
                                                oldRefMap[opNode].Add(cachedReferences[opNode.LocalPath.ToLower()]);
                                            }
                                        }
                                        else
                                        {
                                            //if ($ was not found) && (it is possible the cache contains a link to a file in the workspace directly instead of accross the $/ boundary)
                                            //in this case, we need to find the associated reference
                                            if (string.IsNullOrEmpty(rootVaultRoot))
                                                rootVaultRoot = CurrentWorkingFolder.Instance.RetrievePhysicalPath(args.VDFConnection, "$");
                                            // This rewrites the node's path from the temporary
                                            // root to the working folder: with LocalRootDir
                                            // "c:\tmp", rootVaultRoot "d:\ws\" and LocalPath
                                            // "c:\tmp\a\b.ipt" the result is "d:\ws\a\b.ipt".
                                            string workspaceOPRelativePath = opNode.LocalPath.Replace(opNode.LocalRootDir + Path.DirectorySeparatorChar, rootVaultRoot);
                                            foreach (KeyValuePair<string, ReferenceFileCacheEntry> kvp in cachedReferences)
                                            {
                                                // A match may be on the cache key or on the entry's
                                                // last recorded location, both compared without
                                                // regard to case.
                                                if (string.Compare(kvp.Key, workspaceOPRelativePath, true) == 0 || string.Compare(kvp.Value.LastLocation, workspaceOPRelativePath, true) == 0)
                                                {
                                                    if (!oldRefMap.ContainsKey(opNode))
                                                    {
                                                        oldRefMap[opNode] = new List<ReferenceFileCacheEntry>();
                                                        // The entry is looked up again through
                                                        // kvp.Key.ToLower(), so it depends on the cache keys
                                                        // already being lowercase.
                                                        oldRefMap[opNode].Add(cachedReferences[kvp.Key.ToLower()]);
                                                    }
                                                    else if (!oldRefMap[opNode].Contains(cachedReferences[kvp.Key.ToLower()]))
                                                    {
                                                        oldRefMap[opNode].Add(cachedReferences[kvp.Key.ToLower()]);
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            return cancelCopy;
        }

        /// <summary>
        /// Filters all children that have link type other then Inventor link type. 
        /// </summary>
        /// <param name="children">List of child dependencies.</param>
        /// <returns>List of children which have link type as Inventor link type.</returns>
        public List<PluginVersionDependency> FilterChildrenOnInventorLink(List<PluginVersionDependency> children)
        {
            List<PluginVersionDependency> childrenList = new List<PluginVersionDependency>();
            if (children != null)
            {
                foreach (PluginVersionDependency child in children)
                {
                    // A child with no link type is treated as an Inventor link and kept. AutoCAD
                    // and any other type are dropped. A null input gives an empty list.
                    if (string.IsNullOrEmpty(child.LinkType) || child.LinkType == INVENTOR_LINK_TYPE)
                    {
                        childrenList.Add(child);
                    }
                }
            }
            return childrenList;
        }


        /// <summary>
        /// Updates all project file for comprehensive copy
        /// </summary>
        /// <param name="iProgressNotifier">The progress notifier for this request.</param>
        /// <param name="opNodes">List of all file operation nodes.</param>
        /// <param name="copyResults">A list of the status result for this request.</param>
        /// <returns>Whether request cancelled or not</returns>
        public bool UpdateAllProjectReferences(IProgressNotifier iProgressNotifier, List<PluginOperationNode> opNodes, List<PluginStatus> copyResults)
        {
            bool cancelCopy = false;

            using (Apprentice.Apprentice apprentice = new Apprentice.Apprentice())
            {
                foreach (PluginOperationNode opNode in opNodes)
                {
                    if (iProgressNotifier.CancellationPending)
                    {
                        cancelCopy = true;
                        break;
                    }

                    iProgressNotifier.IncrementProgress();

                    // Only mirrored project files get their Vault folder rewritten. Other nodes
                    // only advance the progress.
                    if (IsProjectFile(opNode.FileVersion.Name) && opNode.OperationType == PluginOperationNode.FileOperationType.Mirror)
                    {
                        apprentice.ProjectFile = opNode.FullyQualifiedNewFile;
                        string vaultProjectFolder = apprentice.GetProjectVaultFolder();

                        string newVPath = opNode.NewVirtualPath;
                        // The file name is cut at the last '/', so "$/Designs/A/proj.ipj" becomes
                        // "$/Designs/A". A path without '/' would make LastIndexOf return -1 and
                        // Substring throw.
                        newVPath = newVPath.Substring(0, opNode.NewVirtualPath.LastIndexOf(Path.AltDirectorySeparatorChar));

                        apprentice.SetProjectVaultFolder(newVPath);

                        string successMessage = string.Format(Resource.ReferenceUpdated, Path.GetFileName(opNode.FileVersion.Name), Path.GetFileName(vaultProjectFolder), Path.GetFileName(opNode.NewVirtualPath));

                        copyResults.Add(new PluginStatus(opNode.FileVersion.Name, PluginStatus.PluginStatusCode.Successful, successMessage));
                    }
                }
            }
            return cancelCopy;
        }

        /// <summary>
        /// Updates all references for comprehensive copy
        /// </summary>
        /// <param name="rContext">The request context</param>
        /// <param name="iProgressNotifier">The progress notifier for this request</param>
        /// <param name="oldRefMap">Queue of Vault paths to files being copied and their old references that point to any file being copied</param>
        /// <param name="opNodes">List of all file operation nodes</param>
        /// <param name="updatePartNumber">Whether the partnumber should be updated or not</param>
        /// <param name="copyResults">A list of the status result for this request</param>
        /// <returns>Whether request cancelled or not</returns>
        public bool UpdateAllReferences(RequestContext rContext, IProgressNotifier iProgressNotifier, Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>> oldRefMap, List<PluginOperationNode> opNodes, bool updatePartNumber, List<PluginStatus> copyResults, PluginOperationNode projectNode)
        {
            bool cancelCopy = false;

            using (Apprentice.Apprentice apprentice = new Apprentice.Apprentice())
            {
                // A mirrored project is loaded from its new copy so references resolve against the
                // new library settings. Otherwise the original local project is used.
                if (projectNode.OperationType == PluginOperationNode.FileOperationType.Mirror)
                {
                    apprentice.ProjectFile = projectNode.FullyQualifiedNewFile;
                }
                else
                {
                    apprentice.ProjectFile = projectNode.LocalPath;
                }

                foreach (PluginOperationNode opNode in opNodes)
                {
                    if (iProgressNotifier.CancellationPending)
                    {
                        cancelCopy = true;
                        break;
                    }

                    iProgressNotifier.IncrementProgress();

                    // only update references for files that need to replace their references
                    if (this.m_fileUtils.HasExtension(opNode.LocalPath, ".dwg") == false || IsInventorDWG(opNode.LocalPath))
                    {


                        if ((opNode.OperationType == PluginOperationNode.FileOperationType.Add && !CheckAllChildrenForOperation(opNode, PluginOperationNode.FileOperationType.Add))
                            || opNode.OperationType == PluginOperationNode.FileOperationType.Copy
                            || opNode.OperationType == PluginOperationNode.FileOperationType.Mirror)
                        {
                            CommonFolderUtils utils = new CommonFolderUtils(rContext);
                            string newStatusMessage = string.Format(Resource.copyUpdateReferencesLabel, opNode.NewFileName);
                            iProgressNotifier.Status = utils.FormatUserReadablePath(newStatusMessage, Path.DirectorySeparatorChar);


                            // Set the list of references, if any
                            Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>> curNodeOldRefMap = new Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>>();


                            // Only Inventor-linked children that have entries collected by
                            // SetupReferenceReplacements are passed on. Other children keep their
                            // references.
                            List<PluginVersionDependency> children = opNode.ChildDependencies;

                            //Filter children based on inventor link only.
                            children = FilterChildrenOnInventorLink(children);

                            foreach (PluginVersionDependency child in children)
                            {
                                if (oldRefMap.ContainsKey(child.OperationNode))
                                {
                                    curNodeOldRefMap[child.OperationNode] = oldRefMap[child.OperationNode];
                                }
                            }
                            List<PluginStatus> replaceStatusList = null;
                            
                            // cancelCopy is overwritten by each call, so the loop only learns of
                            // cancellation from the last call or from its own check at the top.
                            replaceStatusList = this.UpdateReferences(rContext, iProgressNotifier, apprentice, opNode, curNodeOldRefMap, updatePartNumber, out cancelCopy);
                            

                            if (replaceStatusList != null)
                            {
                                copyResults.AddRange(replaceStatusList);
                            }
                        }
                    }
                }
            }
            return cancelCopy;
        }

        /// <summary>
        /// Updates the references of the parent file to the new locations of its copied children.
        /// </summary>
        /// <param name="rContext">The request context</param>
        /// <param name="iProgressNotifier">The progress notifier for this request</param>
        /// <param name="apprentice">The Inventor apprentice that will be used to open the Apprentice file</param>
        /// <param name="parent">the parent operation node, whose child dependencies will be used to find information to be replaced</param>
        /// <param name="oldRefList">Queue of Vault paths to files being copied and their old references that point to any file being copied</param>
        /// <param name="updatePartNumber">Whether the partnumber should be updated or not</param>
        /// <param name="cancelCopy">true if pending dependencies have been cancelled</param>
        /// <returns>A list of result status for this selection, for this dependency</returns>
        public List<PluginStatus> UpdateReferences(RequestContext rContext, IProgressNotifier iProgressNotifier, Apprentice.Apprentice apprentice, PluginOperationNode parent, 
                                                   Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>> oldRefList, bool updatePartNumber, out bool cancelCopy)
        {
            VaultRequestEventArgs args = rContext.RequestArgs as VaultRequestEventArgs;
            cancelCopy = false;

            List<PluginVersionDependency> children = parent.ChildDependencies;
            children = FilterChildrenOnInventorLink(children);

            // With no Inventor children or no old references there is nothing to redirect. A
            // copied Inventor file still gets its part number and local time updated, and returns
            // null rather than a list unless the file cannot be opened.
            if (children.Count <= 0 || ((oldRefList == null) || (oldRefList.Count <= 0)))
            {
                if (m_fileUtils.HasExtension(parent.FileVersion.Name, m_inventorExtensions) && parent.OperationType == PluginOperationNode.FileOperationType.Copy)
                {
                    PluginStatus pluginStatus = OpenApprenticeDoc(apprentice, parent.FullyQualifiedNewFile);
                    if (pluginStatus == null || pluginStatus.Success)
                    {
                        if (parent.OperationType == PluginOperationNode.FileOperationType.Copy)
                        {
                            if (updatePartNumber)
                            {
                                // The part number becomes the new file name without extension, for
                                // example "Bracket_copy.ipt" gives "Bracket_copy".
                                string partNumber = System.IO.Path.GetFileNameWithoutExtension(parent.NewFileName);
                                UpdateFileMetadata request = new UpdateFileMetadata(args.VDFConnection, PropertyUpdateMode.ChangePartNumber, parent.FullyQualifiedNewFile, partNumber);
                                RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
                            }
                            UpdateFileMetadata uRequest = new UpdateFileMetadata(args.VDFConnection, PropertyUpdateMode.UpdateLocalTime, parent.FullyQualifiedNewFile, DateTime.Now);
                            RequestRuntimeManager.Instance.RequestExecutor.Execute(uRequest);

                            //if substitute gets replaced then both the substitute and its derived parent when the derived parent gets copied in comprehensive copy, then the derived parent's reference should be updated to the new substitute file.
                            if (parent.FileVersion.FileClass == FileClassification.DesignSubstitute)
                            {
                                UpdateDerivedParentRefForSubstitute(apprentice, parent);
                            }
                        }
                        // The redirections are saved before the document is closed; closing first
                        // would lose them.
                        apprentice.SaveRedirectionInfo(args.VDFConnection, parent.LocalRootDir);
                        apprentice.CloseDoc();
                    }
                    else
                        return new List<PluginStatus> { pluginStatus };
                }
                return null;
            }

            List<PluginStatus> statusList = new List<PluginStatus>();
            // The early return above guarantees oldRefList is non-null and non-empty here, so this
            // test always holds.
            if (oldRefList.Count > 0)
            {

                // Open the node to extract references from
                string apprenticeFile = parent.FullyQualifiedNewFile;
                PluginStatus pluginStatus = OpenApprenticeDoc(apprentice, apprenticeFile);
                if (pluginStatus == null || pluginStatus.Success)
                {
                    if (parent.OperationType == PluginOperationNode.FileOperationType.Copy)
                    {
                        if (updatePartNumber)
                        {
                            // Here the part number comes from the full new path, not NewFileName.
                            // Both give the file name without its extension.
                            string partNumber = System.IO.Path.GetFileNameWithoutExtension(apprenticeFile);
                            UpdateFileMetadata request=new UpdateFileMetadata(args.VDFConnection, PropertyUpdateMode.ChangePartNumber, apprenticeFile, partNumber);
                            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
                        }
                        UpdateFileMetadata uRequest = new UpdateFileMetadata(args.VDFConnection, PropertyUpdateMode.UpdateLocalTime, apprenticeFile, DateTime.Now);
                        RequestRuntimeManager.Instance.RequestExecutor.Execute(uRequest);

                    }
                    foreach (PluginVersionDependency child in children)
                    {
                        //For getting NewRef, we would need to look into oldRefList's
                        if (iProgressNotifier.CancellationPending)
                        {
                            cancelCopy = true;
                            break;
                        }

                        // Children that are only being added keep their current location, so their
                        // references are left alone.
                        if (oldRefList.ContainsKey(child.OperationNode) &&
                        child.OperationNode.OperationType != PluginOperationNode.FileOperationType.Add)
                        {
                            List<ReferenceFileCacheEntry> oldCache = oldRefList[child.OperationNode];
                            string newPath = child.OperationNode.FullyQualifiedNewFile;
                            if (newPath.Length > 0)
                            {
                                CommonFolderUtils utils = new CommonFolderUtils(rContext);
                                string newStatusMessage = string.Format(Resource.copyUpdateReferenceFileLabel, Path.GetFileName(apprenticeFile), Path.GetFileName(newPath));
                                iProgressNotifier.Status = utils.FormatUserReadablePath(newStatusMessage, Path.DirectorySeparatorChar);

                                // Every cached entry collected for this child is pointed at the
                                // child's new file.
                                apprentice.SetCacheReferencedFileName(oldCache, newPath);



                                // Report the replace to the user, if the dependency now points to a different file
                                if (child.OperationNode.OperationType != PluginOperationNode.FileOperationType.Add
                                    && string.Compare(newPath, child.OperationNode.LocalPath, true) != 0)
                                {
                                    string successMessage = string.Format(Resource.ReferenceUpdated, Path.GetFileName(parent.FileVersion.Name), Path.GetFileName(child.OperationNode.LocalPath), Path.GetFileName(newPath));

                                    statusList.Add(new PluginStatus(parent.FileVersion.Name, PluginStatus.PluginStatusCode.Successful, successMessage));
                                }
                            }

                        }
                    }
                    // The redirection info is written to the local root before closing. A document
                    // that fails to open adds its error status instead.
                    apprentice.SaveRedirectionInfo(args.VDFConnection, parent.LocalRootDir);
                    apprentice.CloseDoc();
                }
                else
                    statusList.Add(pluginStatus);
            }

            return statusList;
        }

        /// <summary>
        /// If the current node is a copied substitute, points its reference to the derived parent at the parent's new file.
        /// </summary>
        private void UpdateDerivedParentRefForSubstitute(Apprentice.Apprentice apprentice, PluginOperationNode substituteNode)
        {
            // This runs only for a copied substitute whose derived parent is also being copied,
            // since DeriveParentNode must then have a new file to point to.
            if (substituteNode.FileVersion.FileClass != FileClassification.DesignSubstitute || 
                substituteNode.OperationType != PluginOperationNode.FileOperationType.Copy ||
                substituteNode.HaveDerivedParentToBeCopied == false)
                return;

            Dictionary<string, ReferenceFileCacheEntry> cachedReferences = apprentice.GetCacheReferencedFiles();

            string targetFile = substituteNode.DeriveParentNode.FullyQualifiedNewFile;
            string oldFileVaultPath = substituteNode.DeriveParentNode.LocalPath;
            ReferenceFileCacheEntry foundEntry = null;

            foreach (ReferenceFileCacheEntry entry in cachedReferences.Values)
            {
                // The parent's local path is compared with each entry's resolved path, ignoring
                // case. Only the first match is redirected.
                if (string.Compare(oldFileVaultPath, entry.ResolvedPath, true) == 0)
                {
                    foundEntry = entry;
                    break;
                }
            }
            if (foundEntry != null)
            {
                apprentice.SetCacheReferencedFileName(foundEntry, targetFile);
            }
        }


        /// <summary>
        /// Handles the opening of an Inventor apprentice file, given an instance of an activex inventor apprentice object
        /// </summary>
        /// <param name="apprentice">The Apprentice object referencing the Inventor document's ActiveX methods</param>
        /// <param name="filename">the Apprentice file that will be opened</param>
        /// <returns>An error status if the file could not be opened, otherwise null.</returns>
        public PluginStatus OpenApprenticeDoc(Apprentice.Apprentice apprentice, string filename)
        {
            // An empty document (MODELBNK1.IPT/Model....) will fail silently, a bad document will send an Exception
            try
            {
                apprentice.OpenDoc(filename);
            }
            catch (Exception ex)
            {
                return new PluginStatus(filename, PluginStatus.PluginStatusCode.Error, ex.Message);
            }
            // Some documents fail to open without throwing; a null DocFileName is how that case is
            // detected.
            if (apprentice.DocFileName == null)
            {
                return new PluginStatus(filename, PluginStatus.PluginStatusCode.Error, Resource.CopyCannotOpenFile);
            }
            if (apprentice.DocNeedsMigrating)
            {
                // The document is closed here so callers only close documents for which this
                // returns null or a successful status.
                apprentice.CloseDoc();
                return new PluginStatus(Path.GetFileName(filename), PluginStatus.PluginStatusCode.Error, Resource.CopyFileNeedsToBeMigrated);
            }
            return null;
        }

        /// <summary>
        /// Find out if all children in specified PluginOperationNode have the specified operation type.
        /// </summary>
        /// <param name="opNode">The PluginOperationNode whose children we should examine.</param>
        /// <param name="opType">The PluginOperationNode.FileOperationType op what we're searching for.</param>
        /// <returns>Whether all child nodes have the specified operation type or not.</returns>
        private bool CheckAllChildrenForOperation(PluginOperationNode opNode, PluginOperationNode.FileOperationType opType)
        {
            bool childrenAllLinked = true;
            // A node with no children counts as having all children of the given type.
            if (opNode.ChildDependencies.Count > 0)
            {
                foreach (PluginVersionDependency child in opNode.ChildDependencies)
                {
                    if (child.OperationNode.OperationType != opType)
                    {
                        childrenAllLinked = false;
                        break;
                    }
                }
            }
            return childrenAllLinked;
        }

        /// <summary>
        /// Gets the common COI for all links.
        /// </summary>
        /// <param name="deps">The operations whose project nodes we should week out.</param>
        /// <returns>The one COI common for all linked files</returns>
        public VFolder GetCommonCOI(List<PluginOperationNode> deps)
        {
            // The search starts at the root and moves down to a deeper project folder whenever one
            // lies under the current result. For "$/A" and then "$/A/B" the result is "$/A/B". If
            // a folder lies on a different branch, such as "$/C", the result is null.
            VFolder commonPath = VFolder.FromVirtualFolderPath("$/");

            foreach (PluginOperationNode node in deps)
            {
                // Nodes without a project file do not affect the result.
                if (node.ProjectFile != null)
                {
                    VFolder folder = node.ProjectFile.VirtualPath;
                    if (folder.IsEqualOrSubFolderOf(commonPath, true))
                    {
                        commonPath = folder;
                    }
                    else if (!commonPath.IsEqualOrSubFolderOf(folder, true))
                    {
                        commonPath = null;
                        break;
                    }
                }
            }
            return commonPath;
        }


        /// <summary>
        /// Gets the common base path out of all files in this node. This finds the closest parent folder for all files, so that the batch copies won't require renaming, 
        /// unless nothing else works.
        /// </summary>
        /// <param name="deps"></param>
        /// <returns></returns>
        public VFolder GetCommonVirtualPath(List<PluginOperationNode> deps)
        {
            FolderUtils util = new FolderUtils(m_reqContext);
            string path = string.Empty;
            foreach (PluginOperationNode node in deps)
            {
                // NewVirtualPath holds a file path, so it is reduced to its folder. Nodes that
                // have not been assigned a new path use their current virtual folder.
                string worker = node.NewVirtualPath;
                if (string.IsNullOrEmpty(worker))
                {
                    worker = node.VirtualPath.ToString();
                }
                else
                {
                    worker = VFolder.FromVirtualFilePath(worker).ToString();
                }
                path = util.FindCommonPath(worker, path);

                // An empty common path cannot become non-empty again, so the scan stops early.
                if (path.Length == 0)
                {
                    break;
                }
            }
            return VFolder.FromVirtualFolderPath(path);
        }

        /// <summary>
        /// Determines if the dwg file is an Inventor drawing.
        /// </summary>
        /// <param name="fullFileName">Full path and filename of the Vault file.</param>
        /// <returns>Whether it should be handled as a dwg or not</returns>
        public bool IsInventorDWG(string fullFileName)
        {
            using (Apprentice.Apprentice apprentice = new Apprentice.Apprentice())
            {
                return apprentice.IsInventorDWG(fullFileName);
            }
        }

        /// <summary>
        /// returns the local file system file path
        /// </summary>
        /// <param name="tempRoot">the root of the temporary directory path. </param>
        /// <param name="vaultPath">The Vault path to translate.</param>
        /// <returns>the path on disk of the file being represetned</returns>
        private string GetLibTempPath(string tempRoot, string vaultPath)
        {
            // Empty inputs give an empty path rather than a partial one.
            if (string.IsNullOrEmpty(tempRoot) || string.IsNullOrEmpty(vaultPath))
            {
                return string.Empty;
            }
            // Every "$" is replaced, not just the leading one. With tempRoot "c:\tmp", "$/Lib/Std"
            // becomes "c:\tmp\Lib\Std".
            return vaultPath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar).Replace("$", tempRoot);
        }

        /// <summary>
        /// This method mainly finds the derived parents and sets the corresponding derive parent node in each substitutes in the list.
        /// </summary>
        /// <param name="opNodesList">Adding list of PluginOperationsNodes.</param>
        /// <param name="projectFileNode">The node of the project file.</param>
        public void InitializeDerivedParentReference(List<PluginOperationNode> opNodesList, PluginOperationNode projectFileNode)
        {
            List<PluginOperationNode> substituteNodesList = GetValidatedSubstitutes(opNodesList);

            // no substituted in the selected list, so no need to do this extra processing! 
            if (substituteNodesList.Count <= 0)
                return;

            // SetLocalRootDir changes LocalPath, so the original paths of the project node and the
            // substitutes are saved and restored below. Each node may appear only once, or Add
            // throws.
            Dictionary<PluginOperationNode, string> oldNodesOldLocalPath = new Dictionary<PluginOperationNode, string>();
            oldNodesOldLocalPath.Add(projectFileNode, projectFileNode.LocalPath);
            foreach (PluginOperationNode pluginNode in substituteNodesList)
                oldNodesOldLocalPath.Add(pluginNode, pluginNode.LocalPath);

            CommonFolderUtils folderUtils = new CommonFolderUtils(m_reqContext);
            DirectoryInfo tempRootDir = null;
            Guid guid = System.Guid.NewGuid();
            // A fresh GUID gives each call its own temporary directory, so downloads from
            // concurrent requests do not collide.
            tempRootDir = folderUtils.GetTemporaryDirectory(guid.ToString());

            foreach (PluginOperationNode pluginNode in oldNodesOldLocalPath.Keys)
                pluginNode.SetLocalRootDir(m_reqContext, tempRootDir.FullName);

            using (Apprentice.Apprentice apprentice = new Apprentice.Apprentice())
            {
                FileUtils fileUtils = new FileUtils(m_reqContext);

                // The project file is downloaded only if it is missing under the temporary root;
                // Apprentice needs it on disk to resolve references.
                if (new System.IO.FileInfo(projectFileNode.LocalPath).Exists == false)
                    fileUtils.DownloadFileVersion(projectFileNode.FileVersion, projectFileNode.LocalPath, true, null);

                apprentice.ProjectFile = projectFileNode.LocalPath;

                SetDerivedParentNodesForSubstitutes(apprentice, fileUtils, tempRootDir.FullName, substituteNodesList);
            }
            // The original local paths are restored before the temporary folder is deleted, so no
            // node is left pointing into it.
            foreach (PluginOperationNode pluginNode in oldNodesOldLocalPath.Keys)
                pluginNode.LocalPath = oldNodesOldLocalPath[pluginNode];

            //clean up temp folder (just to be sure, parent plugin should also do it towards the end)
            DeleteAllFilesInFolder(tempRootDir);
        }

        /// <summary>
        /// Gets substitutes from node list.
        /// </summary>
        private List<PluginOperationNode> GetValidatedSubstitutes(List<PluginOperationNode> opNodesList)
        {
            List<PluginOperationNode> substituteNodesList = new List<PluginOperationNode>();
            foreach (PluginOperationNode pluginNode in opNodesList)
            {
                //substitute
                if (pluginNode != null && pluginNode.FileVersion != null && pluginNode.FileVersion.FileClass == FileClassification.DesignSubstitute)
                {
                    //the substitute has parent dependencies to verify that the substitute has derived parent
                    if (pluginNode.ParentDependencies != null && pluginNode.ParentDependencies.Count > 0)
                    {
                        substituteNodesList.Add(pluginNode);
                    }
                }
            }
            return substituteNodesList;
        }
		
        /// <summary>
        /// This method find the substitutes and its derived parent files in the assembly file and set the corresponding derive parent node in the substitutes.
        /// Substitute's immidiate parents are the candidates for derrived parents.
        /// </summary>
        /// <param name="apprentice">The apprentice with the project file loaded</param>
        /// <param name="fileUtils">File utilities used to download the substitutes</param>
        /// <param name="localRootDir">The local root directory of the downloaded files</param>
        /// <param name="substituteNodesList">The substitute nodes</param>
        private void SetDerivedParentNodesForSubstitutes(Apprentice.Apprentice apprentice, FileUtils fileUtils,string localRootDir, List<PluginOperationNode> substituteNodesList)
        {
            VaultRequestEventArgs args = m_reqContext.RequestArgs as VaultRequestEventArgs;
            foreach (PluginOperationNode substitteNode in substituteNodesList)
            {
                // Cloaked files cannot be downloaded, and substitutes whose derived parent is
                // already set are not searched again.
                if (!substitteNode.FileVersion.File.Cloaked && substitteNode.ParentDependencies != null &&
                    substitteNode.ParentDependencies.Count > 0 && !string.IsNullOrEmpty(substitteNode.LocalPath) && substitteNode.DeriveParentNode == null)
                {
                    string targetSubstitutes = substitteNode.LocalPath;
                    fileUtils.DownloadFileVersion(substitteNode.FileVersion, targetSubstitutes, true, null);
                    PluginStatus pluginStatus = OpenApprenticeDoc(apprentice, targetSubstitutes);
                    if (pluginStatus == null || pluginStatus.Success)
                    {
                        List<string> tempReferenceFilePaths =   apprentice.ReferenceDocumentRelativePaths;
                        //need to add the project's working folder to the virtual path file location.
                        List<string> referenceFilePaths = new List<string>();
                        // Reference paths are relative to the project workspace, so they are made
                        // absolute here to compare with the Vault paths of the parents.
                        string parentWorkingFolder = apprentice.Workspace;
                        foreach (string refFilePath in tempReferenceFilePaths)
                        {
                            referenceFilePaths.Add(Path.Combine(parentWorkingFolder, refFilePath));
                        }

                        foreach (PluginOperationNode parentDependency in substitteNode.ParentDependencies)
                        {
                            //If it is a case where we comprehensive copy is on a file inside working folders we need to twist the logic accordingly.
                            foreach (string filePath in referenceFilePaths)
                            {   
                                string virtualPathPlusFile = string.Empty;
                                // A root ending in a separator (copy to a working folder) is
                                // replaced by "$/", otherwise by "$", so the result always reads
                                // "$/folder/file".
                                if (localRootDir.EndsWith(Path.DirectorySeparatorChar.ToString()))//copy to a working folder is done
                                {
                                    virtualPathPlusFile = filePath.Replace(localRootDir, "$/");    
                                }
                                else
                                {
                                    virtualPathPlusFile = filePath.Replace(localRootDir, "$");
                                }
                                // Vault paths use forward slashes, so the separators are converted
                                // before comparing.
                                virtualPathPlusFile= virtualPathPlusFile.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                                if (string.Compare(parentDependency.VirtualPathPlusFileVersionName, virtualPathPlusFile, true) == 0)
                                {
                                    substitteNode.DeriveParentNode = parentDependency;
                                    break;
                                }
                            }
                            // Only the first parent that matches a reference becomes the derived
                            // parent.
                            if (substitteNode.DeriveParentNode != null)
                            {
                                break;
                            }
                        }
                       
                        apprentice.SaveRedirectionInfo(args.VDFConnection, substitteNode.LocalRootDir);
                        apprentice.CloseDoc();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes all temporary working files and directory.
        /// </summary>
        private void DeleteAllFilesInFolder(DirectoryInfo tempRootDir)
        {
            // Directory.Delete with recursion fails on read-only files, and downloaded files may
            // be read-only, so the flag is cleared first.
            SetFileReadOnlyFalse(tempRootDir);
            System.IO.Directory.Delete(tempRootDir.FullName, true);
        }


        /// <summary>
        /// Clears the read-only flag of all files in the directory tree.
        /// </summary>
        private void SetFileReadOnlyFalse(DirectoryInfo parentDir)
        {
            foreach (FileInfo childFile in parentDir.GetFiles())
            {
                FileSystemUtils.SetFileReadOnlyStatus(childFile, false);
            }

            foreach (DirectoryInfo childDir in parentDir.GetDirectories())
            {
                SetFileReadOnlyFalse(childDir);
            }
        }
    }
}
