using System;
using System.Collections.Generic;
using System.IO;

using Connectivity.Request.Document;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Runtime;
using Connectivity.Request.Common.Internal.Utils;
using Connectivity.Request.Vault;

using Services = Connectivity.Services;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    [ExtensionHandler(new string[] { "dwg", "dws", "dgn", "hlm", "s01", "sht", "dgnlib", "rdl", "wdp"},
        FileOwner = FileOwner.ExtensionHandler)]
    class CopyExtensionHandler : ICopyExtensionHandler
    {
        #region Variables

        private List<PluginOperationNode> m_opNodes;
        private Dictionary<string, List<PluginVersionDependency>> m_oldRefMap;
        private PluginOperationNode m_coneNode;
        private bool m_bProjectCopy;
        private bool m_hasCloakedFiles;
        private VirtualFolder m_rootFolder = VirtualFolder.FromVirtualFolderPath("$/");
        private Dictionary<PluginOperationNode, List<PluginVersionDependency>> m_nodeToAttachDeps = new Dictionary<PluginOperationNode, List<PluginVersionDependency>>();

        #endregion

        #region ICopyExtensionHandler Members

        // Determine whether the copy design operation supports the selected file
        // options specified are; copy as, copy as with retain to same folder, copy 
        // as with retain to new folder, copy as with no re-attchment
        //
        public bool OperationIsSupportedForSelection(RequestContext rContext, Services.Document.FileVersion fv)
        {
            // just guard in case GUI called for no selection (shouldn't happen)
            if (fv == null) return false;

            VaultRequestEventArgs args = rContext.RequestArgs as VaultRequestEventArgs;
            GetFileVersionDependentsHelper helper = new GetFileVersionDependentsHelper(args.VDFConnection, fv, 
                new EntityClassUtils(rContext).GetEntityClass("FILE").SupportsRevisions, true);
            helper.SupportsDateBiased = true;
            bool isConsumable = fv.LifecycleInfo.IsConsumable;
            PluginOperationNode root = helper.GetChildDependents(rContext, fv, true, true, Services.Document.File.Attributes.None, isConsumable);

            // Check for transformed Synergy files with inventor children
            if (root != null && HasSynergyInventorChildDependencies(root))
            {
                return false;
            }

            return true;
        }

        private bool HasSynergyInventorChildDependencies(PluginOperationNode node)
        {
            return HasSynergyInventorChildDependencies(node, new HashSet<PluginOperationNode>());
        }

        private bool HasSynergyInventorChildDependencies(PluginOperationNode node, HashSet<PluginOperationNode> visited)
        {
            if (!visited.Add(node))
            {
                return false;
            }

            foreach (var child in node.ChildDependencies)
            {
                // A Synergy-transformed file with an Inventor child anywhere below the selection
                // makes the whole selection unsupported.
                if (child.LinkType == "AutoCAD" && child.RefId != null && child.RefId.StartsWith("SYN_INV:"))
                {
                    return true;
                }

                // The search runs depth first through every level, and each node is searched only
                // once, so a cycle in the dependencies ends.
                if (HasSynergyInventorChildDependencies(child.OperationNode, visited))
                {
                    return true;
                }
            }

            return false;
        }

        // To remove all documentation that is pegged to the design file
        //
        public List<PluginOperationNode> RemoveDocumentation(RequestContext rContext,
            List<PluginOperationNode> copyList)
        {
            return copyList;
        }

        // Will include any documentation that is associated to the design files in the selection set,
        // that isn't already in the selection set
        //
        public List<PluginOperationNode> IncludeDocumentation(RequestContext rContext, 
            List<PluginOperationNode> copyList)
        {
            return copyList;
        }

        // This will return the nodes that have been added to the treeview
        //
        public List<PluginOperationNode> IncludeAttachments(RequestContext rContext,
            List<PluginOperationNode> copyList)
        {
            // This restores only what ExcludeAttachments removed; without a prior exclude the map
            // is empty and the list comes back unchanged.
            foreach (KeyValuePair<PluginOperationNode, List<PluginVersionDependency>> map in m_nodeToAttachDeps)
            {
                foreach (PluginVersionDependency dep in map.Value)
                {
                    map.Key.ChildDependencies.Add(dep);
                    if (!copyList.Contains(dep.OperationNode))
                    {
                        copyList.Add(dep.OperationNode);
                    }
                }
            }

            // clear out our local data
            m_nodeToAttachDeps.Clear();

            return copyList;
        }

        // This will return the nodes that have been deleted from the treeview
        //
        public List<PluginOperationNode> ExcludeAttachments(RequestContext rContext,
            List<PluginOperationNode> copyList)
        {
            // The working copy is returned and the input list is iterated unchanged, so removals
            // do not disturb the enumeration.
            List<PluginOperationNode> tempCopyList = new List<PluginOperationNode>(copyList);

            // go through the nodes that are in the list to see if any deps were manually added
            foreach (PluginOperationNode opNode in copyList)
            {
                // Manually attached dependencies are detached from their parents and stored in
                // m_nodeToAttachDeps so IncludeAttachments can restore them later; a node with
                // several parents can be recorded once per parent.
                foreach (PluginOperationNode parentNode in opNode.ParentDependencies)
                {
                    PluginVersionDependency pluginDep;
                    if (IsManualAttachedDependency(opNode, parentNode, out pluginDep))
                    {
                        List<PluginVersionDependency> attachList;
                        if (m_nodeToAttachDeps.ContainsKey(parentNode))
                        {
                            attachList = m_nodeToAttachDeps[parentNode];
                        }
                        else
                        {
                            attachList = new List<PluginVersionDependency>();
                            // save the parent nodes that have been modified
                            m_nodeToAttachDeps.Add(parentNode, attachList);
                        }
                        attachList.Add(pluginDep);
                    }
                }
            }

            // remove these from the tree
            foreach (KeyValuePair<PluginOperationNode, List<PluginVersionDependency>> pair in m_nodeToAttachDeps)
            {
                foreach (PluginVersionDependency dep in pair.Value)
                {
                    pair.Key.ChildDependencies.Remove(dep);
                    tempCopyList.Remove(dep.OperationNode);
                }
            }

            return tempCopyList;
        }

        // This will generate all the dependents for a give Design File that are
        // in the copy design tree
        //
        public List<PluginOperationNode> GetDependents(RequestContext rContext, Services.Document.FileVersion fileVersion,
            bool includeRelatedDocs, bool getLatest, CircularReferenceManager circularReferenceManager)
        {
            VaultRequestEventArgs args = rContext.RequestArgs as VaultRequestEventArgs;
            FixReferenceUtils fixRefUtils = new FixReferenceUtils(rContext);

            GetFileVersionDependentsHelper helper = new GetFileVersionDependentsHelper(args.VDFConnection, fileVersion, 
                new EntityClassUtils(rContext).GetEntityClass("FILE").SupportsRevisions, true);
            helper.SupportsDateBiased = true;

            bool isConsumable = fileVersion.LifecycleInfo.IsConsumable;
            List<PluginOperationNode> copyList = helper.GetChildDependents(rContext, true, getLatest, Services.Document.File.Attributes.ExactVersion, isConsumable);
            helper.GetVirtualPaths(rContext, copyList);
            // The first node returned by the helper is taken as the cone (root) node; an empty
            // list throws here.
            m_coneNode = copyList[0];

            // A project file as the selection switches the whole run to project copy, which
            // changes the operations offered, the defaults, the root folder and the post-copy
            // reference pass.
            if (fixRefUtils.IsAceProjectFile(fileVersion.Name))
            {
                m_bProjectCopy = true;
            }

            // Available operations must be set before the defaults, since SetDefaultOpTypes checks
            // whether CopyAs is supported on the cone node.
            CalculateAvailableOperations(rContext, copyList);
            SetDefaultOpTypes(rContext, copyList);

            // calculate some default values
            if (m_bProjectCopy)
            {
                // In a project copy the root is the cone file's own folder, so the project and all
                // its files are placed relative to it.
                m_rootFolder = m_coneNode.VirtualPath;
            }
            //user a simple algorithm
            else
            {
                // For a non-project copy the root is the common folder of the files that will
                // actually move, after CalculateRootFolder drops the ones that should not widen
                // it.
                m_rootFolder = CalculateRootFolder(rContext, copyList);
            }

            return copyList;
        }

        // This will copy the given Design Files that are in a copy
        // design tree
        //
        public bool DoCopy(RequestContext rContext, IProgressNotifier iProgressNotifier,
        List<PluginOperationNode> depNodes, out List<PluginStatus> copyResults)
        {
            FixReferenceUtils fixRefUtils = new FixReferenceUtils(rContext);

            bool bCancel = false;
            copyResults = new List<PluginStatus>();
            m_oldRefMap = new Dictionary<string, List<PluginVersionDependency>>();
            m_opNodes = depNodes;

            // setup the reference replacements hash table
            bCancel = fixRefUtils.SetupReferenceReplacements(iProgressNotifier, m_oldRefMap, m_opNodes, copyResults);

            // see if we need to cancel
            if (bCancel == false)
            {
                bCancel = CopyFiles(rContext, iProgressNotifier, m_opNodes, copyResults);
            }
            
            return bCancel;
        }

        // This will allow a preprocessing state that a plugin may want to take
        // and as such it will return whether or not the plugin handled it's own
        // pre processing state
        //
        public bool PreCopy(RequestContext rContext, List<PluginOperationNode> copyFiles)
        {
            // Nothing to do here
            return true;
        }

       // This will allow a post processing state that a plugin may want to take
        // and as such it will return whether or not the plugin handled it's own
        // post processing state, results returned via copy results, this includes
        // any messages for success or otherwise.
        //
        public bool PostCopy(RequestContext rContext, IProgressNotifier iProgressNotifier,
            out List<PluginStatus> copyResults, out Dictionary<PluginOperationNode, string> mapProjectNodeUsed)
        {
            FixReferenceUtils fixRefUtils = new FixReferenceUtils(rContext);
            copyResults = new List<PluginStatus>();
            mapProjectNodeUsed = new Dictionary<PluginOperationNode, string>();
            bool bCancel = false;

            // Project references are updated first; the general reference pass runs only when the
            // project pass did not cancel, and always when this is not a project copy.
            if (m_bProjectCopy)
            {
                // update only those that are project related
                bCancel = fixRefUtils.UpdateAllProjectReferences(rContext, iProgressNotifier, m_oldRefMap, m_opNodes, copyResults);
            }
            
            // we didn't do project work, can not continue with normal work, yet
            if (bCancel == false)
            {
                bCancel = fixRefUtils.UpdateAllReferences(rContext, iProgressNotifier, m_oldRefMap, m_opNodes, copyResults);
            }

            return bCancel;
        }

        // This will allow the plugin to return any additinal state restrictions that the 
        // given designfile may have during a copy operation. The plugin is passed the
        // new op type and the operation node for the file in question   
        //
        public string GetOperationStateRestriction(RequestContext rContext, 
            PluginOperationNode.FileOperationType newOpType, PluginOperationNode opNode)
        {
            // just return null
            return null;
        }

        // This will allow the plugin to return any addtional available operations based
        // on a change in the coneNode op type or the copy files list
        //
        public void RecalculateAvailableOperations(RequestContext rContext, List<PluginOperationNode> copyFilesList, 
            PluginOperationNode coneNode)
        {
            m_coneNode = coneNode;
            CalculateAvailableOperations(rContext, copyFilesList);
        }

        // This will allow the plugin to return any addtional restrictions on
        // a given file name. 
        //
        public string GetCopyRestrictions(RequestContext rContext, string fullFileName, PluginOperationNode rootOpNode)
        {
            FixReferenceUtils fixRefUtils = new FixReferenceUtils(rContext);
            string restrictionResult = null;

            // we currently use our own locating mechanism in project file copy
            if (m_bProjectCopy == true)
                return restrictionResult;

            // double check that we can open and manipulate the file
            if (fixRefUtils.IsDwgFile(fullFileName))
            {
                DwgDatabase cadDB = null;

                // create a new instance of the database
                try
                {
                    int openResult;
                    // The drawing is opened shared for read and write, so a file open elsewhere
                    // can still be checked; a failure to open becomes the restriction message.
                    cadDB = new DwgDatabase(fixRefUtils, fullFileName, FileShare.ReadWrite, out openResult);
                }
                catch (Exception e)
                {
                    return e.Message;
                }

                // make sure the old version is not to used in copy design
                if (cadDB.IsSupportedFileVersion() == false)
                {
                    cadDB.Close();
                    return Resource.copyDesignACADOldVersion;
                }
                cadDB.Close();

            }

            return restrictionResult;
        }

        // This will return a list of available operations, based on a given
        // operation node
        //
        public PluginOperationNode.FileOperationType[] GetAvailableOperations(RequestContext rContext, PluginOperationNode opNode)
        {
            PluginOperationNode.FileOperationType[] opsArray = null;
            List<PluginOperationNode.FileOperationType> opsList = new List<PluginOperationNode.FileOperationType>();
            PluginOperationNode.FileOperationType[] ops = new PluginOperationNode.FileOperationType[] 
                {PluginOperationNode.FileOperationType.CopyAs, PluginOperationNode.FileOperationType.CopyAsWithRetainFolder, 
                 PluginOperationNode.FileOperationType.CopyAsWithNoReAttachment, PluginOperationNode.FileOperationType.CopyAsToNewFolder};

            foreach (PluginOperationNode.FileOperationType opToCheck in ops)
            {
                // The node's current operation is left out, so the list offers only operations the
                // user can switch to.
                if (IsOperationSupported(rContext, opNode, opToCheck, true) &&
                    opNode.OperationType != opToCheck)
                {
                    opsList.Add(opToCheck);
                }
            }

            int i = 0;
            opsArray = new PluginOperationNode.FileOperationType[opsList.Count];
            foreach (PluginOperationNode.FileOperationType op in opsList)
            {
                opsArray[i] = op;
                i++;
            }

            return opsArray;
        }

        // This will change the name of a given file
        //
        public void MatchName(RequestContext rContext, PluginOperationNode opNode)
        {
            //NOT IMPLEMENTED
        }

        // This will allow us to know whether or not we can check euther one out
        // before having to process who we can and can't check out
        //
        public bool IsFileAffectedByChildDeps(RequestContext rContext, PluginOperationNode opNode)
        {
            // need more details, just assume always
            return true;
        }

        // This will allow us to know what we should do when a state transition occurs
        // the plugin is given the new op type and the operation node, it will answer iether
        // ActionCommit, ActionUndo, or ActionUndoAndReattach
        //
        public PluginStateChangeAction GetStateChangeAction(RequestContext rContext,
            PluginOperationNode.FileOperationType newOp, PluginOperationNode opNode)
        {
            return PluginStateChangeAction.ActionUndoAndReattach;
        }

        // This will allow us to know whether or not design docs is available at all
        // this not only means that docs are configured to run in this environment
        // *but* also that the enity configuration allows for documentation
        //
        public bool IsDocumentationAvailable(RequestContext rContext)
        {
            return false;
        }

        // This will allow us to know whether or not a file named by the Dataset
        // is a documentation file for given file version.
        //
        public bool IsSupportingDocumentation(RequestContext rContext, Services.Document.FileVersion fv)
        {
            return false;
        }

        // This will allow us to know whether or not a file is considered a project file,
        // to support export/import , if this is project we will return true
        //
        public bool IsProjectFile(RequestContext rContext, string fileName)
        {
            return false;
        }

        // This will allow us to determine a root folder name for this
        // package to copy to.
        // rootfolder
        //
        public VirtualFolder GetRootFolderName(RequestContext rContext)
        {
            return m_rootFolder;
        }

        public bool GetCopyToNewFolder(RequestContext rContext)
        {
            if (m_bProjectCopy)
            {
                return true;
            }
            return false;
        }

        // Allow any special base folder to be selected, by default we must return $ as base
        //
        public VirtualFolder GetBaseFolderName(RequestContext rContext)
        {
            return VirtualFolder.FromVirtualFolderPath("$/");

        }

        public string GetDataLossWarnings(RequestContext rContext, 
            List<PluginOperationNode> parentsList, out List<PluginStatus> warningsList)
        {
            warningsList = null;

            return null;
        }

        // This will allow us to know whether or not update part number option should be checked.
        //
        public void SetUpdatePartNumber(RequestContext rContext, bool updatePartNumer)
        {
            // ignored
        }

        public bool GetUpdatePartNumber(RequestContext rContext)
        {
            return false;
        }

        // This will allow us to know whether or not we should process child part numbers
        //
        public bool GetSupportsPartNumber(RequestContext rContext)
        {
            return false;
        }

        public bool GetHasCloakedFiles(RequestContext rContext)
        {
            return m_hasCloakedFiles;
        }

        public bool GetConifyChildren(RequestContext rContext)
        {
            if (m_bProjectCopy)
            {
                return true;
            }

            return false;
        }

        // This will validate a row for a "ReplaceWith' type of operation
        // rows should be replaceable with other dependent rows of the same type
        //
        public string ValidateReplaceFile(RequestContext rContext, Services.Document.File originalFile, Services.Document.File newFile)
        {
            return string.Empty;
        }

        public bool IsOutOfConeLibrary(RequestContext rContext, PluginOperationNode opNode)
        {
            return false;
        }

        public bool IsOperationSupported(RequestContext rContext, PluginOperationNode opNode, 
            PluginOperationNode.FileOperationType opType, bool checkAdditional)
        {
            return new Utils(rContext).IsOperationSupported(this, opNode, opType, checkAdditional);
        }

        #endregion

        #region helpers

        private bool IsManualAttachedDependency(PluginOperationNode node, PluginOperationNode parentNode, out PluginVersionDependency dependency)
        {
            bool isManualDepencency = false;
            dependency = null;

            foreach (PluginVersionDependency dep in parentNode.ChildDependencies)
            {
                if (dep.OperationNode == node && dep.ManualAdd)
                {
                    isManualDepencency = true;
                    dependency = dep;
                    break;
                }
            }

            return isManualDepencency;
        }

        // calculates the available operations and saves results in node
        //
        private void CalculateAvailableOperations(RequestContext rContext, List<PluginOperationNode> dependents)
        {
            FixReferenceUtils fixRefUtils = new FixReferenceUtils(rContext);
            VirtualFolder rootFolder = GetBaseFolderName(rContext);
            m_hasCloakedFiles = false;

            // go through the dependents available operations
            foreach (PluginOperationNode opNode in dependents)
            {
                // Nodes already marked processed were set by ResetChildrenOnSharedParent under a
                // cloaked parent earlier in this same pass; keep their retain-only setting and
                // clear the flag so the next recalculation evaluates them again.
                if (opNode.OperationProcessed == true)
                {
                    // this node has already been processed
                    opNode.SetOperationProcessed(rContext, false);
                    continue;
                }

                // reset the default settings
                opNode.SetAvailableOperations(rContext, (uint)PluginOperationNode.FileOperationType.None);

                // Cloaked files don't support Checkout
                if (opNode.FileVersion.File.Cloaked)
                {
                    opNode.SetCheckoutAllowed(rContext, false);
                    m_hasCloakedFiles = true;
                }

                // This check repeats the one above; the branch decides the operations while the
                // one above only blocks checkout.
                if (opNode.FileVersion.File.Cloaked)
                {
                    if (m_bProjectCopy)
                    {
                        opNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAs, true);
                        opNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAsToNewFolder, true);
                    }
                    else
                    {
                        opNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAsWithRetainFolder, true);
                    }

                    // A cloaked file cannot be rewritten, so none of its children can be
                    // re-pointed to copies; they are forced to retain-only for this pass.
                    ResetChildrenOnSharedParent(rContext, opNode);
                }
                // set all the opNodes to default, or choose the cone node
                else if (opNode == m_coneNode)
                {
                    // the cone node is copied; when it has dependents it may also be retained
                    if (m_bProjectCopy)
                    {
                        opNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAs, true);
                        opNode.SetCopyNameType(rContext, PluginOperationNode.GenCopyFileName.GenAbsoluteDynamic);
                    }
                    else
                    {
                        // Only one file in the tree means there are no dependents that could be
                        // kept in place, so only a plain copy is offered.
                        if (dependents.Count == 1)
                        {
                            opNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAs, true);
                        }
                        else
                        {
                            opNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAs, true);
                            opNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAsWithRetainFolder, true);
                        }
                    }
                }
                else
                {
                    if (m_bProjectCopy)
                    {
                        opNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAs, true);
                        opNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAsToNewFolder, true);
                    }
                    else
                    {
                        // if the file is in the root folder then it may be copied,
                        // otherwise it is only retained
                        VirtualFolder vaultPath = opNode.VirtualPath;
                        if (vaultPath != null)
                        {
                            // Only files inside the base folder ("$/") can be copied; anything
                            // else is retained where it is.
                            if (vaultPath.IsEqualOrSubFolderOf(rootFolder, true))
                            {
                                // Check if this is a dwg dependent that can not be re-attached,
                                // such files can only be retained
                                if (IsNonFixableDwgDependent(rContext, opNode))
                                {
                                    opNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAsWithRetainFolder, true);
                                }
                                else
                                {
                                    // enable both copy as and retain
                                    opNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAs, true);
                                    opNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAsWithRetainFolder, true);
                                }
                            }
                            else
                            {
                                opNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAsWithRetainFolder, true);
                            }
                        }
                    }

                    // show the Copy Default name as Copy-Derived for Auto-Publishing files
                    // dataset
                    if (opNode.IsAutoPublishingDocumentation(rContext))
                    {
                        opNode.SetCopyNameType(rContext, PluginOperationNode.GenCopyFileName.GenCopyPrepended);
                    }

                    // Electrical project configuration files get a prefixed copy name so the copy
                    // stays apart from the original.
                    if (m_bProjectCopy && fixRefUtils.IsAceConfigFile(opNode.FileVersion.Name))
                    {
                        opNode.SetCopyNameType(rContext, PluginOperationNode.GenCopyFileName.GenCopyPrepended);
                    }
                }
            }
        }

        // depending on the  available ops, we need to set the default operation type
        //
        private void SetDefaultOpTypes(RequestContext rContext, List<PluginOperationNode> dependents)
        {
            foreach (PluginOperationNode opNode in dependents)
            {
                // In a project copy every file, and otherwise the cone node, defaults to a plain
                // copy; other files default to being retained.
                if (m_bProjectCopy || opNode == m_coneNode)
                {
                    opNode.SetOperationType(rContext, PluginOperationNode.FileOperationType.CopyAs);
                }
                else if (m_bProjectCopy == false)
                {
                    opNode.SetOperationType(rContext, PluginOperationNode.FileOperationType.CopyAsWithRetainFolder);
                    // Auto-published documentation of the cone is copied along with it, but only
                    // when the cone itself may be copied.
                    if (opNode.IsAutoPublishingDocumentation(rContext) && 
                        IsOperationSupported(rContext, m_coneNode, PluginOperationNode.FileOperationType.CopyAs, false))
                    {
                        foreach (PluginOperationNode parent in opNode.ParentDependencies)
                        {
                            if (parent == m_coneNode)
                            {
                                opNode.SetOperationType(rContext, PluginOperationNode.FileOperationType.CopyAs);
                                break;
                            }
                        }
                    }
                }
            }
        }

        // This is a simple algorithm to determine the root folder
        //
        private VirtualFolder CalculateRootFolder(RequestContext rContext, List<PluginOperationNode> dependents)
        {
            // The cone node is always kept, so the root folder always covers at least the cone's
            // folder.
            List<PluginOperationNode> newList = new List<PluginOperationNode>();

            // simply strip off dependents in the auto publishing dataset,
            // manually attached files, non-fixable dwg dependents and library files.
            foreach (PluginOperationNode opNode in dependents)
            {
                if (opNode == m_coneNode)
                {
                    newList.Add(opNode);
                    continue;
                }

                if (opNode.IsAutoPublishingDocumentation(rContext))
                {
                    continue;
                }
                else if (IsManuallyAttachedDependent(opNode))
                {
                    continue;
                }
                else if (IsNonFixableDwgDependent(rContext, opNode))
                {
                    continue;
                }
                else if (IsLibraryFolderDependent(rContext, opNode))
                {
                    continue;
                }

                newList.Add(opNode);
            }

            return VirtualFolder.CalculateRootFolder(newList, VirtualFolder.FromVirtualFolderPath("$/"));
        }

        // uses a special rule which allows us to reset the current operations
        // to only be retained on all children, used when a shared parent is cloaked.
        //
        private void ResetChildrenOnSharedParent(RequestContext rContext, PluginOperationNode opNode)
        {
            // Recursion stops at children already marked processed, so a child reachable through
            // several paths, or through a cycle, is reset only once.
            foreach (PluginVersionDependency dep in opNode.ChildDependencies)
            {
                PluginOperationNode childNode = dep.OperationNode;

                // only work on unprocessed children nodes
                if (childNode.OperationProcessed == false)
                {
                    childNode.SetAvailableOperations(rContext, (uint)PluginOperationNode.FileOperationType.None);
                    childNode.SetOperationSupported(rContext, PluginOperationNode.FileOperationType.CopyAsWithRetainFolder, true);
                    childNode.SetOperationType(rContext, PluginOperationNode.FileOperationType.CopyAsWithRetainFolder);
                    childNode.SetOperationProcessed(rContext, true);

                    // keep this going down
                    if (childNode.ChildDependencies.Count > 0)
                    {
                        ResetChildrenOnSharedParent(rContext, childNode);
                    }
                }
            }
        }

        // This will allow us to discover if the opNode is a dependent of a dwg
        // parent that can not be re-attached.
        //
        private bool IsNonFixableDwgDependent(RequestContext rContext, PluginOperationNode opNode)
        {
            FixReferenceUtils fixRefUtils = new FixReferenceUtils(rContext);
            bool isNonFixableDwgDependent = false;

            // first we need to know if the parent file versions are autocad based
            // if we are not ourselves, and if the dependency is of a particular type
            if (!fixRefUtils.IsDwgFile(opNode.FileVersion.Name) && !opNode.IsAutoPublishingDocumentation(rContext))
            {
                foreach (PluginOperationNode parent in opNode.ParentDependencies)
                {
                    if (fixRefUtils.IsDwgFile(parent.FileVersion.Name))
                    {
                        // determine the dependency type for this file version
                        foreach (PluginVersionDependency dep in parent.ChildDependencies)
                        {
                            // not manually added
                            if (dep.OperationNode == opNode && dep.ManualAdd == false)
                            {
                                if (fixRefUtils.IsFixableDependent(parent.FileVersion.Name, opNode.FileVersion.Name) == false)
                                {
                                    isNonFixableDwgDependent = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return isNonFixableDwgDependent;
        }

        // This will allow us to discover if this is a manually attached dependent
        // from inside the tree dialog
        //
        private bool IsManuallyAttachedDependent(PluginOperationNode opNode)
        {
            bool isManuallyAttached = false;

            // go through the parents and see if the dependency on this node
            // was manually attached
            foreach (PluginOperationNode parent in opNode.ParentDependencies)
            {
                // Only the first dependency pointing to this node in each parent is checked; any
                // parent with a manual link makes the result true.
                foreach (PluginVersionDependency dep in parent.ChildDependencies)
                {
                    if (dep.OperationNode == opNode)
                    {
                        if (dep.ManualAdd == true)
                        {
                            isManuallyAttached = true;
                        }
                        break;
                    }
                }
            }

            return isManuallyAttached;
        }

        // This will allow us to discover if this is a library folder dependent
        //
        private bool IsLibraryFolderDependent(RequestContext rContext, PluginOperationNode opNode)
        {
            VaultRequestEventArgs args = rContext.RequestArgs as VaultRequestEventArgs;
            bool isLibraryFolderDependent = false;

            // go through to see if the file is in a library folder
            // as we don't want to force anything to be retained from these
            foreach (Services.Document.Folder folder in opNode.FileVersion.File.ParentFolders)
            {
                if (folder.IsLibrary)
                {
                    isLibraryFolderDependent = true;
                    break;
                }
            }

            return isLibraryFolderDependent;
        }

        // copy the files using the plugin interface, then we
        // track the results.
        //
        private bool CopyFiles(RequestContext rContext, IProgressNotifier iProgressNotifier,
        List<PluginOperationNode> opNodes, List<PluginStatus> copyResults)
        {
            bool bCancel = false;

            // now everything must be copied, simply take these dependent files and replicate
            // to the given function in plugin interface
            foreach (PluginOperationNode opNode in opNodes)
            {
                // Cancellation is checked before each file, so files already copied stay copied
                // and the rest are skipped.
                if (iProgressNotifier.CancellationPending == true)
                {
                    bCancel = true;
                    break;
                }
                else
                {
                    iProgressNotifier.IncrementProgress();
                }

                // The status line is updated only for files being copied, but every node is still
                // passed to CopyFile.
                if (opNode.OperationType == PluginOperationNode.FileOperationType.CopyAs)
                {
                    FolderUtils folderUtils = new FolderUtils(rContext);
                    string copyLabel = String.Format(Resource.copyFileLabel, opNode.OriginalFileName, opNode.NewFileName);
                    iProgressNotifier.Status = folderUtils.FormatUserReadablePath(copyLabel, Path.DirectorySeparatorChar);
                }

                PluginStatus pluginStatus = new Utils(rContext).CopyFile(opNode);

                // was there an error
                if (pluginStatus != null)
                {
                    copyResults.Add(pluginStatus);
                }
            }

            return bCancel;
        }
        #endregion
    }
}
