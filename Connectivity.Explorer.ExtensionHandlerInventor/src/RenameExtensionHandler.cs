using System;
using System.IO;
using System.Collections.Generic;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Util.Apprentice;
using Connectivity.Services.Document;
using Connectivity.Request.Vault;
using Connectivity.Request.Vault.Request.InventorProjectFile;
using Connectivity.Request.ExtensionHandler.FileResolution;
using Connectivity.Explorer.Document;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Common.Utils;
using Connectivity.Application.VaultBase;
using Autodesk.Connectivity.WebServices;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
using Path = Connectivity.Common.Utils.Path;
using GetFileVersionDependentsHelper = Connectivity.Explorer.Document.GetFileVersionDependentsHelper;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    /// <summary>
    /// Inventor-specific rename extension handler.
    /// </summary>
    public class RenameExtensionHandler : IRenameExtensionHandler
    {
        /// <summary>
        /// Created on first need by AcquireRename or GetDependents, consumed by DoRename, and
        /// dropped only in PostProcess, so one cache spans a whole rename cycle and collects every
        /// file acquired before it.
        /// </summary>
        private InventorRenameCache m_renameCache;

        // these are the valid inventor extensions
        private static readonly string[] inventorExtensions = new string[] { ".iam", ".ipn", ".ipt", ".idw", ".dwg" };

        /// <summary>
        /// Constructor.
        /// </summary>
        public RenameExtensionHandler()
        {
        }

        /// <summary>
        /// Performs a rename by renaming files, updating references, and replacing the parent reference.
        /// 
        /// This method is overridden because we do not want to proceed if there is no project file. 
        /// The only file Inventor will allow to be saved without a project file is a DWG.
        /// </summary>
        /// <param name="progressNotifier">object used to notify the main application of rename progress.</param>
        /// <param name="renameResults">an out parameter that will hold the rename results, whether they were
        /// warnings, statuses, or errors.</param>
        /// <returns>returns false if it was determined that rename could not be completed.
        /// renameResults will hold the result with a message stating the reason we failed if this happens.</returns>
        public bool DoRename(IProgressNotifier progressNotifier, out List<RenameResult> renameResults, out Dictionary<string, string> mapProjectNodeUsed)
        {
            // Assigned first because an out parameter must be set on every path, including the
            // early return when nothing was acquired.
            mapProjectNodeUsed = new Dictionary<string, string>();

            // A null cache means AcquireRename was never called for this cycle, so there is
            // nothing to rename and no results to report.
            if (m_renameCache == null)
            {
                renameResults = null;
                return false;
            }

            bool ret = m_renameCache.PerformRename(progressNotifier, out renameResults, out mapProjectNodeUsed);

            // The temp directory is cleared so the next AcquireRename takes LocalRootDir from its
            // own first operation node instead of reusing this one.
            m_renameCache.TempDir = string.Empty;

            return ret;
        }

        /// <summary>
        /// This method is called after the file rename process so that the factory folders used to rename are now
        /// renamed.
        /// </summary>
        /// <param name="progressNotifier">object used to notify the main application of rename progress.</param>
        /// <param name="renameResults">an out parameter that will hold the rename results, whether they were 
        /// warnings, statuses, or errors.</param>
        /// <returns>returns false if it was determined that rename could not be completed.
        /// renameResults will hold the result with a message stating the reason we failed if this happens.</returns>
        public bool PostProcess(IProgressNotifier progressNotifier, out List<RenameResult> renameResults)
        {
            if (m_renameCache != null)
            {
                // Factory folders are updated only after the file rename, because they are renamed
                // to match files that now carry their new names.
                renameResults = m_renameCache.UpdateFactoryFolders();

                // Dropping the cache ends the cycle; a later AcquireRename or GetDependents starts
                // a fresh one rather than adding to stale entries.
                m_renameCache = null;
            }
            else
            {
                renameResults = new List<RenameResult>();
            }

            // Always false, whether or not factory folders were updated; any problems are reported
            // only through renameResults.
            return false;
        }

        /// <summary>
        /// Returns the file name restriction information for files in Inventor.
        /// </summary>
        /// <param name="fileName">Gets the rename 'allowed' string described above.</param>
        public string GetRenameFileRestriction(string fileName)
        {
            return null;
        }

        /// <summary>
        /// This method is called before checkout to determine whether a shared or local copy as well as a  
        /// precheck is required before a rename or replace operation is performed. This method checks to see if a 
        /// precheck is required. A precheck is performed to see if a part number hasn't been changed. If
        /// the user chooses to update all part numbers associated with the file affected by the operation,
        /// we don't need to perform a precheck because the part number of the file we affect will 
        /// automatically be changed.
        /// </summary>
        /// <param name="fileVersion">The fileVersion that is about to be operated on.</param>
        /// <returns>Returns true if precheck is required. Otherwise false.</returns>
        public bool IsPrecheckRequired(FileVersion fileVersion)
        {
            return false;
        }

        /// <summary>
        /// Returns true if the passed in file supports editing of the 'part number' property
        /// </summary>
        /// <param name="fileName">File name </param>
        public bool SupportsPartNumber(string fileName)
        {
            // Project files are the one type that never carries an editable part number; every
            // other name, with or without an extension, returns true.
            if (Path.HasExtension(fileName, ".ipj"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true if the passed in file is an Inventor project file
        /// </summary>
        /// <param name="fileName">File name </param>
        public bool IsProjectFile(string fileName)
        {
            return Path.HasExtension(fileName, ".ipj");
        }

        /// <summary>
        /// Determines if a child was manually attached in the Inventor environment
        /// </summary>
        /// <param name="parent">Parent operation node</param>
        /// <param name="child">Child operation node</param>
        private bool IsManualAttachment(PluginOperationNode parent, PluginOperationNode child)
        {
            // Check if we manually attached the child to the parent
            foreach (PluginVersionDependency cd in parent.ChildDependencies)
            {
                // Only a dependency that is both to this exact child node and flagged ManualAdd
                // counts; the same child linked automatically does not.
                if ((cd.OperationNode == child) &&
                    (cd.ManualAdd))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Performs necessary Inventor file operations that require acquiring client caches of the files,
        /// modifying, and saving files to the local working set. This "acquisition" is done to gather
        /// rename file information so that an actual rename can be performed when the UpdateCache
        /// method of the update cache is called.
        /// </summary>
        /// <param name="childFile">the child file representing a file that we are renaming.</param>
        /// <param name="newName">the new name of the file.</param>
        /// <param name="updatePartNumber">
        ///     If true, part number is to be changed in addition to the file name for the current file, factory, 
        ///     or derived instances (top level ipt in a iam, ipt in an ipn).
        /// </param>
        /// <param name="operationNodes">the parent operationNodes to map files to.</param>
        public void AcquireRename(File childFile,
                                  string newName,
                                  bool updatePartNumber,
                                  List<PluginOperationNode> operationNodes)
        {
            if (m_renameCache == null)
            {
                // The cache may already exist from GetDependents on a factory file, so it is kept
                // rather than replaced to preserve the factory entries added there.
                m_renameCache = new InventorRenameCache();
            }

            // create an apprentice handle and open the files
            using (Apprentice aprentice = new Apprentice())
            {
                PluginOperationNode changedNode = null;

                // find the node that is being changed first
                foreach (PluginOperationNode opNode in operationNodes)
                {
                    // Only the first node's LocalRootDir is kept, because later nodes see a
                    // non-empty TempDir and skip this step.
                    if (StringUtils.IsNullOrEmpty(m_renameCache.TempDir))
                    {
                        m_renameCache.TempDir = opNode.LocalRootDir;
                    }

                    // if the node exists in our operation list set its new name and update it in our memory list
                    if (opNode.Processed == false && opNode.FileVersion.File.Id == childFile.Id)
                    {
                        // Only an unprocessed node whose file id matches takes the new name; the
                        // loop stops at the first match, so a duplicate node for the same file
                        // keeps its old name.
                        opNode.NewFileName = newName;

                        // If no node matches, changedNode stays null and reading LocalPath below
                        // throws.
                        changedNode = opNode;

                        break;
                    }
                }

                // get the full path to the new file name
                FileInfo newFileInfo = new FileInfo(changedNode.LocalPath);
                // The new name is placed in the same local directory as the old file, e.g.
                // C:\Work\Parts\old.ipt with newName new.ipt gives C:\Work\Parts\new.ipt.
                string newFilePath = newFileInfo.DirectoryName + System.IO.Path.DirectorySeparatorChar + newName;

                // This reads the node's own flag, not the updatePartNumber argument, which is
                // passed separately to the reference and rename entries below.
                if(changedNode.UpdatePartNumber)
                {
                        m_renameCache.AddUpdatePartNumberInfo(new ReferenceReplace(newFileInfo.FullName, newFilePath, changedNode.UpdatePartNumber));
                }

                bool bIsReplace = false;

                // cycle through all the files in the operation list and update the references if necessary
                foreach (PluginOperationNode node in operationNodes)
                {
                    // if this is the factory node, add it to the rename cache
                    if (node.Factory != null)
                    {
                        // Every node with a factory is registered, including the changed node and
                        // nodes the filter below skips.
                        m_renameCache.AddMember(node);
                    }

                    // if we are not error checking the rename file and the file is not manually attached by the user and 
                    // it is one of the file types inventor handles create an update cache
                    if ((String.Compare(node.LocalPath, changedNode.LocalPath, true) != 0) &&
                        (!IsManualAttachment(node, changedNode)))
                    {
                        // The changed file itself and parents the user attached by hand are
                        // skipped; only the other nodes get a reference replace.
                        FileInfo fileInfo = new FileInfo(node.LocalPath);

                        if (Path.HasExtension(fileInfo.FullName, ".iam", ".ipn", ".ipt", ".idw", ".dwg"))
                        {
                            // instruct the Apprentice utility to get all libraries knowing the associated project file
                            if (node.ProjectFile == null)
                            {
                                // We didn't get a valid project file, and can't determine one because the file is not in a project workspace.
                                // so see if file is being modified (checked out) without the project file, if so then we cannot rename/replace 
                                // because Inventor files always needs a project file, the only file we can modify is a standalone DWG.
                                string virtualFolderPath = node.VirtualPath.GetFolderPath().ToString();
                                // Without a project file, a file may be modified only from a
                                // library folder; anywhere else the whole acquisition stops with
                                // the no-project-file message.
                                Folder virtualFolder = RequestWrapper.GetFolderByPathRequestWrapper(virtualFolderPath);
                                bool isLibraryFolder = virtualFolder.IsLibrary;
                                if (isLibraryFolder)
                                {
                                    // A library file is recorded with a null project file so later
                                    // steps know it has none.
                                    m_renameCache.AddProjectFileMapping(node.LocalPath, null);
                                }
                                else
                                {
                                    throw new Exception(Connectivity.Explorer.ExtensionHandlerInventor.Strings.noProjectFile);
                                }
                            }
                            else
                            {
                                m_renameCache.AddProjectFileMapping(node.LocalPath, node.ProjectFile.LocalPath);
                            }

                            // With no project file, count stays 0, so the library match below
                            // never runs and only the reference replace is added.
                            int count = 0;
                            string[] names = new string[0], paths = new string[0], vaultPaths = new string[0];

                            // get all libraries if project file is valid
                            if (node.ProjectFile != null)
                            {
                                // The project file must be set before Libraries is called so the
                                // library list comes from that project.
                                aprentice.ProjectFile = node.ProjectFile.LocalPath;

                                m_renameCache.AddProjectFileMapping(node.LocalPath, node.ProjectFile.LocalPath);

                                aprentice.Libraries(out count, ref paths, ref names);

                                // create a place to put all the real paths for the library symbol names

                                vaultPaths = new string[count];
                                for (int i = 0; i < count; i++)
                                {
                                    string path = paths[i];
                                    // Each library's local path is paired by index with its vault
                                    // path; paths, names and vaultPaths share the same index.
                                    vaultPaths[i] = aprentice.GetLibraryVault(path);
                                }
                            }

                            // here we replace the library paths incase they are in a workspace/working directory of the current user
                            // we cycle through all of the libraries, and use the longest one that is equal of paths that 
                            // the changed node has in its virtual path
                            int useLongest = -1; // the index of the array item we should use
                            int longestName = 0; // the length of the current use longest name

                            // get the longest match
                            for (int i = 0; i < count; i++)
                            {
                                string temp = vaultPaths[i];
                                string tmpPath = changedNode.VirtualPath.ToString();

                                int nameLen = temp.Length;
                                int tmpLen = tmpPath.Length;

                                // This is a case-sensitive prefix test on the changed node's vault
                                // path, and the longest matching prefix wins. For example, $/Libs
                                // (6 characters) and $/Libs/Std (10 characters) both match
                                // $/Libs/Std/bolt.ipt, and $/Libs/Std is chosen.
                                if (nameLen > longestName && tmpLen >= nameLen && tmpPath.Substring(0, nameLen) == temp)
                                {
                                    // The strict greater-than means the first of two equally long
                                    // matches is kept.
                                    longestName = nameLen;
                                    useLongest = i;
                                }
                            }

                            // if we found a longest name, attempt to update vault paths to point to the working dir
                            if (useLongest != -1)
                            {
                                string fileFrom = changedNode.LocalPath;
                                // This cuts the virtual path to the matched library prefix, e.g.
                                // $/Libs/Std/bolt.ipt with longestName 10 becomes $/Libs/Std.
                                string vaultPath = changedNode.VirtualPath.ToString().Substring(0, longestName);
                                string workspaceDir = String.Empty;

                                // this is annoying, the paths do not contain the first two characters which should be $/
                                // so we have to remove the $/ and replace / with \ so that paths match
                                vaultPath = vaultPath.Substring(2).Replace(System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar);

                                // now we search the local path for that portion of the path, and that name is the working directory
                                int index = fileFrom.LastIndexOf(vaultPath + System.IO.Path.DirectorySeparatorChar);

                                // The last occurrence followed by a separator is used, so Libs\Std
                                // matches a whole folder and not part of a longer folder name.
                                if (index != -1)
                                {
                                    // The workspace directory keeps everything up to and including
                                    // the library folder, e.g. C:\Work\Libs\Std\bolt.ipt becomes
                                    // C:\Work\Libs\Std; with no match it stays empty.
                                    workspaceDir = fileFrom.Substring(0, index + vaultPath.Length);
                                }

                                // replace all of the vault paths
                                m_renameCache.AddLibraryMapping(paths[useLongest], workspaceDir, vaultPaths[useLongest], node.ProjectFile.LocalPath);
                            }

                            // Once any qualifying node gets a reference replace, the plain rename
                            // below is skipped.
                            bIsReplace = true;
							
                            // add a reference replace if it is one of our legitimate file types
                                m_renameCache.AddReferenceReplace(changedNode.LocalPath, newFilePath, node.LocalPath, updatePartNumber);
                        }
                    }
                }
                // if no files reference this file, then just rename it
                if (bIsReplace == false)
                {
                    // instruct the update cache to rename the file
                    m_renameCache.AddRename(changedNode.LocalPath, newFilePath, updatePartNumber);
                }
            }
        }
        
        /// <summary>
        /// Called only after a successful rename; it uses the cache from this cycle, which is null
        /// once PostProcess has run.
        /// </summary>
        public void OnRenameSucceeded(ref List<RenameResult> renameResults)
                {
                    // update part number if told to
            m_renameCache.UpdatePartNumber(ref renameResults);
        }
                

        /// <summary>
        /// Gets the hidden dependencies associated with the specified parent operation node.
        /// </summary>
        /// <param name="parentOpNode">the parent operation node to get the hidden dependencies for.</param>
        /// <returns>returns the hidden dependencies associated with this node.</returns>
        public List<PluginOperationNode> GetAdditionalDependents(PluginOperationNode parentOpNode)
        {
            // set up our own operation node dictionary
            if (FixReferenceUtils.IsProjectFile(parentOpNode.FileVersion.Name) || parentOpNode.ProjectFile != null)
            {
                // ignore this call if it is a project file, or we already have one
                return new List<PluginOperationNode>();
            }

            // The single node is wrapped in a list only because GetParentProjectFiles takes a
            // list.
            List<PluginOperationNode> dependsConvert = new List<PluginOperationNode>();
            dependsConvert.Add(parentOpNode);

            // locate all of the project files
            List<PluginOperationNode> parentProjectFiles = GetParentProjectFiles(dependsConvert);

            // cycle through all of them and make them hidden so they do not show up, but still get downloaded
            foreach (PluginOperationNode projNode in parentProjectFiles)
            {
                // Project files are downloaded with the operation but can never be checked out.
                projNode.CheckoutAllowed = false;
            }

            SetDefaultOpTypes(parentProjectFiles);

            return parentProjectFiles;
        }

        /// <summary>
        /// Gets the file dependents
        /// </summary>
        /// <param name="fileVersion">This is the file version we are trying to get dependents for.</param>
        /// <param name="includeDwf">Whether to include the dependent dwf file.</param>
        /// <param name="fvdHelper">This is an out parameter describing the helper object.</param>
        /// <returns>Returns the list of dependents (based on data from a server request).</returns>
        public List<PluginOperationNode> GetDependents(Connectivity.Services.Document.FileVersion fileVersion, bool includeDwf, ref GetFileVersionDependentsHelper fvdHelper)
        {
            List<PluginOperationNode> excludedParents = null;
            List<PluginOperationNode> restoredParents = null;

            // get our dependents
            List<PluginOperationNode> opNodes =
                RenameExtHandler.GetDependentOperationNodes(fileVersion, includeDwf, new GetFileVersionDependentsHelper.FilterParentDelegate(this.FilterParent), ref fvdHelper, out excludedParents, out restoredParents);

            // if we are dealing with a factory member, give a good name to the parent we found in the case that we need to rename
            if (fileVersion.FileClass == FileClassification.ConfigurationMember &&
                excludedParents != null)
            {
                // This assumes the dependency lookup returns at least one restored parent, with
                // index 0 as the file itself; an empty list throws here and again below.
                PluginOperationNode opNode = restoredParents[0];

                foreach (PluginOperationNode pop in excludedParents)
                {
                    // Only a configuration factory among the excluded parents is added back and
                    // linked as the member's factory.
                    if (pop.FileVersion.FileClass == FileClassification.ConfigurationFactory)
                    {
                        // get the factory file this design is associated with
                        List<FileVersion.Dependency> fvdList = RequestWrapper.GetChildDependenciesRequestWrapper(pop.FileVersion, false, false, Connectivity.Services.Document.File.Attributes.All, false);

                        // get the op nodes to hook up the dependents to the parent
                        // the Add() method adds the parents 2 levels up so this is what we want
                        fvdHelper.BuildOpNodesNoCache(pop, fvdList);

                        // this node is a parent and should be included in the dependents
                        opNodes.Add(pop);

                        if (m_renameCache == null)
                        {
                            m_renameCache = new InventorRenameCache();
                        }

                        // The factory is stored on the member node and not in the cache;
                        // AcquireRename registers it later when it sees that node's Factory.
                        opNode.Factory = pop;
                    }
                }
            }
            else if (fileVersion.FileClass == FileClassification.ConfigurationFactory)
            {
                if (m_renameCache == null)
                {
                    m_renameCache = new InventorRenameCache();
                }

                // A factory being renamed itself is registered with the cache now so its members'
                // folders can follow.
                m_renameCache.AddFactory(restoredParents[0]);
            }

            // if there is a factory, add it to this list so that it gets downloaded with this file too
            PluginOperationNode parent = restoredParents[0];
            // This is the node's own ParentDependencies list, so adding the factory below changes
            // that node's data and does not only affect the local list.
            List<PluginOperationNode> additionalDependents = parent.ParentDependencies;
            if (parent.Factory != null)
            {
                additionalDependents.Add(parent.Factory);
            }

            // get local and virtual paths
            fvdHelper.GetVirtualPaths(opNodes);

            // add the project files for each parent file version
            List<PluginOperationNode> parentProjectFiles = GetParentProjectFiles(additionalDependents);

            // cycle through all of them and make them hidden so they do not show up, but still get downloaded
            foreach (PluginOperationNode projNode in parentProjectFiles)
            {
                projNode.CheckoutAllowed = false;
            }

            // also add a pop for the actual inventor designs
            opNodes.AddRange(parentProjectFiles);

            // Runs after the project files are appended, so they are also typed: index 0 becomes
            // UNCHECKED, and every later node becomes LOOSE_FILES unless it is already unchecked
            // or is the design's DWF.
            SetDefaultOpTypes(opNodes);

            return opNodes;
        }
        /// <summary>
        /// Determines whether or not the parent child relationship is a "restorable" relationship, meaning
        /// whenever a relationship shows up in the Inventor example, it is always an "out of date" derived or content
        /// center relationship. These relationships if included in the replace operation, will be restored causing 
        /// dialog boxes and rule violations on non-generated files.
        /// </summary>
        /// <param name="parent">the parent</param>
        /// <param name="child">the child</param>
        /// <returns>True if fixable. Otherwise false.</returns>
        public bool IsFixableDependent(PluginOperationNode parent, PluginOperationNode child)
        {
            return true;
        }

        /// <summary>
        /// Filter the specified parent depdencency. Returns if false if the specified parent should not be
        /// included.
        /// </summary>
        /// <param name="fvd">The parent dependency to filter</param>
        public bool FilterParent(FileVersion.Dependency fvd)
        {
            return false;
        }

        /// <summary>
        /// DWG parents count only as design visualizations; other DWGs and all non-Inventor
        /// extensions are rejected.
        /// </summary>
        private bool IsValidParent(FileVersion fv)
        {
            // if this is a design file, create a list with only it 
            if (Path.HasExtension(fv.Name, inventorExtensions))
            {
                // if it is a DWG it is only valid if it is a design visualization

                if (Path.HasExtension(fv.Name, ".dwg") &&
                    fv.FileClass != FileClassification.DesignVisualization)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// This method creates a list of all of the parent file versions.
        /// </summary>
        /// <param name="parentDeps">The list of parent file versions to add as children to the project file</param>
        /// <returns>the list of parent file versions</returns>
        private List<PluginOperationNode> GetParentProjectFiles(List<PluginOperationNode> parentDeps)
        {
            // for performance reasons, and because for the moment we have to make incheckout calls to get the
            // project file, get the current active project file in the workspace up front (instead of once per
            // file version)
            GetUserSpecifiedInventorProjectFile getUserSpecifiedProjectFileRequest = new Connectivity.Request.Vault.Request.InventorProjectFile.GetUserSpecifiedInventorProjectFile();
            // The active project is looked up once for all parents instead of once per file.
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getUserSpecifiedProjectFileRequest);
            string currentProj = getUserSpecifiedProjectFileRequest.Result;

            // set project files
            GetInventorProjectFile getProjectFile = new GetInventorProjectFile(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, currentProj);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getProjectFile);
            File projFile = getProjectFile.Result;

            // blow up if we don't have a valid project file
            if (projFile == null)
            {
                // Every rename in this handler depends on one project file, so a missing one
                // aborts before any node is changed.
                throw new Exception(Connectivity.Explorer.ExtensionHandlerInventor.Strings.noProjectFile);
            }

            PluginOperationNode projOp = new PluginOperationNode(
                projFile.FileVersion, 
                VirtualFolder.FromVirtualFolderPath(projFile.ParentFolders[0].FullName));

            // now iterate through the parent dependencies and point all valid ones (inventor parts and assemblies)
            // to the project file node
            foreach (PluginOperationNode descendantOp in parentDeps)
            {
                if (IsValidParent(descendantOp.FileVersion))
                {
                    // Every valid parent shares this one project node, and invalid parents keep
                    // their current project file.
                    descendantOp.ProjectFile = projOp;
                }
            }

            // create the list to return
            List<PluginOperationNode> hiddenDependents = new List<PluginOperationNode>();

            // The result always holds exactly one node, the project file, even when no parent was
            // valid.
            hiddenDependents.Add(projOp);

            return hiddenDependents;
        }

        /// <summary>
        /// Sets the default operation types on all op nodes in our list.
        /// </summary>
        /// <param name="dependents">the dependent list to set the default operation type on</param>
        private void SetDefaultOpTypes(List<PluginOperationNode> dependents)
        {
            if (dependents.Count == 0)
            {
                return;
            }

            // this is a special case that needs to be considered. If the file we are renaming
            // also has a DWF file and that DWF file has attachments we must ignore the attachments
            PluginOperationNode opNode = dependents[0];

            // The first node is always reset, even if it already had another type.
            opNode.OperationType =
                PluginOperationNode.FileOperationType.UNCHECKED;

            // this is the dwf file version
            FileVersion dwfFileVersion = RequestWrapper.GetAssociatedDWFFileVersionRequestWrapper(opNode.FileVersion);

            // skip the first file because we just handled it
            for (int i = 1; i < dependents.Count; i++)
            {
                PluginOperationNode node = dependents[i];

                // if this file is unchecked, leave it as it is
                if (node.OperationType == PluginOperationNode.FileOperationType.UNCHECKED)
                {
                    // A node that is already unchecked keeps that state; it is never changed to
                    // LOOSE_FILES.
                    continue;
                }

                // if this is the dwf file associated with our design, set unchecked
                if (dwfFileVersion != null &&
                    dwfFileVersion.MasterId == node.FileVersion.MasterId)
                {
                    // MasterId is compared so any version of the associated DWF is excluded, not
                    // just the exact one returned.
                    node.OperationType = PluginOperationNode.FileOperationType.UNCHECKED;
                }

                else
                {
                    // otherwise set it to loose files
                    node.OperationType = PluginOperationNode.FileOperationType.LOOSE_FILES;
                }
            }
        }
    }
}
