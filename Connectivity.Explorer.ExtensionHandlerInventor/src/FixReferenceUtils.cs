/*
 * Repairs file references for Inventor files when a batch of files is added, released or revised
 * in the vault. A project file is loaded into Apprentice, optionally after it is downloaded and
 * its library paths are remapped to local folders. GetOldReferenceMap then records, for each
 * operation node, the reference-cache entries that other documents hold for it.
 * UpdateAllReferences walks the nodes again and calls UpdateReferences to point each parent's
 * cached entries at the children's new paths, updating part number and date properties on the way.
 * oldRefMap is filled by the first pass and read by the second, so GetOldReferenceMap must run
 * first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Util.Apprentice;
using Connectivity.Request.Document.Currency;
using Connectivity.Explorer.Document;
using System.Linq;
using Utils = Connectivity.Common.Utils;
using ReferenceFileCacheEntry = Autodesk.DataManagement.Client.ExtensionHandler.Inventor.ReferenceFileCacheEntry;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    /// <summary>
    /// Stateless helper class; every member is static.
    /// </summary>
    public class FixReferenceUtils
    {
        /// <summary>
        /// Link type of a dependency that FilterChildrenOnInventorLink keeps as a real reference;
        /// compared with exact, case-sensitive equality.
        /// </summary>
        public const string INVENTOR_LINK_TYPE = "INVENTOR";
        public const string ACAD_LINK_TYPE = "AutoCAD";

        /// <summary>
        /// Extensions treated as possible Inventor documents; .dwg is included, so callers also
        /// check IsInventorDWG to leave out plain AutoCAD drawings.
        /// </summary>
        static readonly string[] inventorExtensions = new string[] { ".iam", ".ipn", ".ipt", ".idw", ".dwg" };

        /// <summary>
        /// check if the <fileName> is an Inventor project
        /// </summary>
        /// <param name="fileName">the file name to be checked.</param>
        /// <returns>If the <fileName> is an Inventor project, return true; otherwise return false</returns>
        public static bool IsProjectFile(string fileName)
        {
            // Only the .ipj extension marks a project file; the file contents are not read.
            if (Utils.Path.HasExtension(fileName, ".ipj"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the project file among the resolved entries, stores its local path in
        /// resolveSettings.InventorProjectFilePath and returns it. A missing file is downloaded,
        /// made writable and has its libraries remapped, and the loop stops there. When the file
        /// already exists it is neither downloaded nor edited and the scan goes on, so a later .ipj
        /// entry would replace the returned path.
        /// </summary>
        public static string DownloadProjectFileAndUpdateLibraryPaths(FileResolutionSettings resolveSettings,
           Dictionary<string, string> virtualToLocalPathMap)
        {
            // Stays empty when no path-map entry names an .ipj file.
            string inventorProjectFile = string.Empty;

            foreach (KeyValuePair<Connectivity.Services.Document.EntityInstance, string> kvp in resolveSettings.PathMap)
            {
                // Each key's entity is expected to be a file version; for any other entity type
                // the as-cast yields null and the Name access below throws.
                Connectivity.Services.Document.FileVersion localPath = kvp.Key.Entity as Connectivity.Services.Document.FileVersion;
                String fileLocation = kvp.Value;

                // check if the localPath(file version) is Inventor Project file
                if (IsProjectFile(localPath.Name) == true)
                {
                    inventorProjectFile = fileLocation;
                    resolveSettings.InventorProjectFilePath = fileLocation;

                    // if the project file doesn't exist(will not under multsite sync), download project file
                    if (File.Exists(fileLocation) == false)
                    {
                        // A fresh settings object with IgnoreResolve set is passed, so this
                        // download does not use the caller's resolution settings.
                        RequestWrapper.DownloadFileVersionRequestWrapper(localPath, fileLocation,
                           VaultUtils.CommandMultiSiteSyncProvider, new FileResolutionSettings() { IgnoreResolve = true });
                        // Clears the read-only flag on the downloaded copy before its library
                        // entries are rewritten.
                        Autodesk.DataManagement.Client.Framework.Internal.FileSystemUtils.SetFileReadOnlyStatus(
                           new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(fileLocation), false);

                        // update the library in the project file, so Autodesk.Apprentice can open files in the project file.
                        UpdateProjectLibraryPaths(fileLocation, virtualToLocalPathMap);

                        // since we have only one project file in the whole process, 
                        // break the loop after download the project file.
                        break;
                    }
                }

            }
            return inventorProjectFile;
        }

        /// <summary>
        /// Loads the project into Apprentice and reads each library's name, local path and vault
        /// path. For each virtual-to-local entry it picks the library whose vault path is the
        /// longest case-insensitive prefix of the virtual path, then re-points that library to the
        /// matching local folder. Returns an empty string, or a warning naming the first library
        /// whose derived folder is empty or lies in the project workspace. Processing stops at that
        /// warning, so later entries are not applied.
        /// </summary>
        public static string UpdateProjectLibraryPaths(string projLocalPath, Dictionary<string, string> virtToLocalPathMap)
        {
            string warningMsg = string.Empty;
            // Open Project file
            using (Apprentice apprentice = new Apprentice())
            {
                try
                {    // set the Inventor ProjectFile so apprentice can get library information from project file.
                    apprentice.ProjectFile = projLocalPath;
                }
                catch (Exception)
                {
                    // The original exception is dropped; callers see only the localized message.
                    throw new Exception(Strings.CannotSetInvProjectFile);
                }

                // get the workspace folder
                string workspace = apprentice.Workspace + Path.DirectorySeparatorChar;

                // The arrays start empty and are filled by Apprentice.Libraries; nLibraries bounds
                // every later loop, so the names array is read for that many items.
                int nLibraries = 0;
                string[] vaultPaths = new string[0];
                string[] librariesNames = new string[0];
                string[] localPaths = new string[0];

                // get the libraries information in the project file into vaultPaths, librariesNames and localPaths.
                apprentice.Libraries(out nLibraries, ref librariesNames, ref localPaths);

                // resize the vaultPaths array
                vaultPaths = new string[nLibraries];
                // Libraries does not return vault paths, so each one is looked up by library name.
                for (int i = 0; i < nLibraries; i++)
                {
                    string libName = librariesNames[i];
                    vaultPaths[i] = apprentice.GetLibraryVault(libName);
                }

                // iterate every entry in the given  virtualToLocal
                foreach (KeyValuePair<string, string> kvp in virtToLocalPathMap)
                {
                    // As the code uses them, longestVirtualMatchingIndex holds the length of the
                    // best matching vault path and longestVirtualMatchingLength holds that
                    // library's index, with -1 meaning no library matched this entry.
                    int longestVirtualMatchingLength = -1;
                    int longestVirtualMatchingIndex = 0;

                    // find the Libraries which has biggest matching with the["virtual path"] (which is kvp.key))
                    for (int libIndex = 0; libIndex < nLibraries; ++libIndex)
                    {
                        string lowerCaseCurrnetVB = vaultPaths[libIndex].ToLower();
                        string lowerCaseSearchedVP = kvp.Key.ToLower();

                        int currentVBSize = lowerCaseCurrnetVB.Length;

                        int searchedVPSize = lowerCaseSearchedVP.Length;

                        // Only a strictly longer vault path replaces the current best, so the
                        // deepest matching library wins and, among equal lengths, the first one.
                        if (currentVBSize > longestVirtualMatchingIndex)
                        {
                            // Case-insensitive prefix test; the length check keeps Substring from
                            // throwing when the virtual path is shorter than the library's vault
                            // path.
                            if (searchedVPSize >= currentVBSize
                                && lowerCaseSearchedVP.Substring(0, currentVBSize) == lowerCaseCurrnetVB)
                            {
                                longestVirtualMatchingIndex = currentVBSize;
                                longestVirtualMatchingLength = libIndex;
                            }
                        }
                    }
                    // update Libraries ( library.lib library.local are designed using Apprentice8.6.5) 
                    if (longestVirtualMatchingLength != -1)
                    {
                        // The local path and the tail are both lowercased so that LastIndexOf
                        // ignores case; as a result the folder passed to SetLibrary is lowercase.
                        string currentLoc = kvp.Value.ToLower();
                        // get the tail CWD folder
                        string tailVirturalVP = kvp.Key.Substring(0, longestVirtualMatchingIndex).ToLower();
                        string newLocalLoc = string.Empty;

                        //remove the first and trailing extra \\
                        tailVirturalVP = tailVirturalVP.Substring(2).Replace(System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar);

                        // get the local CWD folder
                        int index = currentLoc.LastIndexOf(tailVirturalVP + System.IO.Path.DirectorySeparatorChar);

                        // Example: vault path "$/Libraries" (11 characters) matches the key
                        // "$/Libraries/Bolts" whose local path is "C:\Work\Libraries\Bolts\a.ipt".
                        // The tail becomes "libraries" after the first two characters are dropped,
                        // LastIndexOf("libraries\") gives 8, and newLocalLoc is the first 17
                        // characters, "c:\work\libraries". When the tail is not found, newLocalLoc
                        // stays empty.
                        if (index != -1)// it is;
                        {
                            newLocalLoc = currentLoc.Substring(0, index + tailVirturalVP.Length);
                        }

                        // Post fix : the CWD folder is in Workspace  ?
                        if (string.IsNullOrEmpty(newLocalLoc) || newLocalLoc.StartsWith(workspace, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // An empty folder, or one under the workspace, produces the warning;
                            // the workspace is compared with a trailing separator, so a sibling
                            // folder sharing the prefix does not count. The break ends the whole
                            // mapping loop, not just this entry.
                            warningMsg = string.Format(Strings.LibraryInWorkspace, librariesNames[longestVirtualMatchingLength]);
                            break;
                        }

                        // Re-points the library to the derived local folder and keeps its vault
                        // path; if several entries match the same library, the last call wins.
                        apprentice.SetLibrary(librariesNames[longestVirtualMatchingLength], newLocalLoc, vaultPaths[longestVirtualMatchingLength]);
                    }
                }
            }
            return warningMsg;
        }

        /// <summary>
        /// First pass of the fix-up. With the project loaded, it opens each qualifying node's
        /// document, reads its reference cache, and appends to oldRefMap[node] each cache entry
        /// that refers to any node in opNodes, with no duplicates. Open failures go into results
        /// and leave that document's cache empty. Progress advances once per node. Returns true on
        /// cancellation, in which case oldRefMap is only partly filled.
        /// </summary>
        public static bool GetOldReferenceMap(Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>> oldRefMap,
           List<PluginOperationNode> opNodes,
           List<PluginStatus> results,
           IProgressNotifier progressNotifier,
           PluginOperationNode projectNode)
        {
            bool cancel = false;

            using (Apprentice apprentice = new Apprentice())
            {
                // The project node's local path is used here, whereas UpdateAllReferences loads
                // the project's new file when the project node is a NewRelease.
                apprentice.ProjectFile = projectNode.LocalPath;

                if (!cancel)
                {
                    foreach (PluginOperationNode opNode in opNodes)
                    {
                        if (progressNotifier.CancellationPending)
                        {
                            cancel = true;
                            break;
                        }
                        progressNotifier.IncrementProgress();

                        // A RevisionDelete node qualifies only when at least one child has a
                        // different operation; CheckAllChildrenForOperation returns true for a
                        // node with no children, so a deleted node without children is skipped.
                        // RevisionAdd and NewRelease nodes always qualify.
                        if ((opNode.OperationType == PluginOperationNode.FileOperationType.RevisionDelete &&
                            !CheckAllChildrenForOperation(opNode, PluginOperationNode.FileOperationType.RevisionDelete))
                            || opNode.OperationType == PluginOperationNode.FileOperationType.RevisionAdd
                            || opNode.OperationType == PluginOperationNode.FileOperationType.NewRelease
                            )
                        {
                            progressNotifier.Status = RequestWrapper.FormatUserReadablePath(
                                String.Format(Strings.copyGetReferencesLabel, opNode.OriginalFileName), Path.DirectorySeparatorChar);


                            // check if the node is an Inventor File.
                            // Sometimes we still need refernce XRef reference.
                            // So check is inventor file too 
                            if (Utils.Path.HasExtension(opNode.LocalPath, inventorExtensions))
                            {
                                // If it's a dwg but not a inventor dwg, we don't need to reattach its references.
                                if (!Utils.Path.HasExtension(opNode.LocalPath, ".dwg") || IsInventorDWG(opNode.LocalPath))
                                {
                                    Dictionary<string, ReferenceFileCacheEntry> oldRefList;

                                    // A null status means the document opened; it is closed as
                                    // soon as its cache has been read.
                                    PluginStatus status = OpenApprenticeDoc(apprentice, opNode.LocalPath);

                                    if (status == null || status.Success)
                                    {
                                        // The cache is keyed by path; the lookups below lowercase
                                        // the node path, so they match only lowercase keys.
                                        oldRefList = apprentice.GetCacheReferencedFiles();
                                        apprentice.CloseDoc();
                                    }
                                    else
                                    {
                                        oldRefList = new Dictionary<string, ReferenceFileCacheEntry>();
                                        results.Add(status);
                                    }

                                    // Every node is tested against this document's cache, so a
                                    // child referenced by several parents collects one entry per
                                    // distinct cache entry, deduplicated with List.Contains.
                                    foreach (PluginOperationNode opNodeSearch in opNodes)
                                    {
                                        if (oldRefList.ContainsKey(opNodeSearch.LocalPath.ToLower()))
                                        {
                                            if (!oldRefMap.ContainsKey(opNodeSearch))
                                            {
                                                oldRefMap[opNodeSearch] = new List<ReferenceFileCacheEntry>();
                                                oldRefMap[opNodeSearch].Add(oldRefList[opNodeSearch.LocalPath.ToLower()]);
                                            }
                                            else if (!oldRefMap[opNodeSearch].Contains(oldRefList[opNodeSearch.LocalPath.ToLower()]))
                                            {
                                                oldRefMap[opNodeSearch].Add(oldRefList[opNodeSearch.LocalPath.ToLower()]);
                                            }
                                        }
                                        else
                                        {
                                            // if the device is Apprentice or Inventor, $ is replaced with localroot dir
                                            // since the file only exists in vault, we simulate it and use '$' to compare.
                                            CurrentWorkingFolder cwf = VaultExplorerAppBase.Instance.CurrentWorkingFolder;
                                            // A node not found by its local path is tried in vault
                                            // form: "<local root>\" in its path is replaced with
                                            // the folder that Retrieve returns for "$". For
                                            // example, root "C:\Work" and path "C:\Work\A\b.ipt"
                                            // give vaultCWD followed by "A\b.ipt".
                                            string vaultCWD = cwf.Retrieve(ConnectionManager.Instance.Connection, "$");
                                            String testLocation = opNodeSearch.LocalPath;
                                            testLocation = testLocation.Replace(opNodeSearch.LocalRootDir + System.IO.Path.DirectorySeparatorChar, vaultCWD);

                                            foreach (KeyValuePair<string, ReferenceFileCacheEntry> kvpSearch in oldRefList)
                                            {
                                                // Either the cache key or the entry's LastLocation
                                                // may match, ignoring case; the key is then
                                                // lowercased again for indexing, so this branch also
                                                // relies on lowercase keys.
                                                if (String.Compare(kvpSearch.Key, testLocation, true) == 0 || String.Compare(kvpSearch.Value.LastLocation, testLocation, true) == 0)
                                                {
                                                    if (!oldRefMap.ContainsKey(opNodeSearch))
                                                    {
                                                        oldRefMap[opNodeSearch] = new List<ReferenceFileCacheEntry>();
                                                        oldRefMap[opNodeSearch].Add(oldRefList[kvpSearch.Key.ToLower()]);
                                                    }
                                                    else if (!oldRefMap[opNodeSearch].Contains(oldRefList[kvpSearch.Key.ToLower()]))
                                                    {
                                                        oldRefMap[opNodeSearch].Add(oldRefList[kvpSearch.Key.ToLower()]);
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
            // True only when the loop was left because cancellation was requested.
            return cancel;
        }

        /// <summary>
        /// Returns a new list, empty for null input, holding the dependencies whose link type is
        /// null, empty or exactly "INVENTOR". All others, including "AutoCAD" links, are dropped so
        /// that only references are rewritten.
        /// </summary>
        public static List<PluginVersionDependency> FilterChildrenOnInventorLink(List<PluginVersionDependency> children)
        {
            List<PluginVersionDependency> childrenWithInventorLinkType = new List<PluginVersionDependency>();


            if (children != null)
            {
                foreach (PluginVersionDependency pvd in children)
                {
                    // based on type of the linkType to determin if it rereference(here is "Inventor") or link through(For example, child withe link type "Test") by rectanglang link
                    if (StringUtils.IsNullOrEmpty(pvd.LinkType) || pvd.LinkType == INVENTOR_LINK_TYPE)
                    {
                        childrenWithInventorLinkType.Add(pvd);
                    }
                }
            }

            return childrenWithInventorLinkType;
        }

        /// <summary>
        /// Second pass, run after GetOldReferenceMap has filled oldRefMap. It loads the project,
        /// then for each qualifying node that is not a plain AutoCAD drawing it gathers the old
        /// cache entries of the node's filtered children and passes them to UpdateReferences. The
        /// returned statuses are collected into copyResults. Returns the cancel flag.
        /// </summary>
        public static bool UpdateAllReferences(Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>> oldRefMap,
           List<PluginOperationNode> opNodes, bool updatePartNumber,
           List<PluginStatus> copyResults,
           IProgressNotifier progressNotifier,
           PluginOperationNode projectNode)
        {
            bool cancel = false;
            using (Apprentice apprentice = new Apprentice())
            {
                //Open project file
                if (projectNode.OperationType == PluginOperationNode.FileOperationType.NewRelease)
                {
                    apprentice.ProjectFile = projectNode.FullyQualifiedNewFile;
                }
                else
                {
                    apprentice.ProjectFile = projectNode.LocalPath;
                }

                foreach (PluginOperationNode opNode in opNodes)
                {
                    if (progressNotifier.CancellationPending)
                    {
                        cancel = true;
                        break;
                    }
                    progressNotifier.IncrementProgress();

                    // Unlike GetOldReferenceMap, there is no Inventor-extension check here; only
                    // non-Inventor .dwg files are left out, and each .dwg costs a separate
                    // Apprentice instance in IsInventorDWG.
                    if (!Utils.Path.HasExtension(opNode.LocalPath, ".dwg") || IsInventorDWG(opNode.LocalPath))
                    {
                        if ((opNode.OperationType == PluginOperationNode.FileOperationType.RevisionDelete &&
                            !CheckAllChildrenForOperation(opNode, PluginOperationNode.FileOperationType.RevisionDelete))
                            || opNode.OperationType == PluginOperationNode.FileOperationType.RevisionAdd
                            || opNode.OperationType == PluginOperationNode.FileOperationType.NewRelease
                            )
                        {
                            progressNotifier.Status = RequestWrapper.FormatUserReadablePath(
                            String.Format(Strings.copyUpdateReferencesLabel, opNode.NewFileName),
                            Path.DirectorySeparatorChar);

                            // Only children already present in oldRefMap are passed on; a child
                            // with no recorded entry keeps its reference unchanged.
                            Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>> fileRefList =
                                new Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>>();
                            List<PluginVersionDependency> children = opNode.ChildDependencies;

                            // filter the children with "Inventor" link type.
                            // so we can handler rectangular link ( link, but not reference)
                            children = FilterChildrenOnInventorLink(children);

                            foreach (PluginVersionDependency childPVD in children)
                            {
                                if (oldRefMap.ContainsKey(childPVD.OperationNode))
                                {
                                    fileRefList[childPVD.OperationNode] = oldRefMap[childPVD.OperationNode];
                                }
                            }
                            List<PluginStatus> ps = null;
                            // cancel is overwritten by each call; the next iteration also checks
                            // CancellationPending before continuing.
                            ps = UpdateReferences(apprentice, opNode, fileRefList, updatePartNumber, out cancel, progressNotifier);

                            // A null list means the node had nothing to rewrite.
                            if (ps != null)
                                copyResults.AddRange(ps);
                        }
                    }
                }
            }
            return cancel;
        }

        /// <summary>
        /// Rewrites one parent's references. With no filtered children or no old entries, a
        /// RevisionAdd Inventor file still has its properties updated and saved, and null is
        /// returned. Otherwise the parent's new file is opened, the same property updates run for
        /// RevisionAdd, and each remaining child that is not being deleted has its old cache
        /// entries pointed to its new path. Returns a failure status if the open fails, or one
        /// success message per changed path. cancelCopy is set on cancellation.
        /// </summary>
        public static List<PluginStatus> UpdateReferences(Apprentice apprentice,
           PluginOperationNode parent,
           Dictionary<PluginOperationNode, List<ReferenceFileCacheEntry>> oldRefList,
           bool updatePartNumber,
           out Boolean cancelCopy,
           IProgressNotifier progressNotifier)
        {
            cancelCopy = false;
            List<PluginVersionDependency> children = parent.ChildDependencies;

            // filter the children with "Inventor" link type.
            // so we can handler rectangular link ( link, but not reference)
            children = FilterChildrenOnInventorLink(children);

            // Can skip reference processing if there are no children.
            if (children.Count <= 0 || oldRefList == null || oldRefList.Count <= 0)
            {
                // a new Inventor file without references to update still gets its properties updated
                if (Utils.Path.HasExtension(parent.FileVersion.Name, inventorExtensions)
                    && parent.OperationType == PluginOperationNode.FileOperationType.RevisionAdd)
                {
                    // Open the current Inventor file
                    string file = parent.FullyQualifiedNewFile;
                    PluginStatus status = OpenApprenticeDoc(apprentice, file);

                    if (status == null || (status.Success == true))
                    {
                        // update the PartNumber with the new file name
                        if (parent.OperationType == PluginOperationNode.FileOperationType.RevisionAdd)
                        {
                            // The part number becomes NewFileName without its extension, so
                            // "Bracket_02.ipt" gives "Bracket_02"; the date property is set to the
                            // local current time either way.
                            if (updatePartNumber == true)
                            {
                                // update the file name
                                String partNumber = System.IO.Path.GetFileNameWithoutExtension(parent.NewFileName);

                                Connectivity.Request.Document.Request.File.UpdateFileMetadata fileUpdatePartRequest =
                                   new Connectivity.Request.Document.Request.File.UpdateFileMetadata(ConnectionManager.Instance.Connection,
                                      Connectivity.Request.Document.Internal.Utils.PropertyUpdateMode.PartNumber,
                                      file, partNumber);

                                RequestRuntimeManager.Instance.RequestExecutor.Execute(fileUpdatePartRequest);
                            }


                            Connectivity.Request.Document.Request.File.UpdateFileMetadata fileUpdateDateRequest =
                               new Connectivity.Request.Document.Request.File.UpdateFileMetadata(ConnectionManager.Instance.Connection,
                                  Connectivity.Request.Document.Internal.Utils.PropertyUpdateMode.DateTime,
                                  file, System.DateTime.Now);

                            RequestRuntimeManager.Instance.RequestExecutor.Execute(fileUpdateDateRequest);
                            // If this is an iPart/iAssemblyFile, remove it from the Children
                            // so we won't attempt to change it's references since there are none
                            if (parent.FileVersion.FileClass == Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.ConfigurationFactory)
                            {
                                // A factory file has its member link broken and loses one member
                                // from children; its class is then reset, so this runs only once
                                // per node.
                                BreakConfigMemberLink(apprentice, parent, ref children);
                            }

                        }

                        // Redirection info for the node's local root is saved before the document
                        // closes; if the open fails, this branch saves nothing and reports no
                        // status.
                        apprentice.SaveRedirectionInfo(ConnectionManager.Instance.Connection, parent.LocalRootDir);
                        // close current Doc
                        apprentice.CloseDoc();

                    }
                }

                // no reference update needed, return null
                return null;
            }

            List<PluginStatus> results = new List<PluginStatus>();

            // oldRefList.Count is >0 if one or more References were Updated
            // so send them to the UpdateAllReferences service request
            if (oldRefList.Count > 0)
            {
                string file = parent.FullyQualifiedNewFile;

                // Open the current Inventor file
                PluginStatus status = OpenApprenticeDoc(apprentice, file);

                if (status == null || (status.Success == true))
                {

                    if (parent.OperationType == PluginOperationNode.FileOperationType.RevisionAdd)
                    {
                        // Here the part number is derived from the fully qualified new path rather
                        // than from NewFileName as in the early branch.
                        if (updatePartNumber == true)
                        {
                            // update the file name
                            string partNumber = System.IO.Path.GetFileNameWithoutExtension(file);

                            Connectivity.Request.Document.Request.File.UpdateFileMetadata fileUpdatePartRequest =
                               new Connectivity.Request.Document.Request.File.UpdateFileMetadata(ConnectionManager.Instance.Connection,
                                  Connectivity.Request.Document.Internal.Utils.PropertyUpdateMode.PartNumber,
                                  file, partNumber);

                            RequestRuntimeManager.Instance.RequestExecutor.Execute(fileUpdatePartRequest);
                        }

                        Connectivity.Request.Document.Request.File.UpdateFileMetadata fileUpdateDateRequest =
                           new Connectivity.Request.Document.Request.File.UpdateFileMetadata(ConnectionManager.Instance.Connection,
                              Connectivity.Request.Document.Internal.Utils.PropertyUpdateMode.DateTime,
                              file, System.DateTime.Now);

                        RequestRuntimeManager.Instance.RequestExecutor.Execute(fileUpdateDateRequest);


                        // if it's an iPart/iAssemblyFile, remove it from the Children
                        // so we won't attempt to change it's references since there are none
                        if (parent.FileVersion.FileClass == Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.ConfigurationFactory)
                        {
                            BreakConfigMemberLink(apprentice, parent, ref children);
                        }
                    }

                    // children may have lost a configuration member above; children being deleted,
                    // and children without old entries, are skipped.
                    foreach (PluginVersionDependency fileDep in children)
                    {
                        if (progressNotifier.CancellationPending)
                        {
                            cancelCopy = true;
                            break;
                        }


                        // Check for DB entry and if operation type is not delete
                        if (oldRefList.ContainsKey(fileDep.OperationNode) && fileDep.OperationNode.OperationType != PluginOperationNode.FileOperationType.RevisionDelete)
                        {
                            // Get the old reference list
                            List<ReferenceFileCacheEntry> oldList = oldRefList[fileDep.OperationNode];

                            // get the new location of the child file
                            string newRelativePath = fileDep.OperationNode.FullyQualifiedNewFile;

                            // An empty new path leaves the child's cached entries unchanged.
                            if (newRelativePath.Length > 0)
                            {
                                progressNotifier.Status = RequestWrapper.FormatUserReadablePath(
                                   String.Format(Strings.copyUpdateReferenceFileLabel,
                                   Path.GetFileName(file), Path.GetFileName(newRelativePath)),
                                   Path.DirectorySeparatorChar);

                                // Call Apprentice to save the new child filename
                                // in the $/OldFileName.iam/ configuration Entry
                                apprentice.SetCacheReferencedFileName(oldList, newRelativePath);

                                // A status is reported only when the new path differs from the old
                                // local path, ignoring case; rewriting to the same path adds
                                // nothing.
                                if (fileDep.OperationNode.OperationType != PluginOperationNode.FileOperationType.RevisionDelete &&
                                    String.Compare(newRelativePath, fileDep.OperationNode.LocalPath, true) != 0)
                                {
                                    string message = String.Format(Strings.ReferenceUpdated,
                                        System.IO.Path.GetFileName(parent.FileVersion.Name),
                                        System.IO.Path.GetFileName(fileDep.OperationNode.LocalPath),
                                        System.IO.Path.GetFileName(newRelativePath));

                                    results.Add(new PluginStatus(parent.FileVersion.Name,
                                                                PluginStatus.PluginStatusCode.Success,
                                                                message));
                                }
                            }
                        }
                    }

                    apprentice.SaveRedirectionInfo(ConnectionManager.Instance.Connection, parent.LocalRootDir);
                    // close current Doc
                    apprentice.CloseDoc();
                }
                else
                {
                    // A document that could not be opened yields only its failure status.
                    results.Add(status);
                }
            }
            // Empty when the document opened but no reference path changed.
            return results;
        }

        /// <summary>
        /// Breaks the open factory document's member link in Apprentice, then removes the first
        /// child whose file class is ConfigurationMember from children and from
        /// parent.ChildDependencies, so that member is not rewritten. Only one member is removed,
        /// because the outer loop breaks after the first hit.
        /// </summary>
        private static void BreakConfigMemberLink(Apprentice apprentice, PluginOperationNode parent, ref List<PluginVersionDependency> children)
        {
            apprentice.BreakConfigMemberLink();
            // are there members of the iPart/iAssyFile in the Children list
            for (int i = 0; i < children.Count; i++)
            {
                PluginVersionDependency child = children[i];

                if (child.OperationNode.FileVersion.FileClass == Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.ConfigurationMember)
                {
                    // the iPart/iAssemblyFile references need not be Updated, so
                    // get rid of the iPart/iAssyFile member file from the Children
                    children.RemoveAt(i);

                    // and, since the file.Parent is included in the project file,
                    // get rid of the iPart/iAssembly member child file from the 
                    // Parents Dependencies list as well
                    int j = 0;
                    while (i < parent.ChildDependencies.Count)
                    {
                        PluginVersionDependency dep = parent.ChildDependencies[j];

                        if (dep == child)
                        {
                            parent.ChildDependencies.RemoveAt(j);
                            break;
                        }

                        j++;
                    }
                    break;
                }
            }

            // Resetting the class to None makes later ConfigurationFactory checks on this node
            // fail.
            parent.FileVersion.FileClass = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.None;
        }
        /// <summary>
        /// Opens filename in the given Apprentice and returns null on success, leaving the document
        /// open for the caller to close. Instead of throwing, it returns a Failure status when
        /// OpenDoc throws (with the exception message), when no document name is set afterwards, or
        /// when the file needs migration; in that last case the document is closed first and the
        /// status carries only the file name.
        /// </summary>
        public static PluginStatus OpenApprenticeDoc(Apprentice apprentice, string filename)
        {
            try
            {
                apprentice.OpenDoc(filename);
            }
            catch (Exception e)
            {
                return new PluginStatus(filename, PluginStatus.PluginStatusCode.Failure, e.Message);
            }

            if (apprentice.DocFileName == null)
            {

                return new PluginStatus(filename, PluginStatus.PluginStatusCode.Failure,
                    Strings.copyCannotOpenFile);
            }

            if (apprentice.DocNeedsMigrating == true)
            {
                apprentice.CloseDoc();
                return new PluginStatus(Path.GetFileName(filename), PluginStatus.PluginStatusCode.Failure,
                    Strings.copyFileNeedsToBeMigrated);
            }

            return null;
        }
        /// <summary>
        /// True when every child has opType, and also when there are no children.
        /// </summary>
        private static bool CheckAllChildrenForOperation(PluginOperationNode opNode, PluginOperationNode.FileOperationType opType)
        {
            bool allMatchingOp = true;

            if (opNode.ChildDependencies.Count > 0)
            {
                foreach (PluginVersionDependency child in opNode.ChildDependencies)
                {
                    if (child.OperationNode.OperationType != opType)
                    {
                        allMatchingOp = false;
                        break;
                    }
                }
            }

            return allMatchingOp;
        }

        /// <summary>
        /// Starts at the vault root "$/" and walks the nodes' project-file folders. A folder at or
        /// below the current one replaces it, a folder above it is ignored, and a folder on another
        /// branch makes the result null. Nodes without a project file are skipped, so with none the
        /// root is returned. Example: "$/A" then "$/A/B" gives "$/A/B"; adding "$/C" gives null.
        /// </summary>
        public static VirtualFolder GetCommonCOI(List<PluginOperationNode> deps)
        {
            VirtualFolder vf = VirtualFolder.FromVirtualFolderPath("$/");

            foreach (PluginOperationNode opNode in deps)
            {
                if (opNode.ProjectFile != null)
                {
                    VirtualFolder vfCurrent = opNode.ProjectFile.VirtualPath;

                    if (vfCurrent.IsEqualOrSubFolderOf(vf, true) == true)
                    {
                        vf = vfCurrent;
                        continue;
                    }
                    else if (vf.IsEqualOrSubFolderOf(vfCurrent, true))
                    {
                        continue;
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            return vf;
        }

        /// <summary>
        /// Creates and disposes a separate Apprentice on each call.
        /// </summary>
        public static bool IsInventorDWG(string fullFileName)
        {
            using (Connectivity.Request.Util.Apprentice.Apprentice apprentice = new Connectivity.Request.Util.Apprentice.Apprentice())
            {
                return apprentice.IsInventorDWG(fullFileName);
            }
        }
    }
}
