/*
 * Sorts every file in the workspace view model into a sync action, then adds the Vault
 * dependencies of the files that need downloading. Execute runs four progress sub-steps in order.
 * First it checks each file's local status and checksum. Then it fetches version histories in one
 * batch for the files collected in newFiles, and queries dependencies for the versions collected
 * in allFileVerions. Last it fetches parent folders, which lets each dependency child be placed in
 * a local working folder and linked to its parents in the view model. The caller sets
 * ProgressBarReporter before the run and reads ActionCancelled and ActionFailed after it; a
 * cancellation or a permission failure returns early and skips the remaining steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Services.Document;
using VDF = Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Common.Vault;
using System.IO;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.WorkspaceSync
{
    public class AssignSyncActionsAction : IViewModelAction, IActionProgress
    {
        /// <summary>
        /// Called once, after the first step, with the path-to-message map when reading a local
        /// file threw UnauthorizedAccessException; it is called without a null check, so it must be
        /// set whenever such a failure can happen.
        /// </summary>
        private ViewModel.RaiseRestrictionHandler m_restrictionHandler = null;

        /// <summary>
        /// Set only by CheckCancel and exposed through ActionCancelled, so the caller can tell an
        /// early return from a finished run.
        /// </summary>
        private bool m_cancelled = false;
        /// <summary>
        /// Set only when reading a local file's identity is refused; Execute then stops after the
        /// first step.
        /// </summary>
        private bool m_failed = false;
        /// <summary>
        /// May stay null; then no progress is reported and CheckCancel never reports a
        /// cancellation.
        /// </summary>
        private Common.IMultiStepProgressReporter m_progressBar = null;
        /// <summary>
        /// May be null; the user id then stays 0, so a check-out only counts as this user's when
        /// CheckedOutUserId is 0.
        /// </summary>
        private VDF.Vault.Currency.Connections.Connection m_vdfConn = null;

        public AssignSyncActionsAction(VDF.Vault.Currency.Connections.Connection vdfConn,
            ViewModel.RaiseRestrictionHandler restrictionHandler)
        {
            m_vdfConn = vdfConn;
            m_restrictionHandler = restrictionHandler;
        }
        /// <returns>True if cancellation was requested.</returns>
        private bool CheckCancel()
        {
            // Latches m_cancelled so ActionCancelled stays true after Execute returns; Execute
            // polls this inside each loop and at each step boundary.
            if (m_progressBar != null && m_progressBar.CancellationPending)
            {
                m_cancelled = true;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Results are written into viewModel through AssignAction and file properties rather than
        /// returned; each sub-step reads collections filled by the earlier ones, so the steps
        /// cannot be reordered.
        /// </summary>
        public void Execute(ViewModel viewModel)
        {
            long userId = 0;
            if (m_vdfConn != null)
            {
                userId = m_vdfConn.UserID;
            }
            // allFileVerions is keyed by version id and feeds the dependency query; newFiles maps
            // a Vault file to its view-model entry and feeds the version-history fetch;
            // allParentFiles maps each dependency child to its version; vaultFolderLookup caches
            // Vault folder path to local path so each folder is resolved once per run.
            Dictionary<long, FileVersion> allFileVerions = new Dictionary<long, FileVersion>();
            Dictionary<File, ViewModel.File> newFiles = new Dictionary<File, ViewModel.File>();
            Dictionary<File, FileVersion> allParentFiles = new Dictionary<File, FileVersion>();
            Dictionary<string, string> vaultFolderLookup = new Dictionary<string, string>();
            Dictionary<string, string> permissionFailures = new Dictionary<string, string>();
            ICollection<ViewModel.File> files = viewModel.GetFiles();

            // Four sub-steps share one progress bar; CurrentSubStep is set to 1 through 4 in turn,
            // and GetProgress gets the percent done within the current step.
            Common.SubStepProgress scaling = new Common.SubStepProgress(4);
            scaling.CurrentSubStep = 1;
            int i = 0;
            int total = files.Count;
            foreach (ViewModel.File file in files)
            {
                i++;
                if (m_progressBar != null)
                {
                    // Percent within step 1: the 3rd of 12 files gives (3 * 100.0) / 12 = 25; the
                    // body never runs for an empty list, so the count is never zero here.
                    m_progressBar.ReportProgress(scaling.GetProgress((int)((i * 100.0) / files.Count)),
                        m_progressBar.DialogTitle,
                        Resource.GettingFileStatusProgressText,
                        string.Format(Resource.FilesIncrementProgressText, i, total));
                }
                if (CheckCancel())
                {
                    return;
                }
                if (file.VaultFile == null)
                {
                    // Local Vault metadata on a file with no Vault entry leads to
                    // DeleteRemovedFromVault; without metadata the file is only checked against
                    // the auto-delete and expiration rules.
                    VDF.Vault.Currency.FileSystem.LocalFileMetaData metaData = VDF.Vault.Internal.VaultLocalFileMetaDataUtils.ReadMetaData(new FilePathAbsolute(file.FileInfo.FullName));
                    if (metaData != null)
                    {
                        viewModel.AssignAction(ViewModel.ActionType.DeleteRemovedFromVault, file);
                    }
                    else
                    {
                        ActionUtils.CheckFileAgainstAutoDeleteFilters(viewModel, file);
                        ActionUtils.CheckFileAgainstExpirationSettings(viewModel, file);
                    }
                }
                else
                {
                    // A file checked out by this user gets only the CheckedOut action and skips
                    // the checksum comparison; it still goes into newFiles so its history is
                    // fetched, but not into allFileVerions, so its dependencies are not queried.
                    if (file.VaultFile.CheckedOut && file.VaultFile.CheckedOutUserId == userId)
                    {
                        viewModel.AssignAction(ViewModel.ActionType.CheckedOut, file);
                        if (!newFiles.ContainsKey(file.VaultFile))
                        {
                            newFiles.Add(file.VaultFile, file);
                        }
                        continue;
                    }

                    ActionUtils.CheckFileAgainstExpirationSettings(viewModel, file);
                    // int.MaxValue is a marker: it survives only if the identity read below throws
                    // something other than UnauthorizedAccessException, and the test after the try
                    // then treats the file as unreadable.
                    file.Checksum = int.MaxValue;
                    try
                    {
                        VDF.Vault.Currency.FileSystem.FileIdentity.Identity id = viewModel.IdentityCache
                            .GetFileIdentity(new FilePathAbsolute(file.FileInfo.FullName), true).GetCorrectIdentity(true);
                        file.Checksum = id.Checksum;
                        file.CreateDate = id.CreateTime;
                    }
                    catch (UnauthorizedAccessException exp)
                    {
                        // The dictionary key is the full path, so files with the same name in
                        // different folders each get their own entry.
                        permissionFailures[file.FileInfo.FullName] = exp.Message;
                        // Failures are gathered for every file instead of stopping at the first,
                        // so the handler gets the full list; the failing file itself gets no
                        // action.
                        m_failed = true;
                        continue;
                    }
                    catch (Exception)
                    {
                    }

                    // An unreadable file is marked for overwrite but locked and kept out of sync;
                    // its version still joins the dependency query and the history fetch.
                    if (file.Checksum == int.MaxValue)
                    {
                        viewModel.AssignAction(ViewModel.ActionType.DownloadOverwrite, file);
                        file.Locked = true;
                        file.IncludeInSync = false;
                        allFileVerions.Add(file.VaultFile.FileVersion.VersionId, file.VaultFile.FileVersion);
                        if (!newFiles.ContainsKey(file.VaultFile))
                        {
                            newFiles.Add(file.VaultFile, file);
                        }
                    }
                    else if (string.Compare(file.FileInfo.Name, file.VaultFile.FileVersion.Name, true) != 0)
                    {
                        viewModel.AssignAction(ViewModel.ActionType.RemoveExpiredVaulted, file);
                    }
                    else if (file.Checksum != file.VaultFile.FileVersion.Checksum ||
                        file.CreateDate != file.VaultFile.FileVersion.CreateDate)
                    {
                        if (!allFileVerions.ContainsKey(file.VaultFile.FileVersion.VersionId))
                        {
                            allFileVerions.Add(file.VaultFile.FileVersion.VersionId, file.VaultFile.FileVersion);
                        }
                        if (!newFiles.ContainsKey(file.VaultFile))
                        {
                            newFiles.Add(file.VaultFile, file);
                        }
                        if (!ActionUtils.CheckForHiddenFile(file.VaultFile, viewModel))
                        {
                            viewModel.AssignAction(ViewModel.ActionType.DownloadOverwrite, file);
                        }
                        else if (file.Action == ViewModel.ActionType.None)
                        {
                            viewModel.AssignAction(ViewModel.ActionType.None, file);
                        }
                    }
                    else if (file.Action == ViewModel.ActionType.None)
                    {
                        viewModel.AssignAction(ViewModel.ActionType.None, file);
                    }
                }
                // Every file that leaves this iteration at None goes through AssignAction with
                // None again, including files that entered the step at None.
                if (file.Action == ViewModel.ActionType.None)
                {
                    viewModel.AssignAction(ViewModel.ActionType.None, file);
                }
            }
            // Closes step 1 at 100 percent and keeps the bar's current texts.
            if (m_progressBar != null)
            {
                m_progressBar.ReportProgress(scaling.GetProgress(100), m_progressBar.DialogTitle, m_progressBar.Text1, m_progressBar.Text2);
            }

            // A permission failure stops the whole run before any server calls. The handler
            // receives a map of file path to error message.
            if (m_failed)
            {
                m_restrictionHandler(permissionFailures);
                return;
            }

            if (CheckCancel())
            {
                return;
            }

            // Step 2 makes one batched request for all of newFiles and matches the results back by
            // position: the j-th list belongs to the j-th key, which holds because newFiles is not
            // changed between ToList and the loop below.
            scaling.CurrentSubStep = 2;
            List<List<FileVersion>> versionLists =
                RequestWrapper.GetFileVersionListsForFiles(m_vdfConn, newFiles.Keys.ToList());
            int j = 0;
            foreach (File file in newFiles.Keys)
            {
                newFiles[file].AllFileVersions = versionLists[j];
                j++;
                if (CheckCancel())
                {
                    return;
                }
            }

            if (m_progressBar != null)
            {
                m_progressBar.ReportProgress(scaling.GetProgress(100), m_progressBar.DialogTitle, Resource.GettingFileRelationsProgressText, string.Empty);
            }
            if (CheckCancel())
            {
                return;
            }
            scaling.CurrentSubStep = 3;
            // ReleasedBiased is passed to either dependency query; with no collected versions, or
            // a target type other than LatestVersion or CurrentRevision, the list stays empty and
            // no dependency child is placed.
            bool intentRelBetter = viewModel.WorkspaceSyncSettings.TargetFileVersionSettings.ReleasedBiased;
            int totalVersionCount = allFileVerions.Keys.Count;
            List<List<FileVersion.Dependency>> parentVersDependencies = new List<List<FileVersion.Dependency>>(totalVersionCount);
            if (totalVersionCount > 0)
            {
                if (viewModel.WorkspaceSyncSettings.TargetFileVersionSettings.TargetFileVersionType ==
                    ViewModel.TargetVersionType.LatestVersion)
                {
                    parentVersDependencies = RequestWrapper.GetLatestFileDependencyAssociations(m_vdfConn,
                        allFileVerions.Values.ToList(), FileAssociationTypeEnum.None, false,
                        FileAssociationTypeEnum.LibraryContent, true, false, true, intentRelBetter);
                }
                else if (viewModel.WorkspaceSyncSettings.TargetFileVersionSettings.TargetFileVersionType ==
                    ViewModel.TargetVersionType.CurrentRevision)
                {
                    parentVersDependencies = RequestWrapper.GetRevisionFileDependencyAssociations(m_vdfConn,
                        allFileVerions.Values.ToList(), FileAssociationTypeEnum.None, false,
                        FileAssociationTypeEnum.LibraryContent, true, false, true, intentRelBetter);
                }
            }
            // First key is parent's master id
            Dictionary<long, Dictionary<long, File>> parentDict = new Dictionary<long, Dictionary<long, File>>();
            // childDict is the reverse index, from child master id to its parents by master id,
            // keeping the File from the first dependency seen; e.g. dependencies A→B and C→B give
            // childDict[B] = {A, C}. It drives the participation check and FindUncloakedParents.
            Dictionary<long, Dictionary<long, File>> childDict = new Dictionary<long, Dictionary<long, File>>();
            foreach (List<FileVersion.Dependency> versDependencies in parentVersDependencies)
            {
                foreach (FileVersion.Dependency dep in versDependencies)
                {
                    long parMasterId = dep.Parent.MasterId, childMasterId = dep.Child.MasterId;
                    Dictionary<long, File> parentVal = null, childVal = null;
                    if (parentDict.ContainsKey(parMasterId))
                    {
                        parentVal = parentDict[parMasterId];
                    }
                    else
                    {
                        parentVal = new Dictionary<long, File>();
                        parentDict.Add(parMasterId, parentVal);
                    }
                    if (!parentVal.ContainsKey(childMasterId))
                    {
                        parentVal.Add(childMasterId, dep.Child.File);
                    }
                    if (childDict.ContainsKey(childMasterId))
                    {
                        childVal = childDict[childMasterId];
                    }
                    else
                    {
                        childVal = new Dictionary<long, File>();
                        childDict.Add(childMasterId, childVal);
                    }
                    if (!childVal.ContainsKey(parMasterId))
                    {
                        childVal.Add(parMasterId, dep.Parent.File);
                    }
                }
            }
            // allParentFiles is keyed by each dependency child's File and keeps the first child
            // version seen; its keys become the files whose parent folders are fetched in step 4.
            foreach (List<FileVersion.Dependency> versDependencies in parentVersDependencies)
            {
                foreach (FileVersion.Dependency dep in versDependencies)
                {
                    if (!allParentFiles.ContainsKey(dep.Child.File))
                    {
                        allParentFiles.Add(dep.Child.File, dep.Child);
                    }
                }
                if (CheckCancel())
                {
                    return;
                }
            }
            if (m_progressBar != null)
            {
                m_progressBar.ReportProgress(scaling.GetProgress(100), m_progressBar.DialogTitle, m_progressBar.Text1, m_progressBar.Text2);
            }
            if (CheckCancel())
            {
                return;
            }
            scaling.CurrentSubStep = 4;
            // As in step 2, the folder lists are matched to files by position in vaultFiles.
            List<File> vaultFiles = allParentFiles.Keys.ToList();
            List<List<Folder>> parentFolders = RequestWrapper.GetParentFoldersByFiles(m_vdfConn, vaultFiles);
            j = 0;
            foreach (File file in vaultFiles)
            {
                allParentFiles[file].File.ParentFolders = parentFolders[j].ToArray();
                j++;
                if (CheckCancel())
                {
                    return;
                }
            }
            if (m_progressBar != null)
            {
                m_progressBar.ReportProgress(scaling.GetProgress(100), m_progressBar.DialogTitle, m_progressBar.Text1, m_progressBar.Text2);
            }
            if (CheckCancel())
            {
                return;
            }
            // Records the master ids of the children placed in the loop below; the final loop uses
            // it to find the children that were not placed.
            Dictionary<long, bool> parentCheck = new Dictionary<long, bool>();
            foreach (List<FileVersion.Dependency> versDependencies in parentVersDependencies)
            {
                foreach (FileVersion.Dependency dep in versDependencies)
                {
                    // Cloaked children and children with no parent folders are not placed.
                    if (dep.Child.File.Cloaked || dep.Child.File.ParentFolders == null)
                    {
                        continue;
                    }
                    // A child is placed once for each Vault parent folder it lives in, and each
                    // folder is mapped to a local working folder.
                    foreach (Folder folder in dep.Child.File.ParentFolders)
                    {
                        string vaultFolder = folder.FullName;
                        string physicalFolder = string.Empty;
                        if (vaultFolderLookup.ContainsKey(vaultFolder))
                        {
                            physicalFolder = vaultFolderLookup[vaultFolder];
                        }
                        else
                        {
                            physicalFolder = CurrentWorkingFolder.Instance.Retrieve(m_vdfConn, vaultFolder);
                            vaultFolderLookup.Add(vaultFolder, physicalFolder);
                        }
                        // Makes sure the view model has a folder node for the local path before
                        // files are added under it.
                        ViewModel.Folder subFolder = viewModel.GetFolderByPhysicalPath(physicalFolder);
                        if (subFolder == null)
                        {
                            subFolder = viewModel.AddFolder(new DirectoryInfo(physicalFolder), folder);
                        }

                        // A child participates when any of its parents in childDict has a
                        // view-model file included in sync. A parent with no view-model file
                        // counts only when the dependency's own parent is cloaked and one of that
                        // parent's nearest uncloaked ancestors is in the view model and included.
                        bool participatingParent = false;
                        foreach (long parentMasterId in childDict[dep.Child.MasterId].Keys)
                        {
                            ViewModel.File parentFile = viewModel.GetFileByMasterId(parentMasterId);
                            if (parentFile == null)
                            {
                                if (dep.Parent.File.Cloaked)
                                {
                                    Dictionary<long, File> uncloakedParents = new Dictionary<long,File>();
                                    FindUncloakedParents(dep.Parent.MasterId, childDict, ref uncloakedParents);
                                    foreach (File uncloakedParent in uncloakedParents.Values)
                                    {
                                        ViewModel.File repParentFile = viewModel.GetFileByMasterId(uncloakedParent.MasterId);
                                        if (repParentFile != null && repParentFile.IncludeInSync == true)
                                        {
                                            participatingParent = true;
                                            break;
                                        }
                                    }
                                }
                                continue;
                            }
                            if (!parentFile.IncludeInSync)
                            {
                                continue;
                            }
                            participatingParent = true;
                            break;
                        }
                        // A child not yet in the view model is added under the local folder; a
                        // hidden child with no local copy is skipped and so never recorded in
                        // parentCheck.
                        ViewModel.File file = viewModel.GetFileByMasterId(dep.Child.MasterId);
                        if (file == null)
                        {
                            FileInfo fileInfo = new FileInfo(Path.Combine(physicalFolder, dep.Child.Name));
                            if (ActionUtils.CheckForHiddenFile(dep.Child.File, viewModel) && !fileInfo.Exists)
                            {
                                continue;
                            }
                            file = viewModel.AddFile(fileInfo, dep.Child.File,
                                subFolder == null ? null : subFolder.VaultFolder);
                            // When a participating parent needs the new child, it is downloaded
                            // and cannot be excluded; otherwise it is listed with no action and
                            // can be excluded.
                            if (participatingParent)
                            {
                                viewModel.AssignAction(ViewModel.ActionType.DownloadNew, file);
                                file.CanBeExcluded = false;
                            }
                            else
                            {
                                viewModel.AssignAction(ViewModel.ActionType.None, file);
                                file.CanBeExcluded = true;
                            }
                        }
                        else
                        {
                            string proposedFileName = Path.Combine(physicalFolder, dep.Child.Name);
                            // Only under CurrentRevision, and only when the existing entry sits at
                            // this same local path, is its Vault file replaced by the dependency's
                            // higher revision: existing order 1 against dependency order 2 swaps,
                            // a null existing revision loses to any non-null one, and a null
                            // dependency revision never swaps.
                            if (viewModel.WorkspaceSyncSettings.TargetFileVersionSettings.TargetFileVersionType ==
                                ViewModel.TargetVersionType.CurrentRevision &&
                                string.Compare(file.FileInfo.FullName, proposedFileName, true) == 0)
                            {
                                bool secFailsRevOrderTest = file.VaultFile.RevisionInfo.IsNullRevision &&
                                    !dep.Child.RevisionInfo.IsNullRevision;
                                bool primFailsRevOrderTest = !file.VaultFile.RevisionInfo.IsNullRevision &&
                                    !dep.Child.RevisionInfo.IsNullRevision &&
                                    file.VaultFile.RevisionInfo.Order < dep.Child.RevisionInfo.Order;
                                if (secFailsRevOrderTest || primFailsRevOrderTest)
                                {
                                    file.VaultFile = dep.Child.File;
                                }
                            }
                            // An existing file needed by a participating parent gets
                            // ResetTimeStamp unless it already downloads or is hidden, and becomes
                            // non-excludable when any of the three actions applies.
                            if (participatingParent)
                            {
                                // hidden files should not be forced to download/overwrite to have the timestamp updated
                                if (file.Action != ViewModel.ActionType.DownloadOverwrite && file.Action != ViewModel.ActionType.DownloadNew && !ActionUtils.CheckForHiddenFile(file.VaultFile, viewModel))
                                {
                                    viewModel.AssignAction(ViewModel.ActionType.ResetTimeStamp, file);
                                }
                                if (file.Action == ViewModel.ActionType.DownloadNew ||
                                    file.Action == ViewModel.ActionType.DownloadOverwrite ||
                                    file.Action == ViewModel.ActionType.ResetTimeStamp)
                                {
                                    file.CanBeExcluded = false;
                                }
                            }
                        }
                        if (!parentCheck.ContainsKey(file.VaultFile.MasterId))
                        {
                            parentCheck.Add(file.VaultFile.MasterId, true);
                        }

                        // For a cloaked parent, the child is linked to that parent's nearest
                        // uncloaked ancestors that are in the view model, instead of to the parent
                        // itself; each link is made in both directions.
                        if (dep.Parent.File.Cloaked)
                        {
                            Dictionary<long, File> uncloakedParents = new Dictionary<long, File>();
                            FindUncloakedParents(dep.Parent.MasterId, childDict, ref uncloakedParents);
                            foreach (File uncloakedParent in uncloakedParents.Values)
                            {
                                ViewModel.File repParentFile = viewModel.GetFileByMasterId(uncloakedParent.MasterId);
                                if (repParentFile != null)
                                {
                                    repParentFile.AddChild(file);
                                    file.AddParent(repParentFile);
                                }
                            }
                        }
                        else
                        {
                            ViewModel.File parentFile = viewModel.GetFileByMasterId(dep.Parent.MasterId);
                            if (parentFile != null)
                            {
                                parentFile.AddChild(file);
                                file.AddParent(parentFile);
                            }
                        }
                        if (CheckCancel())
                        {
                            return;
                        }
                    }
                }
            }
            // Children not recorded in parentCheck, such as cloaked ones or hidden ones with no
            // local copy, still get folder nodes for each of their Vault parent folders.
            foreach (File parent in vaultFiles)
            {
                if (!parentCheck.ContainsKey(parent.MasterId))
                {
                    FileVersion version = allParentFiles[parent]; // needed to get a list of parent folders
                    if (version.File.ParentFolders != null)
                    {
                        foreach (Folder folder in version.File.ParentFolders)
                        {
                            string vaultFolder = folder.FullName;
                            string physicalFolder = string.Empty;
                            if (vaultFolderLookup.ContainsKey(vaultFolder))
                            {
                                physicalFolder = vaultFolderLookup[vaultFolder];
                            }
                            else
                            {
                                physicalFolder = CurrentWorkingFolder.Instance.Retrieve(m_vdfConn, vaultFolder);
                                vaultFolderLookup.Add(vaultFolder, physicalFolder);
                            }
                            ViewModel.Folder subFolder = viewModel.GetFolderByPhysicalPath(physicalFolder);
                            if (subFolder == null)
                            {
                                viewModel.AddFolder(new DirectoryInfo(physicalFolder), folder);
                            }
                        }
                    }
                }
                j++;
                if (CheckCancel())
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Walks the child-to-parents map (passed here as parentDict) upward from masterId,
        /// collecting non-cloaked parents and recursing through cloaked ones; for A→B→C→D with B
        /// and C cloaked, starting at C gives {A}. Results are kept unique by master id, and an id
        /// with no parents gives nothing.
        /// </summary>
        private void FindUncloakedParents(long masterId, Dictionary<long, Dictionary<long, File>> parentDict, ref Dictionary<long, File> retVal)
        {
            if (parentDict.ContainsKey(masterId))
            {
                foreach (File parent in parentDict[masterId].Values)
                {
                    if (parent.Cloaked)
                    {
                        FindUncloakedParents(parent.MasterId, parentDict, ref retVal);
                    }
                    else
                    {
                        if (!retVal.ContainsKey(parent.MasterId))
                        {
                            retVal.Add(parent.MasterId, parent);
                        }
                    }
                }
            }
        }
        /// <see cref="IActionProgress"/>
        public Common.IMultiStepProgressReporter ProgressBarReporter
        {
            set { m_progressBar = value; }
            get { return m_progressBar; }
        }
        /// <see cref="IActionProgress"/>
        public bool ActionCancelled
        {
            get
            {
                return m_cancelled;
            }
        }
        /// <see cref="IActionProgress"/>
        public bool ActionFailed
        {
            get
            {
                return m_failed;
            }
        }

        private static Random m_random = new Random();
    }
}
