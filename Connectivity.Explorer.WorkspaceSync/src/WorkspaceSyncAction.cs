using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Interfaces;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.PropertyDefinitions;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Request.Document.Currency;

using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Document.Request.Folder;
using Connectivity.Services.Document;

using FileSystemRequest = Connectivity.Common.FileSystemRequest;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;
using FileVersion = Connectivity.Services.Document.FileVersion;
using FileAssociationTypeEnum = Connectivity.Services.Document.FileAssociationTypeEnum;

namespace Connectivity.Explorer.WorkspaceSync
{
    /// <summary>
    /// Provide implementation to synchronize each file/folder in current view of Vault Workspace to latest.
    /// </summary>
    public class SynchronizeAction : IViewModelAction, IActionProgress
    {
        private bool m_deleteFiles;
        private bool m_deleteFolders;
        private bool m_bErrorsDetected = false;

        // Result constants for file operations
        private const int ERROR_SUCCESS = 0;
        private const int ERROR_ACCESS_DENIED = 0x5;
        private const int ERROR_INVALID_PATH = 0x402;
        private const int ERROR_SHARING_VIOLATION = 0x20;
        private const int DE_ACCESSDENIEDSRC = 120;

        /// <summary>
        /// Gets a value indicating whether errors were detected during the synchronization action
        /// </summary>
        public bool ErrorsDetected
        {
            get
            {
                return m_bErrorsDetected;
            }
        }

        private bool m_cancelled = false;

        /// <summary>
        /// Gets a value indicating whether this action was cancelled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [action cancelled]; otherwise, <c>false</c>.
        /// </value>
        public bool ActionCancelled
        {
            get
            {
                return m_cancelled;
            }
        }

        private bool m_failed = false;

        /// <summary>
        /// Gets a value indicating whether this action failed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [action failed]; otherwise, <c>false</c>.
        /// </value>
        public bool ActionFailed
        {
            get { return m_failed; }
        }

        private IMultiStepProgressReporter m_progressBar;

        /// <summary>
        /// Data member that holds raw connection settings to the Vault
        /// </summary>
        private Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection m_vdfConn;

        /// <summary>
        /// Constructs a SynchronizeAction using the specified vault connection and settings.
        /// </summary>
        /// <param name="vdfConn">
        /// The VDF connection used to interface with the Vault.
        /// </param>
        /// <param name="deleteFiles">
        /// Whether or not files viewed as needing deletion should be deleted from the hard drive.
        /// </param>
        /// <param name="deleteFolders">
        /// Whether or not folders and their subfolders viewed as needing deletion should be
        /// deleted from the hard drive.
        /// </param>
        public SynchronizeAction(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn,
            bool deleteFiles, bool deleteFolders)
        {
            m_vdfConn = vdfConn;
            m_deleteFiles = deleteFiles;
            m_deleteFolders = deleteFolders;
        }

        /// <summary>
        /// Checks cancellation status for the action, also updates the member cancel flag if this action has been cancelled.
        /// </summary>
        /// <returns>
        /// Returns true if the action has been cancelled, false otherwise.
        /// </returns>
        private bool CheckCancel()
        {
            // Cancellation is sticky. Once m_cancelled is set, nothing in this class clears it.
            // With no progress reporter, cancellation can never be detected.
            if (m_progressBar != null && m_progressBar.CancellationPending)
            {
                m_cancelled = true;
                return true;
            }

            return false;
        }

        private FileAcquisitionResult DownloadFile(
            ViewModel.File sourceFile,
            string downloadToPath,
            Connectivity.Common.Vault.Interfaces.IMultiSiteSyncProvider iMultiSiteSyncProvider,
            Connectivity.Request.Document.Currency.FileResolutionSettings resolveSettings)
        {
            if (sourceFile == null)
            {
                throw new ArgumentNullException("sourceFile");
            }
            if (StringUtils.IsNullOrEmpty(downloadToPath))
            {
                throw new ArgumentNullException("downloadToPath");
            }

            FileAcquisitionResult fileResult = null;
            // Stays true for content that is on-site, so those files are always downloaded.
            bool bNeedToMultiSiteSync = true;
            // The multi-site check is skipped only for an overwrite whose local checksum already
            // matches the vault version. Every other case is checked for off-site content.
            if (sourceFile.Action != ViewModel.ActionType.DownloadOverwrite || sourceFile.Checksum != sourceFile.VaultFile.FileVersion.Checksum)
            {
                if (!sourceFile.VaultFile.FileVersion.OnSite)
                {
                    // If the content is off-site and there is no provider to ask, the download is
                    // skipped and null is returned. A refusal from the provider also returns null.
                    if (iMultiSiteSyncProvider == null)
                        bNeedToMultiSiteSync = false;
                    else
                        bNeedToMultiSiteSync = iMultiSiteSyncProvider.AskToAllowSyncWithRemoteSite(sourceFile.VaultFile.FileVersion,
                            sourceFile.VaultFile.FileVersion.Name);
                }
            }

            if (bNeedToMultiSiteSync)
            {
                var downloadFileVersionRequest = new DownloadFileVersion(
                    m_vdfConn,
                    sourceFile.VaultFile.FileVersion,
                    downloadToPath,
                    releaseBiased: true,
                    fileResolutionSettings: resolveSettings
                    );
                // Runs synchronously through the shared executor. The result is read from the
                // request only after Execute returns.
                RequestRuntimeManager.Instance.RequestExecutor.Execute(downloadFileVersionRequest);
                fileResult = downloadFileVersionRequest.FileAcquisitionResult;
            }

            return fileResult;
        }

        /// <summary>
        /// Executes synchronization of the specified view model.
        /// </summary>
        /// <param name="viewModel">
        /// The view model to be synchronized.
        /// </param>
        public void Execute(ViewModel viewModel)
        {
            ICollection<ViewModel.File> files = viewModel.GetFiles();
            // The resolve cache and path map are filled here, keyed by file version. Each version
            // is mapped to its local full path.
            var req = new FileResolutionSettings
            {
                CreateResolveCache = true,
            };

            // Phase 1, resolve all files download against new version, we need to download before we can operate over new version later.
            foreach (ViewModel.File file in files)
            {
                if (file.IncludeInSync)
                {
                    switch (file.Action)
                    {
                        // Create target path & download files (which don't exist in the workspace)
                        case ViewModel.ActionType.DownloadNew:
                        // Overwrite target files (download latest)
                        case ViewModel.ActionType.DownloadOverwrite:
                            {
                                // The indexer overwrites any earlier entry, so a version listed
                                // twice keeps the last path.
                                req.PathMap[new EntityInstance(file.VaultFile.FileVersion)] = file.FileInfo.FullName;
                                break;
                            }
                    }
                }
            }

            int filesDone = 0;
            // Process all non download operations.
            foreach (ViewModel.File file in files.Where(file => file.Action != ViewModel.ActionType.DownloadNew &&
                                                                file.Action != ViewModel.ActionType.DownloadOverwrite))
            {
                if (file.IncludeInSync)
                {
                    // Once cancellation is seen, every remaining included file is marked cancelled
                    // instead of processed. The loop keeps running so each file gets a result.
                    if (CheckCancel())
                    {
                        // The Workspace was cancelled before the current file was processed,
                        // record this in the result and move on to the next file.
                        file.Result = ViewModel.ResultType.Unsuccessful;
                        file.ResultText = Resource.WorkspaceSyncCancelledResultText;
                        continue;
                    }

                    if (m_progressBar != null)
                    {
                        // The percentage is taken over every file in the view, including files
                        // excluded from sync and the downloads still to come. For example, 3 done
                        // out of 12 shows 25%. Progress is reported before filesDone is
                        // incremented, so the current file is not yet counted.
                        m_progressBar.ReportProgress((int)(filesDone * 100.0 / files.Count),
                            m_progressBar.DialogTitle, Resource.DownloadDeleteProgressText,
                            string.Format(Resource.FilesIncrementProgressText, filesDone, files.Count));
                    }
                    filesDone++;

                    switch (file.Action)
                    {
                        // Non-Processed Actions
                        case ViewModel.ActionType.None:
                        case ViewModel.ActionType.CheckedOut:
                            {
                                file.Result = ViewModel.ResultType.NotProcessed;
                                break;
                            }

                        // Reset the file's timestamp to now
                        case ViewModel.ActionType.ResetTimeStamp:
                            {
                                try
                                {
                                    // The read-only bit is cleared so LastWriteTime can be set,
                                    // and the original attributes are restored afterwards. If the
                                    // write throws, the restore step is skipped and the file is
                                    // left without read-only.
                                    FileAttributes originalAttributes = file.FileInfo.Attributes;
                                    FileSystemRequest.SetFileAttributes(file.FileInfo.FullName, originalAttributes & ~FileAttributes.ReadOnly);
                                    // Uses local time, not UTC.
                                    file.FileInfo.LastWriteTime = DateTime.Now;
                                    FileSystemRequest.SetFileAttributes(file.FileInfo.FullName, originalAttributes);
                                    file.Result = ViewModel.ResultType.Successful;
                                }
                                catch (System.Exception e)
                                {
                                    file.Result = ViewModel.ResultType.Unsuccessful;
                                    file.ResultText = e.Message;
                                }
                                break;
                            }


                        // Expired items are set to Not Processed unless the deleteFiles flag is set.
                        case ViewModel.ActionType.RemoveExpiredVaulted:
                        case ViewModel.ActionType.RemoveExpiredNonVaulted:
                        case ViewModel.ActionType.RemoveExpiredVaultedHidden:
                        case ViewModel.ActionType.AutoDeleteFiltered:
                        case ViewModel.ActionType.DeleteRemovedFromVault:
                            {
                                if (m_deleteFiles)
                                {
                                    try
                                    {
                                        // The return value is a status code, not an exception.
                                        // Each known code is mapped to a localized reason, and any
                                        // other value is shown as a number.
                                        int result = FileSystemRequest.DeleteLocalFileToRecycleBin(file.FileInfo.FullName);
                                        switch (result)
                                        {
                                            case ERROR_SUCCESS:
                                                {
                                                    file.Result = ViewModel.ResultType.Successful;
                                                    break;
                                                }
                                            case ERROR_ACCESS_DENIED:
                                            case DE_ACCESSDENIEDSRC:
                                                {
                                                    file.Result = ViewModel.ResultType.Unsuccessful;
                                                    file.ResultText = string.Format(Resource.DeleteFailureResultTextWithReason, Resource.DeleteFailureForAccessDenied);
                                                    break;
                                                }
                                            case ERROR_INVALID_PATH:
                                                {
                                                    file.Result = ViewModel.ResultType.Unsuccessful;
                                                    file.ResultText = string.Format(Resource.DeleteFailureResultTextWithReason, Resource.DeleteFailureForInvalidPath);
                                                    try
                                                    {
                                                        // Try to delete directly as a fall back. This might not work either
                                                        FileSystemRequest.DeleteLocalFile(file.FileInfo);
                                                    }
                                                    catch (UnauthorizedAccessException)
                                                    {
                                                        // Sometimes if a file as a long path and is currently write protected,
                                                        // the default delete method does not work.
                                                        file.ResultText = string.Format(
                                                            Resource.DeleteFailureResultTextWithReason,
                                                            Resource.DeleteFailureForAccessDenied);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // Just let the alternative reason to stay, should be
                                                        // rare for this point to reach.
                                                    }
                                                    break;
                                                }
                                            case ERROR_SHARING_VIOLATION:
                                                {
                                                    file.Result = ViewModel.ResultType.Unsuccessful;
                                                    file.ResultText = string.Format(Resource.DeleteFailureResultTextWithReason, Resource.DeleteFailureForBeingUsedByOtherProcess);
                                                    break;
                                                }
                                            default:
                                                {
                                                    file.Result = ViewModel.ResultType.Unsuccessful;
                                                    file.ResultText = string.Format(Resource.DeleteFailureResultText, result);
                                                    break;
                                                }
                                        }
                                    }
                                    catch (System.Exception e)
                                    {
                                        file.Result = ViewModel.ResultType.Unsuccessful;
                                        file.ResultText = e.Message;
                                    }
                                }
                                else
                                {
                                    // When deletion is turned off, these files count as
                                    // Unsuccessful, so they also set ErrorsDetected.
                                    file.Result = ViewModel.ResultType.Unsuccessful;
                                    file.ResultText = Resource.DeleteNotEnabled;
                                }

                                break;
                            }

                        // Not Implemented. Not valid for the current version
                        case ViewModel.ActionType.Unassigned:
                        // Unassigned and unknown actions leave Result unchanged. Their counter
                        // still advances and they still appear in progress.
                        default:
                            {
                                break;
                            }
                    }

                    // Update member flags based on the result of the action
                    if (file.Result == ViewModel.ResultType.Unsuccessful)
                    {
                        // The flag is sticky. It is only set here in the non-download phase and is
                        // never reset by this class.
                        m_bErrorsDetected = true;
                    }
                }
            }

            //Acquire files and process result.
            // 1. Build acquire file settings and download other files that need updating.
            //    Settings contains a map of file already downloaded and will not re-download items.
            // 2. Validate acquisition results from AcquireFiles and update view model based results.
            // 3. Validate any no processed file and mark them as update eailure.

            var acquireFilesSettings = new AcquireFilesSettings(m_vdfConn, releaseBiasedAcquire: true);

            var m_vdfFileToViewModelFiles = new Dictionary<Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration, ViewModel.File>();
            var filesToDownload =
                files.Where(
                    file =>
                    (file.Action == ViewModel.ActionType.DownloadNew || file.Action == ViewModel.ActionType.DownloadOverwrite) &&
                    file.IncludeInSync);

            if (m_progressBar != null)
            {
                // The adapter starts from filesDone, so download progress continues from where the
                // non-download phase stopped.
                acquireFilesSettings.OptionsExtensibility.ProgressHandler =
                    new MultiStepProgressAdapter(
                        m_progressBar, m_progressBar.DialogTitle,
                        Resource.DownloadDeleteProgressText, files.Count, filesDone);
            }

            acquireFilesSettings.OptionsExtensibility.PreFileAcquire += (sender, args) =>
            {
                // Cancel
                if (CheckCancel())
                {
                    args.PreFileAcquisitionResult =
                        AcquireFilesSettings.PreFileAcquisitionResult.Cancelled;
                }
            };

            acquireFilesSettings.OptionsExtensibility.PostFileAcquire +=
                (sender, args) =>
                {
                    FileAcquisitionResult fileResult = args.FileResult;
                    // The indexer throws if the acquired file was not registered in this map. Only
                    // iterations added in the loop below are registered, so files that
                    // AcquireFiles pulls in by itself would not be found here.
                    ViewModel.File viewFile = m_vdfFileToViewModelFiles[fileResult.File];

                    if (fileResult.Status == FileAcquisitionResult.AcquisitionStatus.NoOp)
                    {
                        // NoOp keeps the file at NotProcessed. If the run is cancelled later, the
                        // block after AcquireFiles relabels these files as cancelled.
                        viewFile.Result = ViewModel.ResultType.NotProcessed;
                    }
                    else if (fileResult.Status == FileAcquisitionResult.AcquisitionStatus.Error)
                    {
                        viewFile.Result = ViewModel.ResultType.Unsuccessful;
                    }
                    else if (fileResult.Status == FileAcquisitionResult.AcquisitionStatus.Restricted)
                    {
                        viewFile.Result = ViewModel.ResultType.Unsuccessful;
                        // Restriction reasons are joined with no separator between them. An empty
                        // restriction list leaves an empty result text.
                        viewFile.ResultText = fileResult.Restrictions.Aggregate(string.Empty,
                                                    (seed, restriction) => seed + restriction.Reason,
                                                    aggregate => aggregate);
                    }
                    else
                    {
                        viewFile.Result = ViewModel.ResultType.Successful;
                    }
                };

            foreach (ViewModel.File file in filesToDownload)
            {
                if (CheckCancel())
                {
                    // The Workspace was cancelled before the current file was processed,
                    // record this in the result and move on to the next file.
                    file.Result = ViewModel.ResultType.Unsuccessful;
                    file.ResultText = Resource.WorkspaceSyncCancelledResultText;
                    continue;
                }

                try
                {
                    // Checked before the iteration is registered. A file rejected here never
                    // reaches AcquireFiles or the lookup map, so PostFileAcquire cannot overwrite
                    // its result.
                    if (RequestWrapper.IsFileInSharedSandbox(file.VaultFile, file.FileInfo.FullName))
                    {
                        file.Result = ViewModel.ResultType.Unsuccessful;
                        file.ResultText = Resource.SharedSandBoxDownloadError;
                        continue;
                    }

                    var fileIteration = new FileIteration(
                            m_vdfConn,
                            m_vdfConn.WebServiceManager.DocumentService.GetFileById(file.VaultFile.ServerState.Id)
                        );

                    // Dictionary.Add throws on a duplicate key. The catch below would then mark
                    // the second view-model file Unsuccessful, and that file is not queued.
                    m_vdfFileToViewModelFiles.Add(
                        fileIteration,
                        file
                        );

                    acquireFilesSettings.AddFileToAcquire(fileIteration,
                                                            AcquireFilesSettings.AcquisitionOption.Download,
                                                            new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(file.FileInfo.FullName));
                }
                catch (VaultServiceErrorException e)
                {
                    file.Result = ViewModel.ResultType.Unsuccessful;
                    file.ResultText = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetMessage(e);
                }
                catch (Exception e)
                {
                    file.Result = ViewModel.ResultType.Unsuccessful;
                    file.ResultText = e.Message;
                }
            }

            // Runs even when nothing was queued. Downloads happen only here, in one batch, after
            // every delete and timestamp action has finished.
            AcquireFilesResults results = m_vdfConn.FileManager.AcquireFiles(acquireFilesSettings);

            // For any files that were never assigned mark as canceld
            if (results == null || results.IsCancelled)
            {
                // Only registered files whose Result is still NotProcessed are relabelled. Files
                // already marked Successful or Unsuccessful by PostFileAcquire keep their result.
                foreach (ViewModel.File viewFile in
                                m_vdfFileToViewModelFiles.Values.Where(
                                @file => @file.Result == ViewModel.ResultType.NotProcessed))
                {
                    viewFile.Result = ViewModel.ResultType.Unsuccessful;
                    viewFile.ResultText = Resource.WorkspaceSyncCancelledResultText;
                }
            }

            // On cancellation this returns before empty folders are removed and before the final
            // 100% report, so the bar stays at its last value.
            if (CheckCancel()) { return; }

            // Delete all empty folders related to the query.
            if (m_deleteFolders)
            {
                // Runs after the deletes and downloads, so folders emptied by the recycle-bin
                // deletes above count as empty.
                DeleteEmptyFolders(viewModel);
            }

            if (m_progressBar != null)
            {
                m_progressBar.ReportProgress(100, m_progressBar.DialogTitle, Resource.DownloadDeleteProgressText,
                    string.Format(Resource.FilesIncrementProgressText, filesDone, files.Count));
            }
        }

        private void DeleteEmptyFolders(ViewModel dm)
        {
            foreach (ViewModel.Folder dir in dm.GetFolders())
            {
                try
                {
                    // Folders with no local path are skipped. Any exception is ignored so that one
                    // folder that is non-empty or locked does not stop the rest from being
                    // removed.
                    if ((dir.PhysicalFolder != null) && (dir.PhysicalFolder != string.Empty))
                    {
                        FileSystemRequest.DeleteLocalEmptyDirectory(new DirectoryInfo(dir.PhysicalFolder));
                    }
                }
                catch (Exception)
                {
                    // Ignore any exceptions.
                }
            }
        }

        /// <summary>
        /// Gets or sets the progress bar used to report and update the current progress of the synchronization action.
        /// </summary>
        public IMultiStepProgressReporter ProgressBarReporter
        {
            get
            {
                return m_progressBar;
            }
            set
            {
                m_progressBar = value;
            }
        }
    }

    /// <summary>
    /// Encapsulates the logic for writing the results of a Folder Synchronization action to file.
    /// </summary>
    public class ReportAction : IViewModelAction
    {
        private string m_fileName = string.Empty;
        private List<ResultRecord> m_reportResults;
        private bool m_append;

        /// <summary>
        /// A field value that contains a comma would shift the columns that follow it.
        /// </summary>
        private const string SEPERATOR = ",";

        /// <summary>
        /// Constructs a ReportAction with the specified filename.
        /// </summary>
        /// <param name="fileName">Path of the file that will contain the results of a
        /// Workspace Synchronization action.</param>
        /// <param name="append">
        /// If true, the report results will be appended to the end of the file with the specified
        /// name, otherwise the file is overwritten.
        /// </param>
        public ReportAction(string fileName, bool append)
        {
            m_fileName = fileName;
            m_append = append;
        }

        /// <summary>
        /// Populates reports with information about the actions taken during a workspace
        /// synchronization action.
        /// </summary>
        /// <param name="dataModel">
        /// The data model containing the files that were processed
        /// during the workspace synchronization action.
        /// </param>
        private void PopulateResults(ViewModel dataModel)
        {
            // Create a set of result records that will be used to store the actions taken during
            // a workspace synchronization action
            ResultRecord localDeleted = new ResultRecord(
                ViewModel.ResultType.Successful, Resource.StrForRemoveAction);
            ResultRecord remoteDownloaded = new ResultRecord(
                ViewModel.ResultType.Successful, Resource.StrForDownloadAction);
            ResultRecord localDeleteFailed = new ResultRecord(
                ViewModel.ResultType.Unsuccessful, Resource.StrForRemoveAction);
            ResultRecord remoteDownloadFailed = new ResultRecord(
                ViewModel.ResultType.Unsuccessful, Resource.StrForDownloadAction);

            // The Collection of files within the Model.
            ICollection<ViewModel.File> results = dataModel.GetFiles();

            // Fill the File Lists of the Results structure with the appropriate files.
            foreach (ViewModel.File file in results)
            {
                switch (file.Action)
                {
                    case ViewModel.ActionType.DownloadNew:
                    case ViewModel.ActionType.DownloadOverwrite:
                        if (file.Result.Equals(ViewModel.ResultType.Successful))
                        {
                            remoteDownloaded.FileList.Add(file);
                        }
                        else if (file.Result.Equals(ViewModel.ResultType.Unsuccessful))
                        {
                            remoteDownloadFailed.FileList.Add(file);
                        }
                        break;
                    case ViewModel.ActionType.RemoveExpiredVaulted:
                    case ViewModel.ActionType.RemoveExpiredNonVaulted:
                    case ViewModel.ActionType.RemoveExpiredVaultedHidden:
                    // AutoDeleteFiltered is not listed, so those files go to the default case and
                    // never appear in the report. Files with NotProcessed results are also left
                    // out.
                    case ViewModel.ActionType.DeleteRemovedFromVault:
                        if (file.Result.Equals(ViewModel.ResultType.Successful))
                        {
                            localDeleted.FileList.Add(file);
                        }
                        else if (file.Result.Equals(ViewModel.ResultType.Unsuccessful))
                        {
                            localDeleteFailed.FileList.Add(file);
                        }
                        break;
                    default:
                        break;
                }
            }

            // Add the result records to the list of result records
            m_reportResults.Add(remoteDownloaded);
            m_reportResults.Add(localDeleted);
            m_reportResults.Add(remoteDownloadFailed);
            m_reportResults.Add(localDeleteFailed);
        }

        /// <summary>
        /// Creates a report on the results of a workspace synchronization action and writes it to a file.
        /// </summary>
        /// <param name="viewModel">View model that contains the results generated by a Workspace Synchronization action.</param>
        public void Execute(ViewModel viewModel)
        {
            // If the results have not been fetched, do so now.
            if (m_reportResults == null)
            {
                // Results are collected only once. Calling Execute again writes the same records,
                // even if the view model has changed since.
                m_reportResults = new List<ResultRecord>();
                PopulateResults(viewModel);
            }

            // Create a string that will store information about the files that were processed
            // We always need to generate the string in case the file exists, but we are not
            // appending. When this is the case, we simpley write over the file with the new results.
            StringBuilder sb = new StringBuilder();
            using (StringWriter sw = new StringWriter(sb))
            {
                // Insert a date header
                if (m_append)
                {
                    // The timestamp separates successive runs when several reports are appended to
                    // one file. It uses the current culture's format.
                    sw.WriteLine(System.DateTime.Now.ToString());
                }

                // Write the column header
                sw.Write(Resource.CSVFileColumn + SEPERATOR + SEPERATOR + SEPERATOR);
                sw.Write(Resource.CSVLocalPathColumn + SEPERATOR);
                sw.WriteLine(Resource.CSVInformationColumn);

                // Write the Result information
                foreach (ResultRecord resultRecord in m_reportResults)
                {
                    // Records with no files are left out entirely, including their status line.
                    if (resultRecord.FileList.Count > 0)
                    {
                        switch (resultRecord.ResultType)
                        {
                            case ViewModel.ResultType.Unsuccessful:
                                sw.WriteLine(Resource.ResultUnsuccessful);
                                break;
                            case ViewModel.ResultType.Successful:
                                sw.WriteLine(Resource.ResultSuccessful);
                                break;
                            default: break;
                        }

                        // Write the action that was taken
                        sw.Write(SEPERATOR);
                        sw.WriteLine(resultRecord.ActionType);

                        foreach (ViewModel.File action in resultRecord.FileList)
                        {
                            sw.Write(SEPERATOR);
                            sw.Write(SEPERATOR);
                            sw.Write(action.FileInfo.Name + SEPERATOR);
                            sw.Write(action.FileInfo.DirectoryName + SEPERATOR);
                            sw.Write(action.ResultText);
                            sw.WriteLine();
                        }
                    }
                }
            }

            // Write the report contents to file
            FileSystemRequest.CreateLocalFile(m_fileName, m_append, sb.ToString());
        }

        /// <summary>
        /// Encapsulates the information about a Synchronize Action.
        /// </summary>
        private class ResultRecord
        {
            private ViewModel.ResultType m_resultType;

            private string m_actionType = string.Empty;

            private List<ViewModel.File> m_fileList = new List<ViewModel.File>();

            /// <summary>
            /// Constructs a ResultRecord using the specified result and action type (i.e. Added, Updated etc)
            /// </summary>
            /// <param name="result">The result of a synchronization action.</param>
            /// <param name="actionType">The action type that synchronization action resulted in.</param>
            public ResultRecord(ViewModel.ResultType result, string actionType)
            {
                m_resultType = result;
                m_actionType = actionType;
            }

            /// <summary>
            /// Gets or sets the result of the synchronization action.
            /// </summary>
            public ViewModel.ResultType ResultType
            {
                get { return m_resultType; }
                set { m_resultType = value; }
            }

            /// <summary>
            /// Gets or sets the Action type that was resulted in during the synchronization action.
            /// </summary>
            public string ActionType
            {
                get { return m_actionType; }
                set { m_actionType = value; }
            }

            /// <summary>
            /// Gets or sets the list of files that this result is applicable to (i.e. the
            /// additions/deletions/downloads that were performed, and whether these actions succeeded or failed.
            /// </summary>
            public List<ViewModel.File> FileList
            {
                get { return m_fileList; }
                set { m_fileList = value; }
            }
        }
    }

    /// <summary>
    /// Adapts file acquisition progress to a multi-step progress reporter.
    /// </summary>
    public class MultiStepProgressAdapter : Autodesk.DataManagement.Client.Framework.Interfaces.IProgressReporter
    {
        private IMultiStepProgressReporter m_reporter;

        private string m_dialogTitle;

        private string m_actionDescription;

        private int m_totalFileCount;

        /// <summary>
        /// The number of files already counted before the acquire step, used as the progress
        /// offset.
        /// </summary>
        private int m_prevProgress;

        /// <summary>
        /// Constructs a progress bar adapter with specified parameters.
        /// </summary>
        /// <param name="reporter">The reporter that receives the progress.</param>
        /// <param name="dialogTitle">The title of the progress dialog.</param>
        /// <param name="actionDescription">String describing the action being processed.</param>
        /// <param name="totalFileCount">The total files being processed.</param>
        /// <param name="prevProgress">The number of files processed that are not part of the container.</param>
        public MultiStepProgressAdapter(
            IMultiStepProgressReporter reporter,
            string dialogTitle,
            string actionDescription,
            int totalFileCount,
            int prevProgress)
        {
            m_reporter = reporter;
            m_dialogTitle = dialogTitle;
            m_actionDescription = actionDescription;
            m_totalFileCount = totalFileCount;
            m_prevProgress = prevProgress;
        }

        #region IProgressReporter Members

        /// <summary>
        /// Implements IProgressReporter.ReportProgress
        /// </summary>
        /// <param name="caption">The caption to show.</param>
        /// <param name="header">The progress header.</param>
        /// <param name="progressValues">The progress values.</param>
        /// <param name="percComplete">The percentage completed, or -1 if not known.</param>
        public void ReportProgress(string caption, string header, IEnumerable<ProgressValue> progressValues, int percComplete = -1)
        {
            // Only report when a percentage is given.
            if (percComplete != -1)
            {
                // This overload passes the percentage through unchanged and does not apply the
                // file-count offset that the other overload uses.
                m_reporter.ReportProgress(percComplete, m_dialogTitle, m_actionDescription, caption);
            }
        }

        /// <summary>
        /// Implements IProgressReporter.ReportProgress
        /// </summary>
        /// <param name="header">The progress header.</param>
        /// <param name="progressValues">The progress values.</param>
        /// <param name="percComplete">The percentage completed, or -1 if not known.</param>
        public void ReportProgress(string header, IEnumerable<ProgressValue> progressValues, int percComplete = -1)
        {
            // Local status computation reports its own percentages under this caption. Skipping
            // them keeps that phase from driving the bar back and forth before downloading starts.
            if ((percComplete != -1) && (!header.Equals(Autodesk.DataManagement.Client.Framework.Vault.Resource.ComputeLocalFileStatusProgressCaption)))
            {
                // Maps the acquire percentage onto the files still left after the non-download
                // phase, then adds the files already done. For example, with 10 files in total, 4
                // done before and 50% acquired: (10 - 4) * 50 / 100 + 4 = 7, reported as 7 * 100 /
                // 10 = 70%. Integer division truncates both steps, and m_totalFileCount must be
                // above zero.
                int currentProgress = ((m_totalFileCount - m_prevProgress) * percComplete / 100) + m_prevProgress;
                m_reporter.ReportProgress(
                    (currentProgress * 100 / m_totalFileCount),
                    m_dialogTitle,
                    m_actionDescription,
                    string.Format(Resource.FilesIncrementProgressText, currentProgress, m_totalFileCount));
            }
        }
        #endregion
    }

    /// <summary>
    /// Thin static wrappers around request objects. Each builds one request, runs it synchronously
    /// through the shared executor, and returns that request's Result.
    /// </summary>
    public class RequestWrapper
    {
        public static System.Collections.Generic.List<File> FindFilesByPaths(
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn,
            System.Collections.Generic.List<string> vaultFilePaths)
        {
            var findFilesRequest = new FindFilesByPaths(vdfConn, vaultFilePaths);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(findFilesRequest);

            return findFilesRequest.Result;
        }

        public static System.Collections.Generic.List<Folder> FindFoldersByPaths(
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn,
            string[] vaultFolderPaths)
        {
            var findFoldersRequest = new FindFoldersByPaths(vdfConn, vaultFolderPaths);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(findFoldersRequest);

            return findFoldersRequest.Result;
        }

        public static System.Collections.Generic.List<FileVersion> GetTargetFileVersionsForFiles(
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn,
            System.Collections.Generic.List<File> files, bool releaseBiased)
        {
            var getFileVersionsForFilesRequest = new GetTargetFileVersionsForFiles(vdfConn, files, releaseBiased);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getFileVersionsForFilesRequest);

            return getFileVersionsForFilesRequest.Result;
        }

        public static System.Collections.Generic.List<File> FindFilesByDatesPathsAndChecksums(
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn,
            System.Collections.Generic.List<string> paths, System.Collections.Generic.List<int> checksums, System.Collections.Generic.List<System.DateTime> dateTimes)
        {
            var findFilesRequest = new FindFilesByDatesPathsAndChecksums(vdfConn, paths, checksums, dateTimes);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(findFilesRequest);

            return findFilesRequest.Result;
        }

        public static System.Collections.Generic.List<System.Collections.Generic.List<FileVersion>> GetFileVersionListsForFiles(
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn,
            System.Collections.Generic.List<File> files)
        {
            var getFileVersionsForFilesRequest = new GetFileVersionListsForFiles(vdfConn, files);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getFileVersionsForFilesRequest);

            return getFileVersionsForFilesRequest.Result;
        }
        public static System.Collections.Generic.List<System.Collections.Generic.List<FileVersion.Dependency>> GetLatestFileDependencyAssociations(
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn,
            System.Collections.Generic.List<FileVersion> fileVersions, FileAssociationTypeEnum parentAssociationType,
            bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse,
            bool includeRelatedDocuments, bool includeHidden, bool releaseBiased)
        {
            var getLatestFileDependencyAssociations = new GetLatestFileDependencyAssociations(vdfConn, fileVersions,
                parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releaseBiased);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getLatestFileDependencyAssociations);

            return getLatestFileDependencyAssociations.Result;
        }

        public static System.Collections.Generic.List<System.Collections.Generic.List<FileVersion.Dependency>> GetRevisionFileDependencyAssociations(
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn,
            System.Collections.Generic.List<FileVersion> fileVersions, FileAssociationTypeEnum parentAssociationType,
            bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse,
            bool includeRelatedDocuments, bool includeHidden, bool releaseBiased)
        {
            var getFileDependencyAssociations = new GetRevisionFileDependencyAssociations(vdfConn, fileVersions,
                parentAssociationType, parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments, includeHidden, releaseBiased);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getFileDependencyAssociations);

            return getFileDependencyAssociations.Result;
        }

        public static System.Collections.Generic.List<System.Collections.Generic.List<Folder>> GetParentFoldersByFiles(
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn, System.Collections.Generic.List<File> files)
        {
            var getFileDependencyAssociations = new GetParentFoldersByFiles(vdfConn, files);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(getFileDependencyAssociations);

            return getFileDependencyAssociations.Result.Select(folders => new System.Collections.Generic.List<Folder>(folders ?? new Folder[0])).ToList();
        }

        public static bool IsFileInSharedSandbox(
            File file, string localPath)
        {
            // The request runs before Result is read, so the value reflects this call only.
            var FileInSharedSandbox = new IsFileInSharedSandbox(file, localPath);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(FileInSharedSandbox);

            return FileInSharedSandbox.Result;
        }
    }
}
