/*
 * Adds local Revit files to the vault, checks them in and out, downloads file versions, and
 * compares local files with vault versions by checksum and creation time. Most vault calls build a
 * request object and run it through RequestRuntimeManager's executor on ConnectionManager's
 * current connection; the rest call DocumentServiceMethods or DocServices directly. SmartAddFile
 * is the main entry point. It finds the vault file for a local path, uses its lock, checkout and
 * match state to skip, reject, check in or add, and merges old manual dependencies. It then calls
 * CheckInFile, or AddFile, which uses AddNewFile or CheckOutLastVersionFile followed by
 * CheckInFile. A non-null uploadIdentifier (the ByteArray type UploadExternalFile returns) sends
 * AddNewFile and CheckInFile to AddUploadedFile and CheckinUploadedFile, and
 * IgnoreCheckInMachineNameValidation decides whether IsCheckedOutByMe compares the checkout
 * machine or the checkout path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Internal;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using FileSystemUtils = Connectivity.Common.FileSystemUtils;
using Connectivity.Common.Vault;
using Connectivity.Proxies.Document;
using DocumentServiceMethods = Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods.DocumentServiceMethods;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Document.Request.Folder;
using Connectivity.Request.Foundation.Request.ObjectResolver;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;
using BOMData = Connectivity.Services.Document.BOMData;
using EntityRelationship = Connectivity.Services.Document.EntityRelationship;
using DesignVisualizationAttachmentStatus = Connectivity.Services.Document.DesignVisualizationAttachmentStatus;
using FileAssociationTypeEnum = Connectivity.Services.Document.FileAssociationTypeEnum;
using FileClassification = Autodesk.Connectivity.WebServices.FileClassification;
using ByteArray = Autodesk.Connectivity.WebServices.ByteArray;
using FileVersion = Connectivity.Services.Document.FileVersion;
using FileVersionDependency = Connectivity.Services.Document.FileVersion.Dependency;
using FileVersionPath = Connectivity.Services.Document.FileVersion.Path;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    /// <summary>
    /// Holds no vault data of its own beyond the injected helpers and the
    /// IgnoreCheckInMachineNameValidation flag; every vault call goes through
    /// ConnectionManager.Instance.Connection, so that connection has to be in place before any
    /// method here is called.
    /// </summary>
    [ActiveClass(typeof(IVaultFile))]
    public class VaultFile : IVaultFile
    {
        /// <summary>
        /// Property name sent with UploadExternalFile, paired with the Revit Server model URI as
        /// its value.
        /// </summary>
        private const string RSMODELPATH_PROPERTYNAME = "RevitServerModelPath";
        /// <summary>
        /// Injected helpers: _vaultMapping turns local paths into vault paths, _vaultPath resolves
        /// vault paths to files and local folders, _vaultDependency reads dependency lists, and
        /// _revitServerPathManager tells Revit Server paths apart from disk paths.
        /// </summary>
        private IFileSystem                   _fileSystem;
        private IVaultPath                    _vaultPath;
        private IVaultFolder                  _vaultFolder;
        private IVaultMapping                 _vaultMapping;
        private IVaultDependency              _vaultDependency;
        private IRevitServerPathManager       _revitServerPathManager;
        /// <summary>
        /// Used only in SmartAddFile, to turn a caught exception into the message of the
        /// RevitCommonUtilsException it throws.
        /// </summary>
        private IVDF _vdf;

        /// <summary>
        /// Stores the collaborators as given, with no null checks, so a missing helper fails only
        /// when a method that uses it runs.
        /// </summary>
        public VaultFile(IFileSystem fileSystem,
                         IVaultPath vaultPath,
                         IVaultFolder vaultFolder,
                         IVaultDependency vaultDependency,
                         IVaultMapping vaultMapping,
                         IRevitServerPathManager revitServerPathManager,
                         IVDF vdf)
        {
            _fileSystem             = fileSystem;
            _vaultPath              = vaultPath;
            _vaultFolder            = vaultFolder;
            _vaultMapping           = vaultMapping;
            _vaultDependency        = vaultDependency;
            _revitServerPathManager = revitServerPathManager;
            _vdf = vdf;
            // Starting at false means IsCheckedOutByMe compares the checkout machine name with
            // this machine until a caller switches to path comparison.
            IgnoreCheckInMachineNameValidation = false;
        }

        #region IVaultFile Members

        /// <summary>
        /// Works in two steps: the mapping turns the local path into a vault path, and _vaultPath
        /// resolves that path to a file. It does no content lookup, unlike GetFileFromLocalPath,
        /// which falls back to this method.
        /// </summary>
        public File GetVaultFileByLocalFilePath(string localFilePath)
        {
            string vaultPath = _vaultMapping.GetVaultPath(localFilePath);
            return _vaultPath.GetVaultFileByVaultPath(vaultPath);
        }

        /// <summary>
        /// Returns the vault file that matches the local file after any needed check-in or add, or
        /// the existing file when nothing has to be uploaded. localFileOriginalPath is used to find
        /// and compare the existing vault file, while localFilePath is the file that is uploaded
        /// and the path used in most checkout checks. dependFileVersions is extended in place with
        /// the old manual dependencies. Cloaked, foreign-checkout, locked and overwrite cases throw
        /// before the try block, so those exceptions reach the caller unwrapped.
        /// </summary>
        public File SmartAddFile(string fileVaultPath,
                                 Folder          parentFolder,
                                 string localFileOriginalPath,
                                 string localFilePath,
                                 string checkOutComment,
                                 string checkInComment,
                                 List<FileVersionDependency> dependFileVersions,
                                 BOMData bomData,
                                 FileClassification fileClass,
                                 bool hidden,
                                 bool keepOriginalReadWriteAttributes,
                                 bool isRootFile,
                                 bool excludeLinkedfiles,
                                 bool keepFileCheckedOut,
                                 ByteArray uploadIdentifier)
        {
            // A Revit Server path names a model on a server rather than a disk file, so read-only
            // attributes cannot be kept; forcing the flag off stops the later IsFileReadonly
            // checks from running for it.
            bool isRevitServerPath = _revitServerPathManager.IsRevitServerPath(localFileOriginalPath);
            if (isRevitServerPath)
            {
                keepOriginalReadWriteAttributes = false;
            }

            // Tries a lookup by file content first and then by mapped vault path, so a file that
            // has moved locally can still be matched; null means the file is treated as new.
            File orignalVaultFile = GetFileFromLocalPath(localFileOriginalPath);

            if (orignalVaultFile != null)
            {
                // Throws when the user cannot see the file, or when someone else has it checked
                // out, or this user has it checked out on another machine or path (see
                // IsCheckedOutByMe).
                if (orignalVaultFile.IsCloaked)
                {
                    throw new RevitCommonUtilsException(String.Format(Resource.E_AddFile_FileCloaked, fileVaultPath));
                }
                else if (orignalVaultFile.CheckedOut && !IsCheckedOutByMe(orignalVaultFile, localFilePath))
                {
                    throw new RevitCommonUtilsException(String.Format(Resource.E_AddFile_FileCheckedOut, fileVaultPath));
                }
                else
                {
                    // Reads the dependencies of the current vault version so they can be compared
                    // with the new list and so manual ones can be carried over at the end of this
                    // block.
                    List<FileVersionDependency> oldDependFileVersions = _vaultDependency.GetDependency(orignalVaultFile.FileVersion, new VaultDependencyOptions(FileVersion.DependencyRelationEnum.ALL,
                                                                                                                                                              false,
                                                                                                                                                              false,
                                                                                                                                                              File.Attributes.AttachedInfo,
                                                                                                                                                              true));
                    //Revit Server File or Revit cloud Model
                    if (isRevitServerPath)
                    {
                        // For a linked (non-root) server model, an existing file that is locked,
                        // or any existing file when linked files are excluded, is returned
                        // unchanged and nothing is uploaded.
                        if (isRootFile == false)
                        {
                            if (orignalVaultFile.Locked || excludeLinkedfiles)
                            {
                                return orignalVaultFile;
                            }
                        }
                        else if (orignalVaultFile.Locked)
                        {
                            // A locked root server model cannot be updated, so the add is refused.
                            throw new RevitCommonUtilsException(String.Format(Resource.E_AddFile_FileLocked, fileVaultPath));
                        }
                    }
                    else
                    {
                        // Passing true compares checksums only. Creation dates are ignored, so a
                        // copied file with identical content still counts as matching.
                        VaultFileMatchState vaultFileMatchState = GetVaultFileMatchState(localFileOriginalPath, orignalVaultFile, true);

                        // Latest means the local content equals the newest vault version.
                        if (vaultFileMatchState == VaultFileMatchState.Latest)
                        {
                            // IsContained gets the old list first and the new one second. If it
                            // returns true, the content and dependencies need no new version, so
                            // the existing file is returned instead of creating a duplicate
                            // version.
                            if (_vaultDependency.IsContained(oldDependFileVersions, dependFileVersions))
                            {
                                // A checkout left by an earlier attempt is released unless the
                                // caller wants the file kept checked out; the undo result replaces
                                // the file object so the returned file reflects the new state.
                                if (IsCheckedOutByMe(orignalVaultFile, localFilePath) && keepFileCheckedOut == false)
                                {
                                    orignalVaultFile = UndoCheckOut(orignalVaultFile, string.Empty).File;
                                }
                                return orignalVaultFile;
                            }
                        }
                        else
                        {
                            // Historical means the local content equals an older vault version, so
                            // checking it in would overwrite newer work. NoMatched (changed
                            // content) skips this test and goes on to the lock check.
                            if (vaultFileMatchState == VaultFileMatchState.Historical && !IsCheckedOutByMe(orignalVaultFile, localFileOriginalPath))
                            {
                                // The two exception types tell the caller whether the vault copy
                                // now lives at a different path. The comparison ignores case, so a
                                // path that differs only in letter case counts as the same path.
                                if (String.Compare(_vaultPath.GetVaultPath(orignalVaultFile), fileVaultPath, true) != 0)
                                {
                                    throw new RevitFileMovedRenamedOverwriteException(fileVaultPath);
                                }
                                else
                                {
                                    throw new RevitFileOverwriteException(fileVaultPath);
                                }
                            }

                            if (orignalVaultFile.Locked)
                            {
                                throw new RevitCommonUtilsException(String.Format(Resource.E_AddFile_FileLocked, fileVaultPath));
                            }
                        }
                    }

                    // Carries forward dependencies that were added by hand on the old version,
                    // except attachments, so a new check-in does not drop them. This changes the
                    // caller's list.
                    dependFileVersions.AddRange(oldDependFileVersions.Where(x => x.IsManulAdd && (FileClassification)x.Child.FileClass != FileClassification.Attachment).ToList());
                }
            }

            // The merged list is turned into an array once. Child files in that array are patched
            // in the loop below, and the same array is passed to the check-in or add call.
            FileVersionDependency[] defaultDependency = dependFileVersions.ToArray();
            try
            {
                if (defaultDependency != null && defaultDependency.Length != 0)
                {
                    // Three parallel lists: master id and last checked-in version for the request,
                    // and the position in defaultDependency where each result goes back.
                    List<long> checkedOutMasterIds = new List<long>();
                    List<int>  checkedOutVersions  = new List<int>();
                    List<int>  checkedOutIndices   = new List<int>();
                    for (int i = 0; i < defaultDependency.Length; i++)
                    {
                        File vaultFile = defaultDependency[i].Child.File;
                        if (vaultFile != null && vaultFile.CheckedOut)
                        {
                            checkedOutMasterIds.Add(vaultFile.MasterId);
                            // A checked-out child is replaced by its last checked-in version. For
                            // example, a child checked out with versions 1 to 4 checked in is
                            // requested as version 4.
                            checkedOutVersions.Add(vaultFile.MaxCheckedInVersionNumber);
                            checkedOutIndices.Add(i);
                        }
                    }

                    List<Autodesk.Connectivity.WebServices.File> checkedOutVaultFiles = null;
                    if (checkedOutMasterIds.Count > 0)
                    {
                        // Fetches all the checked-out children in one call. It runs only when at
                        // least one exists, so checkedOutVaultFiles stays null otherwise.
                        checkedOutVaultFiles = DocumentServiceMethods.Instance.GetFilesByVersions(ConnectionManager.Instance.Connection,
                                                                                                  checkedOutMasterIds.ToArray(),
                                                                                                  checkedOutVersions.ToArray()).ToList();
                    }

                    if (checkedOutVaultFiles != null)
                    {
                        for (int i = 0; i < checkedOutVaultFiles.Count; i++)
                        {
                            // Results are written back by position, so the code relies on the
                            // service returning files in the order of the ids and versions sent.
                            defaultDependency[checkedOutIndices[i]].Child.File = new File(checkedOutVaultFiles[i]);
                        }
                    }
                }

                // Checked again here because the undo at the top may not have run, and
                // orignalVaultFile is null for a new file. A file this user already has checked
                // out is checked in directly instead of being checked out again.
                if (orignalVaultFile != null && IsCheckedOutByMe(orignalVaultFile, localFilePath))
                {
                    // The read-only state is taken before check-in and restored afterwards,
                    // because the check-in may change the attribute on localFilePath.
                    bool isReadOnlyBeforeCheckIn = false;
                    if (keepOriginalReadWriteAttributes)
                    {
                        isReadOnlyBeforeCheckIn = _fileSystem.IsFileReadonly(localFilePath);
                    }

                    orignalVaultFile = CheckInFile(orignalVaultFile, checkInComment, false, localFilePath, defaultDependency, null, bomData, false, false, false, uploadIdentifier)
                    .File;
                    if (keepOriginalReadWriteAttributes && _fileSystem.IsFileReadonly(localFilePath) != isReadOnlyBeforeCheckIn)
                    {
                        _fileSystem.SetFileReadonly(localFilePath, isReadOnlyBeforeCheckIn);
                    }
                }
                else
                {
                    // The Folder-first overload looks up an existing file by folder and file name.
                    // It checks that file out and in if found, and otherwise adds a new file.
                    orignalVaultFile = AddFile(parentFolder, localFilePath, checkOutComment, checkInComment, defaultDependency, bomData, fileClass, hidden, keepOriginalReadWriteAttributes, 
                                               uploadIdentifier);
                }
            }
            catch (Exception ex)
            {
                orignalVaultFile = null;
                throw new RevitCommonUtilsException(_vdf.GetMessage(ex));
            }

            return orignalVaultFile;
        }

        /// <summary>
        /// Returns the new or updated file, or null when the check-in returns no file. With
        /// orignalVaultFile null it adds a new file. Otherwise it checks out the latest version on
        /// this machine and checks in localFilePath, so a file not yet checked out gets a new
        /// version in one call.
        /// </summary>
        public File AddFile(File                        orignalVaultFile,
                                 Folder                      parentFolder,
                                 string                      localFilePath,
                                 string                      checkOutComment,
                                 string                      checkInComment,
                                 FileVersionDependency[]     dependFileVersions,
                                 BOMData                     bomData,
                                 FileClassification          fileClass,
                                 bool                        hidden,
                                 bool                        keepOriginalReadWriteAttributes,
                                 ByteArray uploadIdentifier = null)
        {
            File file = null;

            bool isReadOnlyBeforeCheckIn = false;

            // Recorded before any vault work so the attribute can be put back at the end for both
            // the add and the check-in branch.
            if (keepOriginalReadWriteAttributes)
            {
                isReadOnlyBeforeCheckIn = _fileSystem.IsFileReadonly(localFilePath);
            }

            if (orignalVaultFile == null)
            {
                // No existing vault file at the target, so the content is added as a new file.
                file = AddNewFile(parentFolder, localFilePath, checkInComment, dependFileVersions, bomData, fileClass, hidden, uploadIdentifier);
            }
            else
            {
                string actualLocalFilePath = localFilePath;

                // A server model has no local file spec, so a file name inside a temporary folder
                // is used as the checkout target for this machine.
                if (_revitServerPathManager.IsRevitServerPath(localFilePath))
                {
                    using (TempFolderScope scope = new TempFolderScope())
                    {
                        var fileName = _fileSystem.GetFileName(localFilePath);

                        actualLocalFilePath = _fileSystem.CombinePath(scope.Directory.FullName, fileName);
                    }
                }

                // Checks out the latest version on the current machine, so the later
                // IsCheckedOutByMe machine-name check passes when validation is on.
                CheckOutLastVersionFile(parentFolder, orignalVaultFile, Environment.MachineName, actualLocalFilePath, checkOutComment,  null, false);

                // Checks in from localFilePath, with no rename, revision increment, BOM copy or
                // DWF link changes.
                FileVersion fileVersion = CheckInFile(orignalVaultFile, checkInComment, false, localFilePath, dependFileVersions, null, bomData, false, false, false, uploadIdentifier);
                if (fileVersion != null && fileVersion.File != null)
                {
                    file = fileVersion.File;
                }
            }

            // Restored only when the attribute actually changed, so an unchanged file is not
            // touched.
            if (keepOriginalReadWriteAttributes && _fileSystem.IsFileReadonly(localFilePath) != isReadOnlyBeforeCheckIn)
            {
                _fileSystem.SetFileReadonly(localFilePath, isReadOnlyBeforeCheckIn);
            }

            return file;
        }

        /// <summary>
        /// Resolves any existing vault file named after the local file in parentFolder. For
        /// example, folder "$/Projects" and local file "C:\work\a.rvt" resolve the vault path built
        /// from "$/Projects" and "a.rvt". A null result makes the delegated call add a new file.
        /// </summary>
        public File AddFile(Folder parentFolder,
                                 string                  localFilePath,
                                 string                  checkOutComment,
                                 string                  checkInComment,
                                 FileVersionDependency[] dependFileVersions,
                                 BOMData                 bomData,
                                 FileClassification      fileClass,
                                 bool                    hidden,
                                 bool                    keepOriginalReadWriteAttributes,
                                 ByteArray uploadIdentifier = null)
        {
            string orignalVaultPath  = _vaultPath.GetVaultPath(parentFolder.FullName, _fileSystem.GetFileName(localFilePath));

            File orignalVaultFile = _vaultPath.GetVaultFileByVaultPath(orignalVaultPath);

            return AddFile(orignalVaultFile, parentFolder, localFilePath, checkOutComment, checkInComment, dependFileVersions, bomData, fileClass, hidden, keepOriginalReadWriteAttributes, uploadIdentifier);
        }

        /// <summary>
        /// Adds a file that has no vault history. Without an upload identifier it sends the local
        /// file through the AddFile request. With one, it registers the uploaded content, and
        /// localFilePath is used only to derive the file name.
        /// </summary>
        public File AddNewFile(Folder                  parentFolder,
                               string                  localFilePath,
                               string                  comment,
                               FileVersionDependency[] dependFileVersions,
                               BOMData                 bomData,
                               FileClassification      fileClass,
                               bool                    hidden,
                               ByteArray uploadIdentifier)
        {
            if (uploadIdentifier == null)
            {
                AddFile addFileRequest = new AddFile(ConnectionManager.Instance.Connection, parentFolder, localFilePath, comment, dependFileVersions, bomData, fileClass, hidden);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(addFileRequest);
                return addFileRequest.Result;
            }
            else
            {
                // AddUploadedFile takes the file name from after the last slash or backslash of
                // this path and returns a FileVersion, whose File is returned here.
                return AddUploadedFile(parentFolder, localFilePath, comment, dependFileVersions, bomData, fileClass, hidden, uploadIdentifier).File;
            }
        }

        /// <summary>
        /// Runs a CheckoutLatestFileVersion request and returns the file it reports. machineName
        /// and localSpec record where the checkout happened, which IsCheckedOutByMe later compares
        /// against.
        /// </summary>
        public File CheckOutLastVersionFile(Folder parentFolder,
                                                 File   file,
                                                 string machineName,
                                                 string localSpec,
                                                 string comment,
                                                 string downloadPath,
                                                 bool allowSyncWithRemoteSite)
        {
            CheckoutLatestFileVersion checkoutLatestFileVersionRequest =
            new CheckoutLatestFileVersion(ConnectionManager.Instance.Connection, file, parentFolder, machineName, localSpec, comment, downloadPath, allowSyncWithRemoteSite);

            RequestRuntimeManager.Instance.RequestExecutor.Execute(checkoutLatestFileVersionRequest);

            return checkoutLatestFileVersionRequest.Result;
        }

        /// <summary>
        /// Checks in either local content or, when uploadIdentifier is set, uploaded content. The
        /// local branch tells the request whether the local file matches the current vault version,
        /// so unchanged content can be handled without treating it as new data.
        /// </summary>
        public FileVersion CheckInFile(File                    file,
                                             string                  comment,
                                             bool                    keepCheckedOut,
                                             string                  fullPathFileName,
                                             FileVersionDependency[] fileVersionDependencies,
                                             string                  newName,
                                             BOMData                 bomData,
                                             bool                    incRevision,
                                             bool                    copyBOMForward,
                                             bool                    breakDwfLinks,
                                             ByteArray uploadIdentifier)
        {
            if (uploadIdentifier == null)
            {
                bool thisFileIsTheSame = false;

                // Example: a local file with the vault version's checksum but a different creation
                // time gives SameCheckSum, which still counts as the same here.
                VaultToLocalFileState vaultToLocalFileState = GetVaultToLocalFileState(file.FileVersion, fullPathFileName);
                if (vaultToLocalFileState == VaultToLocalFileState.Same || vaultToLocalFileState == VaultToLocalFileState.SameCheckSum)
                {
                    thisFileIsTheSame = true;
                }

                CheckinFileWithDependencies checkinFileRequest = new CheckinFileWithDependencies(ConnectionManager.Instance.Connection, file, comment,      keepCheckedOut,
                                                                                                 fullPathFileName,
                                                                                                 fileVersionDependencies,         newName,
                                                                                                 bomData,                         incRevision,
                                                                                                 copyBOMForward,                  breakDwfLinks,
                                                                                                 thisFileIsTheSame);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(checkinFileRequest);
                return checkinFileRequest.Result;
            }
            else
            {
                // The uploaded branch always passes FileClassification.None and hidden false, and
                // keeps the file's existing name.
                return CheckinUploadedFile(file, comment, keepCheckedOut, fileVersionDependencies, bomData, copyBOMForward, uploadIdentifier, FileClassification.None, false);
            }
        }

        /// <summary>
        /// Releases the checkout through an UndoCheckout request. SmartAddFile passes an empty
        /// string for downloadToFile.
        /// </summary>
        public FileVersion UndoCheckOut(File file, string downloadToFile)
        {
            UndoCheckout undoCheckOutRequest = new UndoCheckout(ConnectionManager.Instance.Connection, file, downloadToFile);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(undoCheckOutRequest);

            return undoCheckOutRequest.Result;
        }

        #endregion

        #region IVaultFile Members

        /// <summary>
        /// When true, IsCheckedOutByMe compares the checkout path instead of the machine name.
        /// </summary>
        public bool IgnoreCheckInMachineNameValidation
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the check-in time of the vault version mapped from the local path, always in
        /// UTC.
        /// </summary>
        public DateTime GetCheckInUTCDateByLocalFilePath(string localFilePath)
        {
            File vaultFile = GetVaultFileByLocalFilePath(localFilePath);
            if (vaultFile != null)
            {
                DateTime checkInUTCTime = vaultFile.FileVersion.CheckInDate;
                // Values already in UTC are returned as they are. Local and Unspecified values go
                // through ToUniversalTime, which in .NET treats Unspecified as local time.
                if (checkInUTCTime.Kind == DateTimeKind.Utc)
                {
                    return checkInUTCTime;
                }
                else
                {
                    return checkInUTCTime.ToUniversalTime();
                }
            }
            // No vault file gives default(DateTime), that is DateTime.MinValue, which callers can
            // test for.
            return new DateTime();
        }

        /// <summary>
        /// Downloads one version to filePath under a progress dialog and returns whether it
        /// succeeded. A stored exception from the acquisition is rethrown, and an empty result set
        /// returns false.
        /// </summary>
        public bool DownloadFileVersion(FileVersion fileVersion, string filePath)
        {
            IntPtr parentHandle = IntPtr.Zero;

            // The most recently opened form, if there is one, becomes the dialog's owner;
            // otherwise IntPtr.Zero gives an unowned dialog.
            if (System.Windows.Forms.Application.OpenForms.Count > 0)
            {
                parentHandle
                = System.Windows.Forms.Application.OpenForms[System.Windows.Forms.Application.OpenForms.Count - 1].Handle;
            }

            ProgressAcquireFilesSettings settings = new ProgressAcquireFilesSettings(ConnectionManager.Instance.Connection, parentHandle, string.Format(Resource.DownloadFileDialogCaption, fileVersion.Name), true);
            // Syncs with the remote site and overwrites any existing local file, so filePath ends
            // up holding exactly this version.
            settings.OptionsResolution.SyncWithRemoteSiteSetting = AcquireFilesSettings.SyncWithRemoteSite.Always;
            settings.OptionsResolution.OverwriteOption = AcquireFilesSettings.AcquireFileResolutionOptions.OverwriteOptions.OverwriteAll;

            settings.OptionsRelationshipGathering.FileRelationshipSettings.VersionGatheringOption = VersionGatheringOption.LatestSpecific;
            // The acquisition root is the folder of filePath, and the file itself is targeted at
            // filePath.
            settings.LocalPath = new FolderPathAbsolute(_fileSystem.GetFolderPath(filePath));
            settings.OptionsResolution.UpdateReferencesModel.UpdateVaultStatus = true;
            FileIteration vdfFileIteration = fileVersion.ConvertToVdfIEntity(ConnectionManager.Instance.Connection) as FileIteration;
            settings.AddFileToAcquire(vdfFileIteration, AcquireFilesSettings.AcquisitionOption.Download, new FilePathAbsolute(filePath));

            var results = Autodesk.DataManagement.Client.Framework.Vault.Forms.Library.AcquireFiles(settings);
            IEnumerable<Autodesk.DataManagement.Client.Framework.Vault.Results.FileAcquisitionResult> fileResults = results.FileResults;

            bool isSuccessful = true;
            // Only the first result is examined, since a single file was added to the acquisition.
            if (fileResults.Count() > 0)
            {
                var fileAcquisitionResult = fileResults.First();
                isSuccessful = fileAcquisitionResult.Status == Autodesk.DataManagement.Client.Framework.Vault.Results.FileAcquisitionResult.AcquisitionStatus.Success;
                if (fileAcquisitionResult.Exception != null)
                {
                    // A stored exception is rethrown even if the status says success.
                    throw fileAcquisitionResult.Exception;
                }
                if (isSuccessful && _fileSystem.FileExists(filePath))
                {
                    // Downloaded files can arrive read-only, so the attribute is cleared to leave
                    // a writable copy.
                    _fileSystem.SetFileReadonly(filePath, false);
                }
            }
            else
            {
                isSuccessful = false;
            }

            return isSuccessful;
        }

        /// <summary>
        /// Downloads a version and its dependencies using date-biased versions, one file per
        /// acquisition, into folders built from each file's vault path under rootFolderPath.
        /// Returns the local folder of the main file, not its file path, and throws on the first
        /// failed download.
        /// </summary>
        public string DownloadFileVersionByDateBiased(FileVersion fileVersion, string rootFolderPath)
        {
            string vaultPath = _vaultPath.GetVaultPath(fileVersion.File);
            string localFileFolderPath = _vaultPath.GetLocalFileFolderPath(rootFolderPath, vaultPath);

            VaultDependencyOptions option = new VaultDependencyOptions(FileVersion.DependencyRelationEnum.ALL,
                                                                       true,
                                                                       false,
                                                                       File.Attributes.None,
                                                                       false);

            // The date-biased lookup picks dependency versions by date instead of taking the
            // latest ones.
            List<EntityRelationship> fileRelationshipByDateBiased = _vaultDependency.GetDependencyByDateBiased(fileVersion, option, false);

            // Keyed by version Id so a dependency reached through several relationships is
            // downloaded once.
            var allFileVersions = new Dictionary<long, FileVersion>();
            foreach( var fileRelated in fileRelationshipByDateBiased )
            {
                var fileVersionFromEntity = (FileVersion)fileRelated.Child.Entity;
                if( null != fileVersionFromEntity && !allFileVersions.ContainsKey(fileVersionFromEntity.Id) )
                {
                    allFileVersions.Add(fileVersionFromEntity.Id, fileVersionFromEntity );
                }
            }

            // The main version is added unless it already appeared among the related versions.
            if( !allFileVersions.ContainsKey(fileVersion.Id) )
            {
                allFileVersions.Add(fileVersion.Id, fileVersion );
            }

            Dictionary<FileVersion, string> fileVersionAcquireDestPathMapping = new Dictionary<FileVersion, string>();
            // The value from GetLocalFileFolderPath for each version is used below as that
            // version's download target path.
            foreach( var vaultFileVersion in allFileVersions.Values )
            {
                string rvtVaultPath  = _vaultPath.GetVaultPath( vaultFileVersion.File );
                string rvtFileFolder = _vaultPath.GetLocalFileFolderPath( rootFolderPath, rvtVaultPath );

                fileVersionAcquireDestPathMapping[vaultFileVersion] = rvtFileFolder;
            }

            // Each version gets its own acquisition, but every one gets the full target-path map,
            // so references inside a downloaded file point to the local copies of the other
            // versions.
            foreach( var vaultFileVersion in allFileVersions.Values )
            {
                FilePathAbsolute destFilePaths = new FilePathAbsolute( fileVersionAcquireDestPathMapping[vaultFileVersion] );

                var settings = new AcquireFilesSettings(ConnectionManager.Instance.Connection, true);
                settings.OptionsResolution.SyncWithRemoteSiteSetting = AcquireFilesSettings.SyncWithRemoteSite.Always;
                settings.OptionsResolution.OverwriteOption = AcquireFilesSettings.AcquireFileResolutionOptions.OverwriteOptions.OverwriteAll;

                settings.OptionsRelationshipGathering.FileRelationshipSettings.VersionGatheringOption = VersionGatheringOption.LatestSpecific;
                settings.LocalPath = new FolderPathAbsolute(_fileSystem.GetFolderPath(destFilePaths.FullPath));
                FileIteration vdfFileIteration = vaultFileVersion.ConvertToVdfIEntity(ConnectionManager.Instance.Connection) as FileIteration;
                settings.AddFileToAcquire(vdfFileIteration, AcquireFilesSettings.AcquisitionOption.Download, destFilePaths);

                // Forces the references to use the mapped target paths, and leaves the vault
                // status of the downloads unchanged.
                settings.OptionsResolution.UpdateReferencesModel.ForceUpdateOfTargetFilePaths = true;
                settings.OptionsResolution.UpdateReferencesModel.UpdateVaultStatus = false;

                foreach( var fileVersion1 in allFileVersions.Values )
                {
                    var vdfFileIteration1 = fileVersion1.ConvertToVdfIEntity(ConnectionManager.Instance.Connection) as FileIteration;
                    string filePath = fileVersionAcquireDestPathMapping[fileVersion1];
                    settings.OptionsResolution.UpdateReferencesModel.SetTargetFilePath( vdfFileIteration1, ( null == filePath ) ? null : new FilePathAbsolute( filePath ) );
                }

                var results = ConnectionManager.Instance.Connection.FileManager.AcquireFiles(settings);
                IEnumerable<Autodesk.DataManagement.Client.Framework.Vault.Results.FileAcquisitionResult> fileResults = results.FileResults;

                var fileAcquisitionResult = fileResults.First();
                bool isSuccessful = fileAcquisitionResult.Status == Autodesk.DataManagement.Client.Framework.Vault.Results.FileAcquisitionResult.AcquisitionStatus.Success;
                if (fileAcquisitionResult.Exception != null)
                {
                    throw fileAcquisitionResult.Exception;
                }

                if( !( isSuccessful && _fileSystem.FileExists( destFilePaths.FullPath ) ) )
                {
                    // Also fails when the status is success but the file is not on disk, so
                    // callers never get a folder with a missing file.
                    throw new RevitCommonUtilsException( string.Format( "failed to download {0}", destFilePaths ) );
                }

                // Clears read-only so the downloaded copies can be edited or overwritten by a
                // later download.
                _fileSystem.SetFileReadonly( destFilePaths.FullPath, false );
            }

            return localFileFolderPath;
        }

        /// <summary>
        /// Returns the URI from a GetObjectUri request, or an empty string for a null version with
        /// no vault call.
        /// </summary>
        public string GetFileVersionUri(FileVersion fileVersion)
        {
            if (fileVersion == null)
            {
                return String.Empty;
            }

            GetObjectUri uriRequest = new GetObjectUri(ConnectionManager.Instance.Connection, fileVersion);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(uriRequest);

            return uriRequest.Result;
        }

        /// <summary>
        /// Sets the design visualization attachment status of the version through a single request.
        /// </summary>
        public void SetVizAttachmentStatus(FileVersion fileVersion, DesignVisualizationAttachmentStatus visualizationStatus)
        {
            SetDesignVisualizationAttachmentStatus setDesignVisualizationAttachmentStatus =
                new SetDesignVisualizationAttachmentStatus(ConnectionManager.Instance.Connection, fileVersion, visualizationStatus);

            RequestRuntimeManager.Instance.RequestExecutor.Execute(setDesignVisualizationAttachmentStatus);
        }

        /// <summary>
        /// Attaches vizVersion to fileVersion as its design visualization file through a single
        /// request.
        /// </summary>
        public void AddDesignVisualizationFileAttachment(FileVersion fileVersion, FileVersion vizVersion)
        {
            AddDesignVisualizationFileAttachment addDesignVisualizationFileAttachment =
                new AddDesignVisualizationFileAttachment(ConnectionManager.Instance.Connection, fileVersion, vizVersion, false);

            RequestRuntimeManager.Instance.RequestExecutor.Execute(addDesignVisualizationFileAttachment);
        }

        #endregion

        #region IVaultFile Members

        /// <summary>
        /// A null version returns 0, so a caller comparing checksums cannot tell it apart from a
        /// real zero checksum.
        /// </summary>
        public long GetVaultFileVersionChecksum(FileVersion fileVersion)
        {
            if (fileVersion == null)
            {
                return 0;
            }

            return fileVersion.Checksum;
        }

        #endregion

        #region IVaultFile Members

        /// <summary>
        /// Compares a vault version with a local file. A missing file or empty path gives Absent.
        /// Equal checksums give Same when creation times match and SameCheckSum otherwise.
        /// Different checksums give Older when the vault time is later than the local creation
        /// time, and Newer otherwise, including when the times are equal.
        /// </summary>
        public VaultToLocalFileState GetVaultToLocalFileState(FileVersion fileVersion, string fileLocalDiskPath)
        {
            if( string.IsNullOrEmpty( fileLocalDiskPath ) || !System.IO.File.Exists( fileLocalDiskPath ) )
            {
                return VaultToLocalFileState.Absent;
            }

            // The identity is dynamic, so Checksum and CreationTime are resolved at run time and a
            // missing member fails only then.
            dynamic fileIdentity = _fileSystem.GetFileIdentity( fileLocalDiskPath );
            if( fileVersion.Checksum == fileIdentity.Checksum )
            {
                if( fileVersion.CreateDate.ToUniversalTime() == fileIdentity.CreationTime.ToUniversalTime() )
                {
                    return VaultToLocalFileState.Same;
                }
                else
                {
                    return VaultToLocalFileState.SameCheckSum;
                }
            }
            else if( fileVersion.CreateDate.ToUniversalTime() > fileIdentity.CreationTime.ToUniversalTime() )
            {
                return VaultToLocalFileState.Older;
            }
            else
            {
                return VaultToLocalFileState.Newer;
            }
        }

        /// <summary>
        /// True only for a file checked out by the connected user. With
        /// IgnoreCheckInMachineNameValidation off, the checkout machine must match this machine,
        /// ignoring case. With it on, the checkout path must match checkOutPath. A null or empty
        /// path skips the path check and so counts as a match.
        /// </summary>
        public bool IsCheckedOutByMe(File file, string checkOutPath)
        {
            CommonApp.Instance.Services.Get<VaultConnectionManager>();
            long userId = ConnectionManager.Instance.Connection.UserID;
            if (null != file && file.CheckedOut && file.CheckedOutUserId == userId)
            {
                if (IgnoreCheckInMachineNameValidation)
                {
                    if (!string.IsNullOrEmpty(checkOutPath))
                    {
                        if (IsCheckedOutAtOtherPath(file, checkOutPath))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (string.Compare(file.CheckedOutMachine, Environment.MachineName, true) != 0)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up the vault file through the mapped vault path only, then uses the overload
        /// below.
        /// </summary>
        public VaultFileMatchState GetVaultFileMatchState(string localFilePath, bool onlyCompareCheckSum)
        {
            File vaultFile = GetVaultFileByLocalFilePath(localFilePath);

            return GetVaultFileMatchState(localFilePath, vaultFile, onlyCompareCheckSum);
        }

        /// <summary>
        /// Returns Latest when the local file matches the newest vault version, Historical when it
        /// matches an older one, and NoMatched when there is no file, the local file is missing, or
        /// no version matches. With onlyCompareCheckSum false, a match also needs equal creation
        /// times.
        /// </summary>
        public VaultFileMatchState GetVaultFileMatchState(string localFilePath,
                                                          File       vaultFile,
                                                          bool                onlyCompareCheckSum)
        {
            if (vaultFile == null)
            {
                return VaultFileMatchState.NoMatched;
            }

            if( string.IsNullOrEmpty( localFilePath ) || !System.IO.File.Exists( localFilePath ) )
            {
                return VaultFileMatchState.NoMatched;
            }
            dynamic fileIdentity   = _fileSystem.GetFileIdentity( localFilePath );
            GetFileVersions request   = new GetFileVersions(ConnectionManager.Instance.Connection, vaultFile, false);

            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            List<FileVersion> allVersions = request.Result;

            // Sorted newest first, so the first version tested is the latest one.
            allVersions.Sort(FileVersionComparison);

            // Example: versions 3, 2 and 1 with local content equal to version 2. Version 3 fails
            // and the state becomes Historical, then version 2 matches and Historical is returned.
            VaultFileMatchState matchState = VaultFileMatchState.Latest;
            foreach (FileVersion fileVersion in allVersions)
            {
                if( fileVersion.Checksum == fileIdentity.Checksum )
                {
                    if( onlyCompareCheckSum )
                    {
                        return matchState;
                    }

                    if( fileVersion.CreateDate.ToUniversalTime() == fileIdentity.CreationTime.ToUniversalTime() )
                    {
                        return matchState;
                    }
                }
                // Set after any version that did not return, so a checksum match with a different
                // creation date also makes later matches Historical.
                matchState = VaultFileMatchState.Historical;
            }

            return VaultFileMatchState.NoMatched;
        }
        #endregion

        #region IVaultFile Members
        /// <summary>
        /// Wraps the web-service file returned for the id in the document File type.
        /// </summary>
        public File GetFileById(long fileId)
        {
            CommonApp.Instance.Services.Get<VaultConnectionManager>();
            return new File(DocumentServiceMethods.Instance.GetFileById(ConnectionManager.Instance.Connection, fileId));
        }
        #endregion

        #region IVaultFile Members
        /// <summary>
        /// Finds the vault file for a local file by content first: the file's checksum and creation
        /// time are sent to FindFilesByDatesAndChecksums. If that finds nothing or fails, it falls
        /// back to the mapped vault path. An empty path returns null.
        /// </summary>
        public File GetFileFromLocalPath(string localFilePath)
        {
            if (string.IsNullOrEmpty(localFilePath))
            {
                return null;
            }

            File file = null;             
             
            try
            {
                dynamic fileIdentity = _fileSystem.GetFileIdentity(localFilePath, true);
                CommonApp.Instance.Services.Get<VaultConnectionManager>();
                var docService = DocumentServiceMethods.Instance;

                // The checksum is cast to int to fit the service's int array.
                var intArray = new[] { (int)fileIdentity.Checksum };
                var dateArray = new[] { (DateTime)fileIdentity.CreationTime };
                var renamedFiles = docService.FindFilesByDatesAndChecksums(ConnectionManager.Instance.Connection, intArray, dateArray);
                // Only the first hit is used, and a MasterId of -1 is treated as no match.
                file = renamedFiles?.Any() == true && renamedFiles[0].MasterId != -1 ? new File(renamedFiles[0]) : null;
            }
            catch
            {
                //silence exception
            }
            // Also reached when the content lookup threw, since the catch above drops the
            // exception.
            if( null == file )
            {
                file = GetVaultFileByLocalFilePath( localFilePath );
            }

            return file;

        }
        /// <summary>
        /// Returns the latest version of the file with this master id, wrapped in the document File
        /// type.
        /// </summary>
        public File GetLatestFileByMasterId(long masterId)
        {
            CommonApp.Instance.Services.Get<VaultConnectionManager>();
            var docService = DocumentServiceMethods.Instance;
            return new File(docService.GetLatestFileByMasterId(ConnectionManager.Instance.Connection, masterId));
        }

        /// <summary>
        /// Wraps each returned web-service file in order, so the result has one entry per returned
        /// file.
        /// </summary>
        public List<File> GetLatestFilesByMasterIds(long[] masterIds)
        {
            CommonApp.Instance.Services.Get<VaultConnectionManager>();
            var docService = DocumentServiceMethods.Instance;
            var wsFiles = docService.GetLatestFilesByMasterIds(ConnectionManager.Instance.Connection, masterIds);
            var result = new List<File>();
            foreach(var wsFile in wsFiles)
            {
                result.Add(new File(wsFile));
            }
            return result;
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Sorts descending by version number. For example, x=2 and y=5 give 3, which puts x after
        /// y.
        /// </summary>
        private int FileVersionComparison(FileVersion x, FileVersion y)
        {
            return y.VersionNumber - x.VersionNumber;
        }

        /// <summary>
        /// Compares the recorded checkout spec with the normalized local path, ignoring case; a
        /// null file counts as not at another path.
        /// </summary>
        private bool IsCheckedOutAtOtherPath(File file, string localFilePath)
        {
            if (null != file && string.Compare(file.CheckedOutSpec, FileSystemUtils.GetNormalizedPath(localFilePath), true) != 0)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Revit Server Support
        /// <summary>
        /// Uploads a Revit Server model by URI through the external file uploader that
        /// IVaultApplication names, sending the URI as the RevitServerModelPath property. The
        /// returned ByteArray is the kind of value passed as uploadIdentifier to the add and
        /// check-in methods.
        /// </summary>
        public Autodesk.Connectivity.WebServices.ByteArray UploadExternalFile(string revitServerModelUri)
        {
            CommonApp.Instance.Services.Get<VaultConnectionManager>();
            var docService = DocumentServiceMethods.Instance;
            NameValuePair[] fileProperties = new NameValuePair[1];
            fileProperties[0] = new NameValuePair
                                {
                                    Name = RSMODELPATH_PROPERTYNAME,
                                    Val  = revitServerModelUri
                                };
            
            return docService.UploadExternalFile(ConnectionManager.Instance.Connection, ClassFactory.Resolve<IVaultApplication>().RSExtFileUploaderExtension, 
                                           ClassFactory.Resolve<IVaultApplication>().RSExtFileUploaderName, fileProperties);
        }

        /// <summary>
        /// Creates a new vault file from previously uploaded content, using the current UTC time
        /// and the dependencies converted to file associations.
        /// </summary>
        public FileVersion AddUploadedFile(Folder parentFolder, string revitServerModelUri, string comment,
                                                FileVersionDependency[] dependFileVersions, BOMData bomData, FileClassification fileClass, bool hidden, 
                                           ByteArray uploadIdentifier)
        {
            CommonApp.Instance.Services.Get<VaultConnectionManager>();
            var docService = DocumentServiceMethods.Instance;
            // The file name is taken from after the last slash or backslash. A URI with no
            // separator makes LastIndexOfAny return -1, so the whole URI is used.
            string filename = revitServerModelUri.Substring(revitServerModelUri.LastIndexOfAny(new char[] {'\\','/'}) + 1);
            // Dependencies are converted to the web-service association form before the call.
            Autodesk.Connectivity.WebServices.FileAssocParam[] fileAssocs = FileVersionDependency.ConvertToFileAssocParams(dependFileVersions);
            return new FileVersion(docService.AddUploadedFile(ConnectionManager.Instance.Connection, parentFolder.Id,
                                                        filename, System.DateTime.UtcNow, comment, fileAssocs, null, fileClass, hidden, uploadIdentifier));
        }

        /// <summary>
        /// Checks in previously uploaded content as a new version of inFile, keeping inFile's name
        /// and stamping the current UTC time.
        /// </summary>
        public FileVersion CheckinUploadedFile(File inFile, string comment, bool keepCheckedOut,
                                               FileVersionDependency[] dependFileVersions, BOMData bomData, bool copyBom, ByteArray uploadIdentifier, FileClassification fileClass,
                                               bool hidden)
        {
            CommonApp.Instance.Services.Get<VaultConnectionManager>();
            var docService = DocumentServiceMethods.Instance;
            Autodesk.Connectivity.WebServices.FileAssocParam[] fileAssocs = FileVersionDependency.ConvertToFileAssocParams(dependFileVersions);
            return new FileVersion(docService.CheckinUploadedFile(ConnectionManager.Instance.Connection, inFile.Id,
                                                        comment, keepCheckedOut, System.DateTime.UtcNow, fileAssocs, null, copyBom, inFile.Name, fileClass, hidden, uploadIdentifier));
        }
        #endregion // Revit Server Support

        #region IVaultFile Members

        /// <summary>
        /// Runs a GetLatestFileRelationships request for the selected versions and returns one
        /// relationship list per entry the request produces.
        /// </summary>
        public List<List<EntityRelationship>> GetLatestFileRelationships(List<FileVersion> initialSeletedFiles, FileAssociationTypeEnum parentAssociationType,
                                                                         bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse,
                                                                         bool includeRelatedDocuments, bool includeHidden, bool includeLinks, bool releasedBiased)
        {
            var request = new GetLatestFileRelationships(
                ConnectionManager.Instance.Connection, initialSeletedFiles, parentAssociationType,
                parentRecurse, childAssociationType, childRecurse, includeRelatedDocuments,
                includeHidden, releasedBiased);

            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        #endregion
        /// <summary>
        /// Passes straight through to DocServices using the connection the caller supplies, not the
        /// ConnectionManager connection the other methods use.
        /// </summary>
        public List<List<FileVersionPath>> GetLatestAssociatedFilePaths(Connection vdfConn, long[] fileMasterIds,
                                                              FileAssociationTypeEnum parentAssociationType,
                                                              bool    parentRecurse,
                                                              FileAssociationTypeEnum childAssociationType,
                                                              bool    childRecurse,
                                                              bool    includeRelatedDocuments,
                                                              bool    includeHidden,
                                                              bool    releasedBiased)
        {
            return DocServices.Instance.GetLatestAssociatedFilePaths( vdfConn, fileMasterIds, parentAssociationType, parentRecurse,
                                                                      childAssociationType, childRecurse, includeRelatedDocuments,
                                                                      includeHidden, releasedBiased );
        }
    }
}
