/*
 * Builds the workspace view model by matching configured server folders to their local working
 * folders, walking the local tree beneath them and pairing each local file with a server file.
 * Execute drives the whole run: it resolves the root folders, recurses subdirectories to derive
 * server paths, looks folders and files up on the server, then hands folders, files and
 * expiration-override paths to the view model. The dictionaries on the instance are state shared
 * by Execute and the recursive helpers; a null value in a physical-path map marks an item known
 * only locally. Collisions and I/O errors set the failed flag and collect messages per path for
 * the restriction handler, while cancellation comes from the progress reporter or the file-count
 * threshold warning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ADMF = Autodesk.DataManagement.Client.Framework.Currency;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Request.Common.Request.ResolveHelper;
using Connectivity.Request.Document;
using Connectivity.Services.Document;
using ADMVault = Autodesk.DataManagement.Client.Framework.Vault;

namespace Connectivity.Explorer.WorkspaceSync
{
    /// <summary>
    /// A single-use action: all maps and flags live on the instance and are never reset, so each
    /// run needs a new instance. Set ProgressBarReporter before Execute, because without it
    /// CheckCancel always returns false and no progress is reported. After Execute returns, read
    /// ActionCancelled and ActionFailed to learn whether the view model is complete.
    /// </summary>
    public class InitializeViewModelAction : IViewModelAction, IActionProgress
    {
        #region Inner Class Definitions

        /// <summary>
        /// Pairs a server folder path with one local directory. The same server path can own
        /// several FolderData entries when it is found at more than one local location.
        /// </summary>
        public class FolderData
        {
            private readonly string m_vaultPath;
            private readonly DirectoryInfo m_dirInfo;
            /// <summary>
            /// Starts null; set for configured roots in Execute's first lookup and for others only
            /// when the second lookup finds a matching, uncloaked server folder whose working
            /// folder is this directory. It stays null otherwise.
            /// </summary>
            private Folder m_folder;

            public FolderData(string vaultPath, DirectoryInfo dirInfo)
            {
                this.m_vaultPath = vaultPath;
                this.m_dirInfo = dirInfo;
            }

            public string VaultPath
            {
                get { return this.m_vaultPath; }
            }

            public DirectoryInfo DirInfo
            {
                get { return this.m_dirInfo; }
            }

            public Folder Folder
            {
                get { return this.m_folder; }
                set { this.m_folder = value; }
            }
        }

        /// <summary>
        /// Pairs a server file path with one local file. File stays null unless
        /// SetTargetFileOnFileData finds an uncloaked server file mapped to this exact local path.
        /// </summary>
        public class FileData
        {
            private readonly string m_vaultPath;
            private readonly FileInfo m_fileInfo;
            private Services.Document.File m_file;
            private bool m_isOnServer;

            public FileData(string vaultPath, FileInfo fileInfo)
            {
                this.m_vaultPath = vaultPath;
                this.m_fileInfo = fileInfo;
            }

            public string VaultPath
            {
                get { return this.m_vaultPath; }
            }

            public FileInfo FileInfo
            {
                get { return this.m_fileInfo; }
            }

            public Services.Document.File File
            {
                get { return this.m_file; }
                set { this.m_file = value; }
            }

            public bool IsOnServer
            {
                get { return this.m_isOnServer; }
                set { this.m_isOnServer = value; }
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Configured roots: server folder path to local working folder path. The constructor
        /// rejects null and empty maps.
        /// </summary>
        private Dictionary<String, String> m_mapVaultFolderToWorkingFolder = null;
        /// <summary>
        /// Keyed by lower-cased server folder path. The list holds one entry per distinct local
        /// directory where that server folder was found.
        /// </summary>
        private Dictionary<String, List<FolderData>> m_mapVaultPathToFolderData = new Dictionary<String, List<FolderData>>();
        /// <summary>
        /// Keyed by the lower-cased parent folder key plus '/' and the file name, so two local
        /// copies of one server file share a list.
        /// </summary>
        private Dictionary<String, List<FileData>> m_mapVaultFileToFileData = new Dictionary<String, List<FileData>>();
        /// <summary>
        /// Keyed by the prepared local folder path. Holds the configured roots plus folders added
        /// from expiration overrides (null values); subfolders found under the roots go to a
        /// separate copy in Execute.
        /// </summary>
        private Dictionary<String, FolderData> m_mapPhysicalFolderToFolderData = new Dictionary<String, FolderData>();
        /// <summary>
        /// Keyed by the prepared local file path. Null values mark files added from expiration
        /// overrides or from non-vaulted recursion.
        /// </summary>
        private Dictionary<String, FileData> m_mapPhysicalFileToFileData = new Dictionary<String, FileData>();
        /// <summary>
        /// Keyed by server path or directory name. Repeated messages for one key are joined by
        /// AddFileOrFolderError and the whole map goes to the restriction handler.
        /// </summary>
        private Dictionary<String, String> m_mapFileOrFolderToError = new Dictionary<string, string>();
        private bool m_cancelled = false;
        private bool m_failed = false;
        private IMultiStepProgressReporter m_progressBar;
        /// <summary>
        /// Zero or less disables the threshold warning in IncreaseAndCheckFileCount.
        /// </summary>
        private int m_fileLimit;
        private ViewModel.ThresholdWarningHandler m_thresholdWarningHandler;
        private ViewModel.RaiseRestrictionHandler m_restrictionHandler;
        private readonly ADMVault.Currency.Connections.Connection m_vdfConn;

        #endregion

        #region Constructors

        public InitializeViewModelAction(ADMVault.Currency.Connections.Connection vdfConn, Dictionary<String, String> mapVaultFolderToWorkingFolder, ViewModel.ThresholdWarningHandler thresholdWarningHandler, ViewModel.RaiseRestrictionHandler restrictionHandler, int fileLimit)
        {
            if (mapVaultFolderToWorkingFolder == null || mapVaultFolderToWorkingFolder.Count == 0)
                throw new ArgumentNullException("mapVaultFolderToWorkingFolder");
            this.m_vdfConn = vdfConn;
            this.m_mapVaultFolderToWorkingFolder = mapVaultFolderToWorkingFolder;
            this.m_thresholdWarningHandler = thresholdWarningHandler;
            this.m_restrictionHandler = restrictionHandler;
            this.m_fileLimit = fileLimit;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Cancellation is sticky: once the reporter asks to cancel, m_cancelled stays true and
        /// every later call returns true. Without a reporter this returns false even when the
        /// threshold warning set m_cancelled, so the file-count check's own return value has to be
        /// honoured.
        /// </summary>
        private bool CheckCancel()
        {
            if (this.m_progressBar != null)
            {
                if (this.m_progressBar.CancellationPending || this.m_cancelled)
                {
                    this.m_cancelled = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts one file and asks the threshold handler exactly once, when the count first goes
        /// past the limit. For example, with a limit of 1000 the handler runs on the 1001st file;
        /// if it returns false the action is marked cancelled and true is returned so the caller
        /// stops. On every other call, or with no handler, it returns false.
        /// </summary>
        private bool IncreaseAndCheckFileCount(ref Int64 fileCount)
        {
            fileCount++;
            if (this.m_fileLimit > 0 && fileCount == this.m_fileLimit + 1 && this.m_thresholdWarningHandler != null)
            {
                this.m_cancelled = !this.m_thresholdWarningHandler.Invoke(Resource.FilePerformanceThresholdWaringText);
                return this.m_cancelled;
            }
            return false;
        }

        private void ReportProgress(Int64 fileCount)
        {
            if (this.m_progressBar != null)
                this.m_progressBar.ReportProgress(this.m_progressBar.DialogTitle, this.m_progressBar.Text1, String.Format(Resource.FilesLocatedProgressText, fileCount));
        }

        #endregion

        #region IViewModelAction Members

        /// <summary>
        /// Steps must run in this order: root folders, subdirectory recursion, second folder
        /// lookup, file enumeration, server file matching, adding to the view model, then
        /// expiration overrides. Each stage reads maps filled by the earlier ones, and an early
        /// return leaves the view model only partly filled.
        /// </summary>
        public void Execute(ViewModel viewModel)
        {
            // Clear any cached data from previous invocations.
            ViewModel.ExpirationOverride.ClearNormalizedPathCache();

            // Initialize the IdentityCache needed for IsDifferent checks.
            viewModel.IdentityCache = IdentityCachePersister.LoadOrCreate(this.m_vdfConn);

            // Get all the folders on server first.
            List<String> vaultPaths = new List<String>(this.m_mapVaultFolderToWorkingFolder.Keys);
            // The server returns folders in the same order as this array, and the loop below pairs
            // them by index. The index must advance on every pass, including for removed folders,
            // or the pairing shifts.
            String[] vaultPathsArray = vaultPaths.ToArray();
            List<Connectivity.Services.Document.Folder> folders = RequestWrapper.FindFoldersByPaths(this.m_vdfConn, vaultPathsArray);
            int index = 0;
            foreach (Connectivity.Services.Document.Folder folder in folders)
            {
                String vaultFolder = vaultPathsArray[index];
                // Only the list is pruned here; the array stays as it is so the index pairing
                // still holds.
                if (folder == null || folder.Id == -1)
                {
                    // This folder may have been purged after the failure to connect.
                    // Remove it from consideration.
                    vaultPaths.Remove(vaultFolder);
                }
                else
                {
                    String wsFolder = this.m_mapVaultFolderToWorkingFolder[vaultFolder];

                    // Create the FolderData, which now associates the folder with the
                    // vault path and physical path.
                    DirectoryInfo wsDirInfo = new DirectoryInfo(wsFolder);
                    List<FolderData> folderDataList = new List<FolderData>();
                    FolderData folderData = new FolderData(vaultFolder, wsDirInfo);
                    folderData.Folder = folder;
                    folderDataList.Add(folderData);
                    // Roots are stored under the lower-cased path, and every later lookup
                    // lower-cases the path first to match.
                    this.m_mapVaultPathToFolderData.Add(vaultFolder.ToLower(), folderDataList);

                    // Check for overlapping working folders on the users machine. We will
                    // already have caught overlap between only desktop folders in the
                    // CheckForOverlappingPaths() method, but we need to ensure that the physical
                    // path chosen for each desktop folder does not overlap an existing physical
                    // path.
                    String preparedPath = ViewModel.PreparePath(wsFolder);
                    // Two configured roots whose working folders resolve to one local directory
                    // stop the run. With a handler, both server paths get an error naming the
                    // other and the action is marked failed. Execution returns with or without a
                    // handler.
                    if (this.m_mapPhysicalFolderToFolderData.ContainsKey(preparedPath))
                    {
                        if (this.m_restrictionHandler != null)
                        {
                            this.m_failed = true;
                            FolderData fData = this.m_mapPhysicalFolderToFolderData[preparedPath];
                            AddFileOrFolderError(fData.VaultPath, String.Format(Resource.FolderCollisionError, fData.DirInfo.FullName, folderData.VaultPath));
                            AddFileOrFolderError(folderData.VaultPath, String.Format(Resource.FolderCollisionError, fData.DirInfo.FullName, fData.VaultPath));
                            this.m_restrictionHandler.Invoke(this.m_mapFileOrFolderToError);
                        }
                        return;
                    }

                    // Only roots that passed the collision check are recorded, so later roots are
                    // checked against all earlier ones.
                    this.m_mapPhysicalFolderToFolderData.Add(preparedPath, folderData);
                }
                index++;
            }

            // NOTE: We need to ensure that there are no vaulted folders in other working folder
            // directories that should actually belong to a desktop work folder. The server will know
            // which is right, since there would be a desktop work folder we already know about and
            // a shallower vaulted folder that we also know about, so the path to that folder would
            // overlap the physical path chosen for the sibling file or folder to the shallower vaulted
            // folder (because it's not vaulted, of course). We will run until there are no more overlapping
            // vaulted folder paths that do not fall under our known working folders.
            Dictionary<String, FolderData> folderPaths = new Dictionary<string, FolderData>(this.m_mapPhysicalFolderToFolderData);
            // Recursion writes discovered subfolders into the folderPaths copy, not the member
            // map. The member map keeps only the roots for the later expiration-override and
            // non-vaulted checks. m_failed is checked after each root's whole subtree has been
            // walked.
            foreach (String vaultPath in vaultPaths)
            {
                // Go through vault directories and add discovered folders to the view model.
                // Avoid any folders that match with desktop working folders.
                List<FolderData> folderDataList = this.m_mapVaultPathToFolderData[vaultPath.ToLower()];
                // A root whose working folder does not exist locally contributes nothing beyond
                // its root entry.
                if (folderDataList[0].DirInfo.Exists)
                {
                    RecurseVaultedSubdirs(folderDataList[0].DirInfo, vaultPath, ref folderPaths);

                    if (this.m_failed)
                    {
                        if (this.m_restrictionHandler != null)
                        {
                            this.m_restrictionHandler.Invoke(this.m_mapFileOrFolderToError);
                        }
                        return;
                    }
                }
            }
            
            // Perform two lookups since folders in vaults can overlap, folders in
            // the fs can overlap, and that is very confusing. We definitely
            // want to reuse the existing Folder objects so that the tree
            // shows only one instance in the given spot, instead of multiple
            // copies of Folder objects...

            // Add the Folder objects to the FolderData.
            vaultPaths = new List<String>(this.m_mapVaultPathToFolderData.Keys);
            // These keys are the lower-cased paths, including every subfolder found by recursion.
            // A server folder is attached only to the FolderData whose directory equals that
            // folder's current working folder, so one Folder object appears once in the tree even
            // when its path was found at several places.
            vaultPathsArray = vaultPaths.ToArray();
            folders = RequestWrapper.FindFoldersByPaths(this.m_vdfConn, vaultPathsArray);
            index = 0;
            foreach (Connectivity.Services.Document.Folder folder in folders)
            {
                String vaultPath = vaultPathsArray[index];
                if (folder != null && !folder.Cloaked && folder.Id != -1)
                {
                    String refFolderPath = ViewModel.PreparePath(CurrentWorkingFolder.Instance.Retrieve(this.m_vdfConn, vaultPath));
                    foreach (FolderData folderData in this.m_mapVaultPathToFolderData[vaultPath.ToLower()])
                    {
                        // These paths have already been prepared.
                        if (String.Compare(refFolderPath, ViewModel.PreparePath(folderData.DirInfo.FullName), true) == 0)
                        {
                            folderData.Folder = folder;
                            break;
                        }
                    }
                }

                index++;
            }

            // Shared by this loop and the later override and non-vaulted recursion, so the
            // threshold counts every file the action adds.
            Int64 fileCount = 0;
            foreach (String vaultPath in this.m_mapVaultPathToFolderData.Keys)
            {
                foreach (FolderData folderData in this.m_mapVaultPathToFolderData[vaultPath])
                {
                    if (folderData.DirInfo.Exists)
                    {
                        // A folder that cannot be listed ends the whole action at once, with its
                        // error keyed by the directory name.
                        FileInfo[] fileInfoArray = null;
                        try
                        {
                            fileInfoArray = folderData.DirInfo.GetFiles();
                        }
                        catch (Exception e)
                        {
                            this.m_failed = true;
                            AddFileOrFolderError(folderData.DirInfo.Name, e.Message);
                            if (this.m_restrictionHandler != null)
                            {
                                this.m_restrictionHandler.Invoke(this.m_mapFileOrFolderToError);
                            }
                            return;
                        }

                        // Get the files from the folder.
                        foreach (FileInfo fileInfo in fileInfoArray)
                        {
                            IsResolveHelperFile isResolveHelperRequest = new IsResolveHelperFile(fileInfo.FullName);
                            RequestRuntimeManager.Instance.RequestExecutor.Execute(isResolveHelperRequest);
                            // Files the resolve-helper request flags are left out of both maps and
                            // the count.
                            if (isResolveHelperRequest.Result)
                                continue;

                            // Uses the lower-cased folder key, so the server file path is
                            // lower-case in its folder part and keeps the local file name's case.
                            String vf = vaultPath + '/' + fileInfo.Name;
                            FileData fData = new FileData(vf, fileInfo);
                            if (this.m_mapVaultFileToFileData.ContainsKey(vf))
                            {
                                this.m_mapVaultFileToFileData[vf].Add(fData);
                            }
                            else
                            {
                                List<FileData> list = new List<FileData>();
                                list.Add(fData);
                                this.m_mapVaultFileToFileData.Add(vf, list);
                            }

                            String preparedPath = ViewModel.PreparePath(fileInfo.FullName);
                            this.m_mapPhysicalFileToFileData.Add(preparedPath, fData);

                            // A threshold refusal or a cancel returns before any folder or file
                            // reaches the view model.
                            if (IncreaseAndCheckFileCount(ref fileCount))
                                return;
                            
                            if (CheckCancel())
                                return;

                            ReportProgress(fileCount);
                        }
                    }
                }
            }

            if (CheckCancel())
                return;

            // Under any other target version type no server lookup is made, File stays null
            // everywhere, and every file is added as local only.
            if (viewModel.WorkspaceSyncSettings.TargetFileVersionSettings.TargetFileVersionType == ViewModel.TargetVersionType.LatestVersion)
            {
                List<String> actualVaultPaths = new List<String>(this.m_mapVaultFileToFileData.Keys);
                List<Connectivity.Services.Document.File> list = new List<Connectivity.Services.Document.File>();
                // The server call is skipped when there are no files, leaving an empty list and no
                // loop passes.
                if (this.m_mapVaultFileToFileData.Count > 0)
                    list = RequestWrapper.FindFilesByPaths(this.m_vdfConn, actualVaultPaths);

                index = 0;
                foreach (Connectivity.Services.Document.File file in list)
                {
                    // Server results are paired with the keys by position, and each result applies
                    // to every local copy under that key.
                    String actualVaultPath = actualVaultPaths[index];
                    foreach (FileData fileData in this.m_mapVaultFileToFileData[actualVaultPath])
                    {
                        SetTargetFileOnFileData(fileData, file);
                    }

                    index++;
                }
            }
            else if (viewModel.WorkspaceSyncSettings.TargetFileVersionSettings.TargetFileVersionType == ViewModel.TargetVersionType.CurrentRevision)
            {
                // Two requests are made to the server: the first finds the files by path, checksum and
                // local time, the second gets the target file versions for those files using the
                // released bias setting.

                int reservationSize = this.m_mapPhysicalFileToFileData.Keys.Count;
                // Both loops below walk m_mapPhysicalFileToFileData.Values, and nothing changes
                // the dictionary between them, so they see the same order. That order is what
                // lines the paths, checksums and modification times up with the server results.
                if (reservationSize > 0)
                {
                    List<String> paths = new List<string>(reservationSize);
                    List<int> checksums = new List<int>(reservationSize);
                    List<DateTime> modTimes = new List<DateTime>(reservationSize);
                    foreach (FileData fData in this.m_mapPhysicalFileToFileData.Values)
                    {
                        paths.Add(fData.VaultPath);

                        ADMVault.Currency.FileSystem.FileIdentity.FileIdentityInfo identity = viewModel.IdentityCache.GetFileIdentity(new ADMF.FilePathAbsolute(fData.FileInfo.FullName), false);
                        ADMVault.Currency.FileSystem.FileIdentity.Identity idt = identity.GetCorrectIdentity(true);
                        // The identity checksum is narrowed to int for the request. A checksum of
                        // -1 sends the current time instead of the identity's create time.
                        checksums.Add((int)idt.Checksum);
                        if (idt.Checksum == -1)
                            modTimes.Add(DateTime.Now);
                        else
                            modTimes.Add(idt.CreateTime);
                    }

                    List<Connectivity.Services.Document.File> files = new List<Connectivity.Services.Document.File>(reservationSize);
                    files = RequestWrapper.FindFilesByDatesPathsAndChecksums(this.m_vdfConn, paths, checksums, modTimes);

                    bool releasedBiased = viewModel.WorkspaceSyncSettings.TargetFileVersionSettings.ReleasedBiased;
                    List<Connectivity.Services.Document.FileVersion> backupFiles = RequestWrapper.GetTargetFileVersionsForFiles(this.m_vdfConn, files, releasedBiased);

                    // Need to put all FileVersion's in a dictionary so that we can find the File instance.
                    Dictionary<long, Connectivity.Services.Document.FileVersion> mapVersionIdToFileVersion = new Dictionary<long, Connectivity.Services.Document.FileVersion>();
                    // Null versions are skipped, and a later version with the same id replaces an
                    // earlier one in the map.
                    foreach (Connectivity.Services.Document.FileVersion fileVer in backupFiles)
                    {
                        if (fileVer != null)
                        {
                            mapVersionIdToFileVersion[fileVer.VersionId] = fileVer;
                        }
                    }

                    index = 0;
                    foreach (FileData fileData in this.m_mapPhysicalFileToFileData.Values)
                    {
                        Connectivity.Services.Document.File file = null;
                        // A local file past the end of the server results, or paired with a null
                        // or -1 version, gets a null file, which SetTargetFileOnFileData treats as
                        // not on the server.
                        if (index < backupFiles.Count)
                        {
                            Connectivity.Services.Document.FileVersion fileVer = backupFiles[index];
                            if (fileVer != null && fileVer.VersionId != -1)
                            {
                                file = mapVersionIdToFileVersion[fileVer.VersionId].File;
                            }
                        }
                        SetTargetFileOnFileData(fileData, file);

                        index++;
                    }
                }
            }

            // Folders go to the view model first; each file is then attached to the Folder of the
            // FolderData whose local directory is the file's directory.
            foreach (List<FolderData> folderDataList in this.m_mapVaultPathToFolderData.Values)
            {
                foreach (FolderData folderData in folderDataList)
                {
                    viewModel.AddFolder(folderData.DirInfo, folderData.Folder);
                }
            }

            foreach (List<FileData> fileDataList in this.m_mapVaultFileToFileData.Values)
            {
                foreach (FileData fileData in fileDataList)
                {
                    String fileFolderPath = ViewModel.GetVaultFolderPath(fileData.VaultPath);
                    String dirName = ViewModel.PreparePath(fileData.FileInfo.Directory.FullName);
                    // Looks up the folder list by the file's lower-cased parent server path. The
                    // inner break means each FileData is added at most once, and a FileData with
                    // no matching directory is not added.
                    foreach (FolderData folderData in this.m_mapVaultPathToFolderData[fileFolderPath.ToLower()])
                    {
                        // Just do string comparisons here since we already know the paths exist.
                        if (String.Compare(ViewModel.PreparePath(folderData.DirInfo.FullName), dirName, true) == 0)
                        {
                            // If the file is cloaked, we want to treat it no differently than we would a local new file
                            // that's not in the vault.
                            if (fileData.File != null && fileData.File.Cloaked)
                            {
                                // Local file exists, but server has it cloaked, so it must not be on the server
                                if (!fileData.FileInfo.Exists)
                                {
                                    // File doesn't exist, doesn't exist on server, ignore and move on.
                                    break;
                                }
                                viewModel.AddFile(fileData.FileInfo, null, folderData.Folder);
                            }
                            else
                            {
                                viewModel.AddFile(fileData.FileInfo, fileData.File, folderData.Folder);
                            }
                            break;
                        }
                    }
                }
            }

            // Overrides only add local items: folder overrides pull in their whole local subtree,
            // and file overrides add a single file. Paths already in the physical maps are
            // skipped, and so are overrides whose path no longer exists.
            if (CheckCancel())
                return;

            // Add all expirationOverrides. NOTE: If the physical paths don't exist, then they are no longer valid for this workspace,
            // and should be ignored. Any child overrides for this invalid path should be consequently ignored as well.
            foreach (ViewModel.ExpirationOverride expOverride in viewModel.WorkspaceSyncSettings.ExpirationOverrides.Values)
            {
                if (expOverride.IsDirectory())
                {
                    String preparedPath = ViewModel.PreparePath(expOverride.DirectoryInfo.FullName);
                    // The null value records the folder as local only and blocks duplicate adds,
                    // including from RecurseNonVaultedSubdirs.
                    if (expOverride.DirectoryInfo.Exists && !this.m_mapPhysicalFolderToFolderData.ContainsKey(preparedPath))
                    {
                        viewModel.AddFolder(expOverride.DirectoryInfo, null);
                        this.m_mapPhysicalFolderToFolderData.Add(preparedPath, null);

                        // Also search any folder structures underneath this directory from an expiration override.
                        // Only fs folders/files, since we don't do any updates to the server for expirations anyway.
                        RecurseNonVaultedSubdirs(viewModel, expOverride.DirectoryInfo, ref fileCount);

                        // RecurseNonVaultedSubdirs does not call the handler itself. The error map
                        // is handed over here once the override's subtree is done.
                        if (this.m_failed)
                        {
                            if (this.m_restrictionHandler != null)
                            {
                                this.m_restrictionHandler.Invoke(this.m_mapFileOrFolderToError);
                            }
                            return;
                        }
                    }
                }
                else
                {
                    String preparedPath = ViewModel.PreparePath(expOverride.FileInfo.FullName);
                    if (expOverride.FileInfo.Exists && !this.m_mapPhysicalFileToFileData.ContainsKey(preparedPath))
                    {
                        String fileFolderPath = ViewModel.PreparePath(Path.GetDirectoryName(preparedPath));
                        DirectoryInfo dirInfo = new DirectoryInfo(fileFolderPath);
                        if (dirInfo.Exists)
                        {
                            if (!this.m_mapPhysicalFileToFileData.ContainsKey(fileFolderPath))
                            {
                                viewModel.AddFolder(dirInfo, null);
                            }
                            // The null entry keeps a later override or recursion from adding the
                            // same file again.
                            this.m_mapPhysicalFileToFileData.Add(preparedPath, null);
                            viewModel.AddFile(expOverride.FileInfo, null, null);

                            if (IncreaseAndCheckFileCount(ref fileCount))
                                return;
                        }
                        // Progress is reported even when the parent directory is missing and
                        // nothing was added.
                        ReportProgress(fileCount);
                    }
                }
                if (CheckCancel())
                    return;
            }
        }

        /// <summary>
        /// Depth-first walk over purely local content: the files of a directory are handled first,
        /// then each subdirectory is added and entered. Paths already in either physical map are
        /// skipped, so overlapping overrides do not produce duplicates. A failed listing records
        /// the error, sets m_failed and returns, and Execute reports it to the handler.
        /// </summary>
        private void RecurseNonVaultedSubdirs(ViewModel dm, DirectoryInfo parent, ref Int64 fileCount)
        {
            if (CheckCancel())
                return;

            FileInfo[] fileInfos = null;
            try
            {
                fileInfos = parent.GetFiles();
            }
            catch (Exception e)
            {
                AddFileOrFolderError(parent.Name, e.Message);
                this.m_failed = true;
                return;
            }
            foreach (FileInfo fileInfo in fileInfos)
            {
                if (CheckCancel())
                    return;

                String preparedPath = ViewModel.PreparePath(fileInfo.FullName);
                if (!this.m_mapPhysicalFileToFileData.ContainsKey(preparedPath))
                {
                    this.m_mapPhysicalFileToFileData.Add(preparedPath, null);
                    dm.AddFile(fileInfo, null, null);

                    // A threshold refusal only leaves this level; the parent levels stop through
                    // CheckCancel, which needs a progress reporter to see the flag.
                    if (IncreaseAndCheckFileCount(ref fileCount))
                        return;

                    ReportProgress(fileCount);
                }
            }

            DirectoryInfo[] subDirInfos = null;
            try
            {
                subDirInfos = parent.GetDirectories();
            }
            catch (Exception e)
            {
                AddFileOrFolderError(parent.Name, e.Message);
                this.m_failed = true;
                return;
            }
            foreach (DirectoryInfo subDirInfo in subDirInfos)
            {
                String preparedPath = ViewModel.PreparePath(subDirInfo.FullName);
                if (!this.m_mapPhysicalFolderToFolderData.ContainsKey(preparedPath))
                {
                    this.m_mapPhysicalFolderToFolderData.Add(preparedPath, null);

                    dm.AddFolder(subDirInfo, null);

                    RecurseNonVaultedSubdirs(dm, subDirInfo, ref fileCount);

                    if (CheckCancel())
                        return;
                }
            }
        }

        /// <summary>
        /// Appends to any earlier message for the same key on a new line. For example, two
        /// collisions on "$/A" give one entry of "msg1\r\nmsg2".
        /// </summary>
        private void AddFileOrFolderError(String name, String message)
        {
            if (this.m_mapFileOrFolderToError.ContainsKey(name))
            {
                String error = this.m_mapFileOrFolderToError[name];
                error = error + "\r\n" + message;
                this.m_mapFileOrFolderToError[name] = error;
            }
            else
            {
                this.m_mapFileOrFolderToError.Add(name, message);
            }
        }

        /// <summary>
        /// Walks the local tree under a vaulted folder and derives the server path of each
        /// subdirectory from its position relative to the parent. New server paths get their own
        /// FolderData; paths already known gain another FolderData when found in a different local
        /// directory. A local directory already claimed under a different server path is recorded
        /// as an overlap error, and recursion goes on into every subdirectory even after a failure.
        /// </summary>
        private void RecurseVaultedSubdirs(DirectoryInfo parent, String vaultPath, ref Dictionary<String, FolderData> mapPhysicalFolderToFolderData)
        {
            if (CheckCancel())
                return;

            DirectoryInfo[] dirInfos = null;
            try
            {
                dirInfos = parent.GetDirectories();
            }
            catch (Exception e)
            {
                AddFileOrFolderError(parent.Name, e.Message);
                this.m_failed = true;
                return;
            }
            foreach (DirectoryInfo dirInfo in dirInfos)
            {
                if (CheckCancel())
                    return;

                // Construct the vault path for this subdirectory.
                String subdirVaultPathLong = dirInfo.FullName;
                // Worked example: parent "C:\W\P" with child "C:\W\P\Sub" leaves "\Sub", which
                // becomes "/Sub", then "$/P//Sub", and collapsing "//" gives "$/P/Sub".
                subdirVaultPathLong = subdirVaultPathLong.Substring(parent.FullName.Length);
                subdirVaultPathLong = subdirVaultPathLong.Replace(Path.DirectorySeparatorChar, '/');
                subdirVaultPathLong = vaultPath + '/' + subdirVaultPathLong;
                String subdirVaultPath = subdirVaultPathLong.Replace("//", "" + '/');

                String workingFolderVaultPath = subdirVaultPath.ToLower();
                if (!this.m_mapVaultPathToFolderData.ContainsKey(workingFolderVaultPath))
                {
                    FolderData folderData = new FolderData(subdirVaultPath, dirInfo);

                    // Check for overlapping working folders on the users machine. We will
                    // already have caught overlap between only desktop folders in the
                    // CheckForOverlappingPaths() method, but we need to ensure that the physical
                    // path chosen for each desktop folder does not overlap an existing physical
                    // path.
                    String preparedPath = ViewModel.PreparePath(dirInfo.FullName);
                    // The map here is Execute's copy: it holds the roots plus subfolders added
                    // during this walk, so a directory reached from two roots collides. When the
                    // same server path reaches the same directory, nothing is recorded.
                    if (mapPhysicalFolderToFolderData.ContainsKey(preparedPath))
                    {
                        FolderData fData = mapPhysicalFolderToFolderData[preparedPath];

                        if (!fData.VaultPath.Equals(folderData.VaultPath))
                        {
                            this.m_failed = true;
                            String vPath = folderData.VaultPath;
                            String realPath = ViewModel.PreparePath(vPath);

                            // Back up through the path until we find a known vault path and try to vault something there
                            bool foundAlternateVaultedPath = false;
                            // Climbs vPath one segment at a time to the nearest ancestor whose
                            // entry has a server Folder set. During recursion only the configured
                            // roots have one, so this normally ends at the owning root. If no "/"
                            // is left, the loop stops with the top segment.
                            while (!foundAlternateVaultedPath)
                            {
                                int lastIndex;
                                while (!this.m_mapVaultPathToFolderData.ContainsKey(realPath))
                                {
                                    // Move up a level from vault folder that we don't know contains vaulted folders.
                                    lastIndex = vPath.LastIndexOf("/");
                                    if (lastIndex == -1)
                                        break;
                                    vPath = vPath.Substring(0, lastIndex);
                                    realPath = ViewModel.PreparePath(vPath);
                                }
                                if (this.m_mapVaultPathToFolderData[realPath].FirstOrDefault(x => { return (x.Folder != null); }) != null)
                                {
                                    foundAlternateVaultedPath = true;
                                    break;
                                }

                                // Move up a level from vault folder that contains vaulted folders.
                                lastIndex = vPath.LastIndexOf("/");
                                if (lastIndex == -1)
                                    break;
                                vPath = vPath.Substring(0, lastIndex);
                                realPath = ViewModel.PreparePath(vPath);
                            }

                            // Both sides of the overlap get an error naming the other's local
                            // directory and server path.
                            AddFileOrFolderError(fData.VaultPath, String.Format(Resource.OverlappingWorkingFolderError, folderData.DirInfo.FullName, vPath));
                            AddFileOrFolderError(vPath, String.Format(Resource.OverlappingWorkingFolderError, fData.DirInfo.FullName, fData.VaultPath));
                        }
                    }
                    else
                    {
                        mapPhysicalFolderToFolderData.Add(preparedPath, folderData);
                    }

                    // The FolderData is kept even after a collision, so the server lookup and file
                    // enumeration still see it.
                    List<FolderData> folderDataList = new List<FolderData>();
                    folderDataList.Add(folderData);
                    this.m_mapVaultPathToFolderData.Add(workingFolderVaultPath, folderDataList);
                }
                else
                {
                    // Be sure to add the same vault folder path at different locations that they were found.
                    List<FolderData> folderDataList = this.m_mapVaultPathToFolderData[workingFolderVaultPath];
                    bool found = false;
                    foreach (FolderData folderData in folderDataList)
                    {
                        // Case-insensitive match on prepared paths, so one local directory reached
                        // twice under the same server path is stored only once.
                        if (String.Compare(ViewModel.PreparePath(folderData.DirInfo.FullName), ViewModel.PreparePath(dirInfo.FullName), true) == 0)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        folderDataList.Add(new FolderData(subdirVaultPath, dirInfo));
                    }
                }
                RecurseVaultedSubdirs(dirInfo, subdirVaultPath, ref mapPhysicalFolderToFolderData);

                if (CheckCancel())
                    return;
            }
        }

        /// <summary>
        /// Accepts the server file only if the local file sits exactly where the working folder of
        /// its server folder would place it. For example, "$/p/a.ipt" has the folder "$/p"; if that
        /// maps to "C:\W\p", only "C:\W\p\a.ipt" matches. A null or cloaked server file, or a file
        /// found elsewhere, leaves File unset and IsOnServer false.
        /// </summary>
        private void SetTargetFileOnFileData(FileData fileData, Services.Document.File file)
        {
            // Construct the actual working folder path, so we can find out if the resulting file
            // is actually mapped to the local version we have on disk.
            String desiredFolderPath = fileData.VaultPath.Substring(0, fileData.VaultPath.LastIndexOf("/"));
            String workingFolderPath = ViewModel.PreparePath(CurrentWorkingFolder.Instance.Retrieve(this.m_vdfConn, desiredFolderPath));
            String desiredFoundFilepath = String.Empty;
            desiredFoundFilepath = Path.Combine(workingFolderPath, fileData.FileInfo.Name);
            // The comparison ignores case, so paths that differ only in letter case still match.
            if (String.Compare(fileData.FileInfo.FullName, desiredFoundFilepath, true) == 0)
            {
                if (file == null || file.Cloaked)
                {
                    fileData.IsOnServer = false;
                }
                else
                {
                    fileData.IsOnServer = true;
                    fileData.File = file;
                }
            }
            else
            {
                // The desired folder must have been somewhere else...
                fileData.IsOnServer = false;
            }
        }

        #endregion

        #region IActionProgress Members

        /// <summary>
        /// Must be assigned before Execute. CheckCancel and ReportProgress both do nothing without
        /// it.
        /// </summary>
        public IMultiStepProgressReporter ProgressBarReporter
        {
            get { return this.m_progressBar; }
            set { this.m_progressBar = value; }
        }

        /// <summary>
        /// True after a cancel request from the reporter or a refused threshold warning. The view
        /// model may then be partly filled.
        /// </summary>
        public bool ActionCancelled
        {
            get { return this.m_cancelled; }
        }

        #endregion

        /// <summary>
        /// Set by folder collisions, overlapping working folders and directory listing errors. The
        /// messages are in the map passed to the restriction handler.
        /// </summary>
        public bool ActionFailed
        {
            get { return this.m_failed; }
        }
    }
}
