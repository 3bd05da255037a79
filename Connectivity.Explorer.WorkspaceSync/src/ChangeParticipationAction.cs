/*
 * Switches sync participation for a chosen set of files, then carries the result down their
 * dependency tree, round by round, until no round changes anything. Execute first flips
 * IncludeInSync on each selected file whose state differs. Before a locked file may join, it is
 * read again. All descendants are collected by prepared path. Each later round drops download
 * actions from descendants that no participating parent downloads or resets, and pulls them back
 * into sync when such a parent exists. RepopulateRequired is read after Execute to learn whether
 * any of those cases fired.
 */
using System;
using System.Collections.Generic;
using C = Connectivity.Services.Document;
using VDF = Autodesk.DataManagement.Client.Framework;

using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.Controls;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Common.Vault;
using System.IO;

namespace Connectivity.Explorer.WorkspaceSync
{
    public class ChangeParticipationAction : IViewModelAction
    {
        /// <summary>
        /// Target IncludeInSync value for each selected file.
        /// </summary>
        private bool m_participationState = false;
        private List<ViewModel.File> m_affectedFiles = null;
        /// <summary>
        /// Set when an unlocked file already matches Vault or when a round changes or re-asserts a
        /// descendant's action or participation; never reset, so it stays true across later Execute
        /// calls.
        /// </summary>
        private bool m_repopulate = false;

        /// <summary>
        /// Optional; consulted only when a single selected locked file cannot be read.
        /// </summary>
        private ViewModel.LockedFileParticipationChangeWarningHandler m_lockedFileParticipationChangeWarning = null;

        public ChangeParticipationAction(bool participationState, List<ViewModel.File> affectedFiles,
            ViewModel.LockedFileParticipationChangeWarningHandler lockedFileParticipationChangeWarningImplementation)
        {
            if (affectedFiles == null)
            {
                throw new ArgumentNullException("affectedFiles");
            }
            m_participationState = participationState;
            m_affectedFiles = affectedFiles;
            m_lockedFileParticipationChangeWarning = lockedFileParticipationChangeWarningImplementation;
        }
        /// <summary>
        /// Collects every descendant of file, but not file itself, into affectedChildren keyed by
        /// ViewModel.PreparePath; it recurses only through newly added paths, so shared children
        /// and cycles are visited once per dictionary.
        /// </summary>
        private void AddChildrenRecursively(ViewModel.File file, Dictionary<string, ViewModel.File> affectedChildren)
        {
            foreach (ViewModel.File child in file.Children)
            {
                string preppedChildPath = ViewModel.PreparePath(child.FileInfo.FullName);
                if (!affectedChildren.ContainsKey(preppedChildPath))
                {
                    affectedChildren.Add(preppedChildPath, child);
                    AddChildrenRecursively(child, affectedChildren);
                }
            }
        }
        public bool RepopulateRequired
        {
            get
            {
                return m_repopulate;
            }
        }

        public void Execute(ViewModel viewModel)
        {
            // With nothing selected, no file changes and RepopulateRequired stays false.
            if (m_affectedFiles.Count == 0)
            {
                return;
            }

            Dictionary<string, ViewModel.File> affectedChildren = new Dictionary<string, ViewModel.File>();
            Dictionary<string, ViewModel.File> affectedFiles = new Dictionary<string, ViewModel.File>();

            foreach (ViewModel.File file in m_affectedFiles)
            {
                // Files already in the target state are ignored, and so are their descendants.
                if (file.IncludeInSync != m_participationState)
                {
                    string preppedPath = ViewModel.PreparePath(file.FileInfo.FullName);
                    // The selection is indexed by prepared path so the later rounds can tell files
                    // chosen directly from their descendants.
                    affectedFiles.Add(preppedPath, file);
                    // A locked file is read again before it may join; int.MaxValue marks an
                    // identity read that threw.
                    if (m_participationState && file.Locked)
                    {
                        file.Checksum = int.MaxValue;
                        try
                        {
                            VDF.Vault.Currency.FileSystem.FileIdentity.Identity id = viewModel.IdentityCache
                                .GetFileIdentity(new FilePathAbsolute(file.FileInfo.FullName), true).GetCorrectIdentity(true);
                            file.Checksum = id.Checksum;
                            file.CreateDate = id.CreateTime;
                        }
                        catch (Exception)
                        {
                        }

                        if (file.Checksum == int.MaxValue)
                        {
                            // The warning is raised only for a single-file selection; the file
                            // stays locked and excluded and its descendants are left untouched.
                            if (m_affectedFiles.Count == 1 && m_lockedFileParticipationChangeWarning != null)
                            {
                                m_lockedFileParticipationChangeWarning(Resource.LockedFileParticipationChangeWarningText);
                            }
                            continue; // don't include in sync
                        }
                        
                        file.Locked = false;
                        // Once readable, a file that differs from its Vault version is marked for
                        // overwrite; a matching one is only checked against the expiration rules.
                        if (file.Checksum != file.VaultFile.FileVersion.Checksum
                            || file.CreateDate != file.VaultFile.FileVersion.CreateDate)
                        {
                            viewModel.AssignAction(ViewModel.ActionType.DownloadOverwrite, file);    
                        }
                        else
                        {
                            ActionUtils.CheckFileAgainstExpirationSettings(viewModel, file);
                            m_repopulate = true;
                        }
                    }
                    // Turning a file off is refused when CanBeExcluded is false, while turning it
                    // on always applies; descendants are queued before the flag changes.
                    if (file.CanBeExcluded || m_participationState)
                    {
                        AddChildrenRecursively(file, affectedChildren);
                        file.IncludeInSync = m_participationState;
                    }
                }
            }
            // Each round handles the descendants queued by the previous round and queues new ones;
            // the loop ends after a round in which no case set repCheck.
            bool repCheck = true;
            while (repCheck)
            {
                repCheck = false;
                Dictionary<string, ViewModel.File> currentRound = new Dictionary<string,ViewModel.File>(affectedChildren);
                affectedChildren.Clear();
                
                foreach (string preppedPath in currentRound.Keys)
                {
                    ViewModel.File file = currentRound[preppedPath];
                    // directlyAffected restricts the participation changes in the first branch to
                    // files the caller selected.
                    bool directlyAffected = affectedFiles.ContainsKey(ViewModel.PreparePath(file.FileInfo.FullName));
                    // shouldDownload stays true unless some included parent itself has a download
                    // or reset action.
                    bool shouldDownload = true;
                    foreach (ViewModel.File parent in file.Parents)
                    {
                        if (parent.IncludeInSync)
                        {
                            ViewModel.ActionType pAction = parent.Action;
                            if (pAction == ViewModel.ActionType.DownloadOverwrite || pAction == ViewModel.ActionType.DownloadNew || pAction == ViewModel.ActionType.ResetTimeStamp)
                            {
                                shouldDownload = false;
                            }
                        }
                    }
                    ViewModel.ActionType action = file.Action;
                    if (shouldDownload)
                    {
                        // With no such parent, DownloadNew and ResetTimeStamp drop to None and the
                        // file becomes excludable; its descendants are queued again so they are
                        // re-evaluated.
                        if (action == ViewModel.ActionType.DownloadNew)
                        {
                            viewModel.AssignAction(ViewModel.ActionType.None, file);
                            AddChildrenRecursively(file, affectedChildren);
                            file.CanBeExcluded = true;
                            if (m_participationState != file.IncludeInSync && directlyAffected)
                            {
                                file.IncludeInSync = m_participationState;
                            }
                            repCheck = true;
                            m_repopulate = true;
                        }
                        else if (action == ViewModel.ActionType.DownloadOverwrite)
                        {
                            file.CanBeExcluded = true;
                            if (m_participationState != file.IncludeInSync && directlyAffected)
                            {
                                file.IncludeInSync = m_participationState;
                                AddChildrenRecursively(file, affectedChildren);
                            }
                        }
                        else if (action == ViewModel.ActionType.ResetTimeStamp)
                        {
                            viewModel.AssignAction(ViewModel.ActionType.None, file);
                            AddChildrenRecursively(file, affectedChildren);
                            ActionUtils.CheckFileAgainstExpirationSettings(viewModel, file);
                            file.CanBeExcluded = true;
                            if (m_participationState != file.IncludeInSync && directlyAffected)
                            {
                                file.IncludeInSync = m_participationState;
                            }
                            repCheck = true;
                            m_repopulate = true;
                        }
                    }
                    else
                    {
                        // When a parent that downloads or resets exists, a non-hidden file with a
                        // Vault entry and no action or a removal action is pulled back into sync:
                        // an existing local copy is overwritten on a checksum mismatch or else
                        // gets ResetTimeStamp, and a missing one gets DownloadNew.
                        switch (action)
                        {
                            case ViewModel.ActionType.RemoveExpiredVaulted:
                            case ViewModel.ActionType.RemoveExpiredVaultedHidden:
                            case ViewModel.ActionType.RemoveExpiredNonVaulted:
                            case ViewModel.ActionType.None:
                                if (file.VaultFile != null)
                                {
                                    if (ActionUtils.CheckForHiddenFile(file.VaultFile, viewModel)) // don't mess with hidden files
                                    {
                                        break;
                                    }
                                    if (file.FileInfo.Exists)
                                    {
                                        AddChildrenRecursively(file, affectedChildren);
                                        if (file.Checksum != file.VaultFile.FileVersion.Checksum)
                                        {
                                            viewModel.AssignAction(ViewModel.ActionType.DownloadOverwrite, file);
                                            file.CanBeExcluded = false;
                                            file.IncludeInSync = true;
                                            AddChildrenRecursively(file, affectedChildren);
                                            repCheck = true;
                                            m_repopulate = true;
                                        }
                                        else
                                        {
                                            viewModel.AssignAction(ViewModel.ActionType.ResetTimeStamp, file);
                                            file.CanBeExcluded = false;
                                            file.IncludeInSync = true;
                                            AddChildrenRecursively(file, affectedChildren);
                                            repCheck = true;
                                            m_repopulate = true;
                                        }
                                    }
                                    else
                                    {
                                        viewModel.AssignAction(ViewModel.ActionType.DownloadNew, file);
                                        file.CanBeExcluded = false;
                                        file.IncludeInSync = true;
                                        AddChildrenRecursively(file, affectedChildren);
                                        repCheck = true;
                                        m_repopulate = true;
                                    }
                                }
                                break;
                        }
                        // action was read before the switch, so this applies only to files that
                        // already had a download or reset action; they are forced back into sync
                        // and made non-excludable.
                        if (action == ViewModel.ActionType.DownloadNew
                            || action == ViewModel.ActionType.DownloadOverwrite
                            || action == ViewModel.ActionType.ResetTimeStamp)
                        {
                            file.IncludeInSync = true;
                            file.CanBeExcluded = false;
                            repCheck = true;
                            m_repopulate = true;
                        }
                    }
                }
            }
        }
    }
}
