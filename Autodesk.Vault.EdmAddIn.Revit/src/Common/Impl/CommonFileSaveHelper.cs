/*
 * Saves an open Revit document to Vault. The UIDocument overload rejects missing documents, runs
 * the job server check for non-workshared models and saves locally, then hands over to the
 * Document overload. That overload describes the document in a RootDocumentInfo and returns the
 * vault file unchanged when it already matches the local one. Otherwise it copies the document to
 * a temp folder, runs CommonFileSaveWorker and restores the document in a finally block.
 * BackupDocument and CleanupDocument must be used as a pair: the first detaches the add-in's open
 * and close handlers, and only the second reattaches them.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.Applications;
using Autodesk.Vault.EdmAddIn.Revit.Applications.EventHandlers;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.Commands;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Connectivity.Services.Document;
using System;
using System.IO;
using File = Connectivity.Services.Document.File;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.Common.Impl
{
    [ActiveClass(typeof(ICommonFileSaveHelper))]
    public class CommonFileSaveHelper : ICommonFileSaveHelper
    {
        private IFileReferenceManager _fileReferenceManager;
        private IFileReferenceResolver _fileReferenceResolver;
        private IFileUploader _fileUploader;
        private IRevitPath _revitPath;
        private IAddFileHelper _addFileHelper;
        private RevitCommonUtils.IVaultMapping _vaultMapping;
        private RevitCommonUtils.IVaultPath _vaultPath;
        private RevitCommonUtils.IFileSystem _fileSystem;
        private IAppPreferences _appPreferences;
        private IUserDialog _userDialog;
        private RevitCommonUtils.IVDF _vdf;
        private RevitCommonUtils.IVaultFile _vaultFile;
        private IRevitDoc _revitDoc;

        public CommonFileSaveHelper(IFileReferenceManager fileReferenceManager, IFileReferenceResolver fileReferenceResolver, IFileUploader fileUploader, IRevitPath revitPath, IAddFileHelper addFileHelper,
            RevitCommonUtils.IVaultFolder vaultFolder, RevitCommonUtils.IVaultMapping vaultMapping, RevitCommonUtils.IVaultPath vaultPath, RevitCommonUtils.IFileSystem fileSystem, IAppPreferences appPreferences, IUserDialog userDialog,
            RevitCommonUtils.IVDF vdf, RevitCommonUtils.IVaultFile vaultFile, IRevitDoc revitDoc)
        {
            _fileReferenceManager = fileReferenceManager;
            _fileReferenceResolver = fileReferenceResolver;
            _fileUploader = fileUploader;
            _revitPath = revitPath;
            _addFileHelper = addFileHelper;

            _vaultMapping = vaultMapping;
            _vaultPath = vaultPath;
            _fileSystem = fileSystem;
            _appPreferences = appPreferences;
            _userDialog = userDialog;

            _vdf = vdf;
            _vaultFile = vaultFile;
            _revitDoc = revitDoc;
        }


        public File SaveFileToVault(UIDocument uiDocument, bool keepNonWorksharedFileCheckOut)
        {
            // Nothing is saved for a missing UI document or one without an underlying document;
            // the caller gets null.
            if (uiDocument == null || (uiDocument != null && uiDocument.Document == null))
                return null;

            // Only non-workshared documents get the job server check against the visualization
            // attachment setting; a failed check stops the save.
            if (!uiDocument.Document.IsWorkshared && !_addFileHelper.CheckJobServerState(_appPreferences.VisualizationAttachmentStatus))
                return null;

            // A failed or declined local save ends the operation with null before anything reaches
            // Vault.
            if (!_addFileHelper.SaveRevitDocument(uiDocument))
                return null;

            return this.SaveFileToVault(uiDocument.Document, keepNonWorksharedFileCheckOut);
        }

        public File SaveFileToVault(Document document, bool keepNonWorksharedFileCheckOut)
        {
            File savedFile = null;
            // The temporary folder scope covers the backup copy, the upload and the cleanup, and
            // ends only after cleanup has restored the document.
            using (RevitCommonUtils.TempFolderScope tempDirScope = new RevitCommonUtils.TempFolderScope())
            {

                // Null means the document is unmapped and the user cancelled the folder prompt.
                RootDocumentInfo rootDocInfo = GetRootDocumentInfo(document, keepNonWorksharedFileCheckOut, true, tempDirScope.Directory);
                if (rootDocInfo == null)
                    return null;

                // This check runs before any backup, so if it throws because the file is not
                // checked out or is locked, the document and its event handlers are left
                // untouched.
                File matchedVaultFile = this.GetExistMatchedVaultFile(rootDocInfo, document);
                if (matchedVaultFile != null)
                {
                    return matchedVaultFile;
                }

                bool considerMapping = true;
                try
                {
                    // For a non-workshared document the save-as into the temp folder leaves the
                    // open document pointing at the temp copy, which Cleanup later detects by
                    // comparing paths.
                    BackupDocument(document, rootDocInfo);
                   
                    savedFile = this.SaveFileToVault(rootDocInfo);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Runs even when the upload throws, so the document is moved back to its
                    // original file and the open and close handlers are reattached.
                    CleanupDocument(document, rootDocInfo, considerMapping);
                }
            }
            return savedFile;
        }

        public File SaveFileToVault(RootDocumentInfo rootDocInfo)
        {
            // Start file commit worker...
            CommonFileSaveWorker saveWorker = new CommonFileSaveWorker(_fileReferenceManager, _fileReferenceResolver, _fileUploader, _vaultMapping, _fileSystem, _appPreferences, _userDialog, _vdf, _revitDoc, rootDocInfo);
            // The worker shows a modal progress dialog and returns the saved file, or null when
            // the work was cancelled or failed.
            return saveWorker.DoWork();
        }

        public RootDocumentInfo GetRootDocumentInfo(Autodesk.Revit.DB.Document document, bool keepNonWorksharedFileCheckOut, bool promptForFolder = true, DirectoryInfo tempDirInfo = null)
        {
            RootDocumentInfo rootDocInfo = new RootDocumentInfo();
            // Assumed mapped until the user has to choose a vault folder below.
            rootDocInfo.IsInMapping = true;
            rootDocInfo.KeepNonWorksharedFileCheckOut = keepNonWorksharedFileCheckOut;

            string revitFilePath = document.PathName;
            if (document.IsWorkshared)
            {
                // A workshared document is identified by its central model's path, so the mapping
                // lookup and the vault path follow the central file rather than the local copy.
                revitFilePath = _revitPath.GetVisiblePath(document.GetWorksharingCentralModelPath());
                rootDocInfo.IsWorkShared = true;
            }
            rootDocInfo.RevitFilePath = revitFilePath;

            rootDocInfo.VaultFilePath = _vaultMapping.GetVaultPath(revitFilePath);
            // Records whether the local folder is mapped before a folder picked by the user fills
            // in VaultFilePath.
            rootDocInfo.IsFolderMappedtoVault = !string.IsNullOrEmpty(rootDocInfo.VaultFilePath);

            // With promptForFolder false, an unmapped document keeps an empty VaultFilePath and
            // IsInMapping stays true.
            if (string.IsNullOrEmpty(rootDocInfo.VaultFilePath) && promptForFolder)
            {
                string vaultFolderPath = _userDialog.SelectVaultFolder();
                if (string.IsNullOrEmpty(vaultFolderPath))
                {
                    return null;
                }
                else
                {
                    // For example, picking folder $/Projects for C:\Work\Tower.rvt gives
                    // $/Projects/Tower.rvt.
                    rootDocInfo.VaultFilePath = vaultFolderPath + "/" + Path.GetFileName(rootDocInfo.RevitFilePath);
                    rootDocInfo.IsInMapping = false;
                }
            }

            rootDocInfo.BackupTempFolder = tempDirInfo;
            // Taken from the open document's own path, which for a workshared model is the local
            // copy rather than the central path used above.
            rootDocInfo.FileName = _fileSystem.GetFileName(document.PathName);
            // Without a temp folder, no backup path is set.
            if (rootDocInfo.BackupTempFolder != null)
            {
                rootDocInfo.BackUpTempRootFilePath = _fileSystem.CombinePath(rootDocInfo.BackupTempFolder.FullName, rootDocInfo.FileName);
            }

            return rootDocInfo;
        }

        public void BackupDocument(Document document, RootDocumentInfo rootDocInfo)
        {
            // Detaches the add-in's open and close handlers so the internal save-as, reopen and
            // close steps do not trigger them; CleanupDocument must follow to reattach them.
            VaultCommand.RevitContextApplication.Application.DocumentOpened -= Application.VaultDocumentOpenedEventHandler;
            VaultCommand.RevitContextApplication.Application.DocumentClosed -= Application.VaultDocumentClosedEventHandler;
            Backup(document, rootDocInfo);
        }

        public void CleanupDocument(Document document, RootDocumentInfo rootDocInfo, bool considerMapping)
        {
            try
            {
                Cleanup(document, rootDocInfo, considerMapping);
            }
            finally
            {
                // Reattached in finally so the handlers come back even when Cleanup throws.
                VaultCommand.RevitContextApplication.Application.DocumentOpened += Application.VaultDocumentOpenedEventHandler;
                VaultCommand.RevitContextApplication.Application.DocumentClosed += Application.VaultDocumentClosedEventHandler;
            }
        }

        private File GetExistMatchedVaultFile(RootDocumentInfo rootDocInfo, Document document)
        {
            // If no file exists at the target vault path there is nothing to match, and the caller
            // uploads a new file.
            File vaultFile = _vaultPath.GetVaultFileByVaultPath(rootDocInfo.VaultFilePath);
            if (vaultFile == null)
            {
                return null;
            }

            // A workshared model is compared through its local copy, and any other document
            // through its own file path.
            string localFilePath = rootDocInfo.IsWorkShared ? document.PathName : rootDocInfo.RevitFilePath;
            RevitCommonUtils.VaultFileMatchState state = _vaultFile.GetVaultFileMatchState(localFilePath, vaultFile, true);
            if (state == RevitCommonUtils.VaultFileMatchState.Latest)
            {
                return vaultFile;
            }

            // Workshared central file don't support check in/out
            // not in mapping, so can't not check in/out
            if (rootDocInfo.IsWorkShared || !rootDocInfo.IsInMapping)
            {
                return null;
            }

            //user don't create new version in this situation, try to check in/out the vault file.
            if (!_vaultFile.IsCheckedOutByMe(vaultFile, localFilePath))
            {
                // An outdated vault file for a mapped, non-workshared document is accepted only
                // when the current user has it checked out; otherwise the save stops with this
                // error.
                throw new Exception(Resources.Resources.YouNeedToCheckOutFile);
            }
            else//try to lock the file.
            {
                // A file checked out by the user but locked still stops the save with an error.
                if (vaultFile.Locked) //when the file is locked, we could not check out it.
                    throw new Exception(Resources.Resources.CanNotCheckOutLocked);
            }

            // Returning null lets the caller go on to upload a new version.
            return null;
        }

        #region Backup and Cleanup Document
        /// <summary>
        /// Only a non-workshared document is copied. SaveAs overwrites any existing temp copy and
        /// rebinds the open document to the temp path. The save-as and change handlers are detached
        /// while it runs and restored in finally.
        /// </summary>
        private static void Backup(Document document, RootDocumentInfo rootDocInfo)
        {
            if (!document.IsWorkshared)
            {
                try
                {
                    VaultCommand.RevitContextApplication.Application.DocumentSavingAs -= Application.VaultDocumentSavingAsEventHandler;
                    VaultCommand.RevitContextApplication.Application.DocumentSavedAs -= Application.VaultDocumentSavedAsEventHandler;
                    VaultCommand.RevitContextApplication.Application.DocumentChanged -= Application.VaultDocumentChangedEventHandler;

                    document.SaveAs(rootDocInfo.BackUpTempRootFilePath, new SaveAsOptions { OverwriteExistingFile = true });
                }
                finally
                {
                    VaultCommand.RevitContextApplication.Application.DocumentSavingAs += Application.VaultDocumentSavingAsEventHandler;
                    VaultCommand.RevitContextApplication.Application.DocumentSavedAs += Application.VaultDocumentSavedAsEventHandler;
                    VaultCommand.RevitContextApplication.Application.DocumentChanged += Application.VaultDocumentChangedEventHandler;
                }
            }
        }

        private void Cleanup(Document document, RootDocumentInfo rootDocInfo, bool considerMapping)
        {
            if (!document.IsWorkshared)
            {
                try
                {
                    // Equal paths mean no backup moved the document, so there is nothing to
                    // restore. An unmapped, writable original is overwritten with the document,
                    // keeping the user's changes in the original location.
                    if (document.PathName != rootDocInfo.RevitFilePath)
                    {
                        // rename model file name to original name
                        // or just save the changes in the new workspace folder
                        if (considerMapping && !rootDocInfo.IsInMapping && !_fileSystem.IsFileReadonly(rootDocInfo.RevitFilePath))
                        {
                            // if it is user saved document and the revit file is not in mapping folder and it is not read-only, then we will save all of changes in the local folder. 
                            document.SaveAs(rootDocInfo.RevitFilePath, new SaveAsOptions { OverwriteExistingFile = true });
                        }
                        else
                        {
                            //bug#2171
                            _revitDoc.OpenRevitFile(rootDocInfo.RevitFilePath, true);

                            // Closes the temp-path document only after the original file has been
                            // reopened, so the user is left with the document at its original
                            // path.
                            document.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
    }
}
