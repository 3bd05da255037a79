/*
 * Drives the user interface side of adding Revit documents and loose files to the vault. For an
 * open document, an AddRevitDocumentToVault overload checks the job server when the document is
 * not workshared. It then saves the document, asking the user through PromptUserToSave, and hands
 * the saved document to the file addor that the addor manager picks. For a file list or a folder,
 * AddFiles and AddFolder build a view model, check the count against the vault's bulk thresholds,
 * let the user pick a vault folder, check the job server and run an AddToVaultWorker. The services
 * come in through the constructor, and no per-call state is kept in fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Autodesk.Vault.EdmAddIn.Revit.Common.FileAddor;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Views;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.Vault.EdmAddIn.Revit;
using File = Connectivity.Services.Document.File;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    /// <summary>
    /// Wrapper class for dealing with user interface handling for Revit
    /// file related user interface operations. 
    /// </summary>
    [ActiveClassAttribute(typeof(IAddFileHelper))]

    public class AddFileHelper : IAddFileHelper
    {
        private ILogger _logger;
        private IVDF _vdf;

        private IRevitDoc _revitDoc;
        private IRevitApplication _revitApplication;
        private IFileAddorManager _fileAddorManager;
        private IFileSystem _fileSystem;
        private IVaultApplication _vaultApplication;
        private IUserDialog _userDialog;
        private IFileSendorManager _fileSendorManager;
        private IJobProcessor _jobProcessor;
        private IAppPreferences _appPreferences;

      

        /// <summary>
        /// Only stores the injected services and does no other work, so a null argument shows up
        /// only when that service is first used.
        /// </summary>
        public AddFileHelper(ILogger logger
                                , IVDF vdf
                                , IRevitPath revitPath
                                , IRevitDoc revitDoc
                                , IRevitApplication revitApplication
                                , IFileAddorManager fileAddorManager
                                , IFileSystem fileSystem
                                , IVaultApplication vaultApplication
                                , IUserDialog userDialog
                                , IFileSendorManager fileSendorManager
                                , IJobProcessor jobProcessor
                                , IAppPreferences appPreferences)
        {
            _logger = logger;
            _vdf = vdf;
            _revitDoc = revitDoc;
            _revitApplication = revitApplication;
            _fileAddorManager = fileAddorManager;
            _fileSystem = fileSystem;
            _vaultApplication = vaultApplication; 
            _userDialog = userDialog;
           _fileSendorManager = fileSendorManager;
           _jobProcessor = jobProcessor;
           _appPreferences = appPreferences;
        }

        /// <summary>
        /// Returns true when the document needs no save or was saved. Returns false when the user
        /// declines, the workshared prompt blocks the save, or Save As is cancelled or fails. Any
        /// other exception is rethrown as CommonRevitException.
        /// </summary>
        public bool SaveRevitDocument(UIDocument revitUIDocument)
        {
            bool result = true;
            Document doc = revitUIDocument.Document;

            //Check file status, if it is no change, just abandon the save
            if (!_revitDoc.IsDocumentNeedSave(doc))
            {
                // Nothing to save counts as success, so callers go on to add the file unchanged.
                return true;
            }

            // For a workshared document that needs saving, this returns false after an
            // informational message, so such documents are never saved here.
            if (!this.PromptUserToSave(doc))
            {
                return false;
            }

            try
            {
                // An empty PathName means the document has never been saved, so the UI-level Save
                // As is used to get a file name instead of a plain Save.
                if (string.IsNullOrEmpty(doc.PathName))
                {
                    try
                    {
                        revitUIDocument.SaveAs();
                    }
                    catch(Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        // Cancelling the Save As dialog returns false at once, without the failure
                        // message below.
                        return false;
                    }
                    catch
                    {
                        // Any other Save As failure is recorded instead of thrown, so the failure
                        // message can be shown and false returned.
                        result = false;
                    }
                   
                }
                else
                {
                    doc.Save();
                }

                if (!result)
                {
                    if (!doc.IsWorkshared)
                    {
                        _vdf.ShowMessage(Resources.Resources.FailToSaveFile, string.Empty, ButtonConfiguration.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                // GetMessage may give an empty string, in which case the full exception text is
                // used, so the thrown exception always carries some detail.
                string message = _vdf.GetMessage(ex);
                if(string.IsNullOrEmpty(message))
                {
                    message = ex.ToString();
                }
                throw new CommonRevitException(message);
            }

            return result;
        }

        /// <summary>
        /// Add Revit document to vault with common logic: this version is called in document close and open callbacks,
        /// that is every time we add file to vault, the target folder is vault file's parent folder
        /// </summary>
        public File AddRevitDocumentToVault(Document document)
        {
            // A null document returns null without any prompt.
            if (document == null)
            {
                return null;
            }

            // The job server check uses the global visualization attachment preference and is
            // skipped for workshared documents.
            if(!document.IsWorkshared)
            {
                if (!CheckJobServerState(_appPreferences.VisualizationAttachmentStatus))
                {
                    return null;
                }
            }

        

            // Calls the private Document overload, which only saves in place and has no Save As
            // fallback.
            if (!this.SaveRevitDocument(document))
            {
                return null;
            }

            // The internal method checks the save state again, so a document that still needs
            // saving yields null.
            return this.AddRevitDocumentToVaultInternal(document);
        }

        /// <summary>
        /// Add Revit document to vault with common logic: this version is called in document close and open callbacks,
        /// that is every time we add file to vault, the target folder is vault file's parent folder
        /// </summary>
        public File AddRevitDocumentToVault(UIDocument revitUIDocument)
        {
            // Both the UIDocument and its Document must be present.
            if (revitUIDocument == null || revitUIDocument.Document == null)
            {
                return null;
            }

            if (!revitUIDocument.Document.IsWorkshared)
            {
                if (!CheckJobServerState(_appPreferences.VisualizationAttachmentStatus))
                {
                    return null;
                }
            }
          
            // Uses the UIDocument overload, which can fall back to Save As for a document that has
            // never been saved.
            if (!this.SaveRevitDocument(revitUIDocument))
            {
                return null;
            }

            Document document = revitUIDocument.Document;

            return this.AddRevitDocumentToVaultInternal(document);
        }


       
        /// <summary>
        /// Keeps, in input order, paths that exist, have none of the skipFileAttributes bits set,
        /// have an extension not in skipFileExts, and are neither Revit backup files nor workshared
        /// files. A null extension list skips nothing, and List.Contains needs an exact,
        /// case-sensitive match. Duplicate paths are kept as duplicates.
        /// </summary>
        public List<string> FilterOutFiles(List<string> filePaths, FileAttributes skipFileAttributes, List<string> skipFileExts)
        {
            List<string> result = new List<string>();
            foreach (var filePath in filePaths)
            {
                if (_fileSystem.FileExists(filePath))
                {
                    var attr = _fileSystem.GetFileAttributes(filePath);
                    // Example: with skipFileAttributes = Hidden, a hidden file gives a non-zero
                    // result and is dropped. Passing 0 lets every file through this test.
                    if ((attr & skipFileAttributes) == 0)
                    {
                        if ((skipFileExts == null || !skipFileExts.Contains(_fileSystem.GetFileExtension(filePath))))
                        {
                            //Check backup
                            if (!_revitApplication.IsRevitBackupFile(filePath) && !_revitDoc.IsWorksharedFile(filePath))
                            {
                                result.Add(filePath);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Zero files is an error. Counts above ErrorThreshold are refused, and counts above
        /// WarningThreshold need a Yes from the user. Example: with WarningThreshold 100 and
        /// ErrorThreshold 500, 300 files prompts, 600 fails outright, and exactly 100 passes
        /// silently because the comparisons are strict.
        /// </summary>
        public bool CheckFileCounts(int fileCount)
        {
            //check if more items are selected than currently allowed
            if (fileCount == 0)
            {
                _vdf.ShowError(Resources.Resources.NoValidFilesSelectedForOperation, null);
                return false;
            }

            var bulkThreshold = _vaultApplication.GetBulkThresholdInfo();
            // The error check runs before the warning check, so a count over both limits gets only
            // the error.
            if (fileCount > bulkThreshold.ErrorThreshold)
            {
                string confirmMessage = string.Format(Resources.Resources.BulkErrorThresholdExceeded
                                                , fileCount.ToString()
                                                , bulkThreshold.ErrorThreshold.ToString());
                _vdf.ShowError(confirmMessage, null);
                return false;
            }

            if (fileCount > bulkThreshold.WarningThreshold)
            {
                string confirmMessage = string.Format(Resources.Resources.BulkWarningThresholdExceeded
                                                , fileCount.ToString()
                                                , bulkThreshold.WarningThreshold.ToString());
                // Only an explicit No cancels, and any other dialog result continues.
                if (_vdf.ShowMessage(confirmMessage
                                       , Resources.Resources.BulkWarningThresholdCaption
                                       , ButtonConfiguration.YesNo) == DialogResult.No)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Steps run in order: count check, vault folder dialog, job server check, then the worker.
        /// The job server check reads the view model after the folder dialog has been shown with
        /// it.
        /// </summary>
        public bool AddFiles(List<string> filePaths)
        {
            ViewModel viewModel = new ViewModel(filePaths);
            if (!CheckFileCounts(viewModel.NumFiles))
            {
                return false;
            }

            if (_userDialog.ShowVaultFolderPickupDialog(viewModel) != DialogResult.OK)
            {
                return false;
            }

            if(!this.CheckJobServerState(viewModel.VisualizationAttachmentStatus))
            {
                return false;
            }

            AddToVaultWorker worker = new AddToVaultWorker(_fileSendorManager, viewModel);
            // True is returned once the worker has run, and the method does not use any result of
            // DoWork.
            worker.DoWork();


            return true;
        }

        /// <summary>
        /// Same sequence as AddFiles, but the view model is built from a folder path.
        /// </summary>
        public bool AddFolder(string folderPath)
        {
            ViewModel viewModel = new ViewModel(folderPath);
            if (!CheckFileCounts(viewModel.NumFiles))
            {
                return false;
            }

            if (_userDialog.ShowVaultFolderPickupDialog(viewModel) != DialogResult.OK)
            {
                return false;
            }

            if (!this.CheckJobServerState(viewModel.VisualizationAttachmentStatus))
            {
                return false;
            }

            AddToVaultWorker worker = new AddToVaultWorker(_fileSendorManager, viewModel);
            worker.DoWork();

            return true;
        }

        /// <summary>
        /// Add Revit document to vault with common logic: this version is called in folder adding and file adding, that is every time we add file to vault,
        /// the target folder is set in folder selection dialog 
        /// </summary>
        private File AddRevitDocumentToVaultInternal(Document document)
        {
            // A document that still has unsaved changes returns null, so a stale file on disk is
            // not added.
            if (_revitDoc.IsDocumentNeedSave(document))
            {
                return null;
            }

            IFileAddor fileAddor = _fileAddorManager.PickupFileAddor(document);
            // A missing addor is an error and is thrown, not returned as null.
            if (fileAddor == null)
            {
                throw new CommonRevitException("cannot find a matched file Addor");
            }

            return fileAddor.AddFile(document);
        }


        /// <summary>
        /// Save the given revit document if it is modified. If document is not saved, Revit will regard it as
        /// having no modification. In fact, it will prompt user to save, however since user did not save it, the situation
        /// is equal to no save
        /// </summary>
        private bool SaveRevitDocument(Document document)
        {
            bool result = true;

            //Check file status, if it is no change, just abandon the save
            if (!_revitDoc.IsDocumentNeedSave(document))
            {
                return true;
            }

            if (!this.PromptUserToSave(document))
            {
                return false;
            }

            try
            {
                document.Save();

                if (!result)
                {
                    if (!document.IsWorkshared)
                    {
                        _vdf.ShowMessage(Resources.Resources.FailToSaveFile, string.Empty, ButtonConfiguration.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                // Uses ex.Message directly, unlike the UIDocument overload, which asks VDF for the
                // message. An empty message falls back to the full exception text.
                string message = ex.Message;
                if (string.IsNullOrEmpty(message))
                {
                    message = ex.ToString();
                }
                throw new CommonRevitException(message);
            }

            return result;
        }

        /// <summary>
        /// Ask the user whether the modified document may be saved
        /// </summary>
        private bool PromptUserToSave(Document document)
        {
            // Workshared documents are never saved here: the user is told to save and synchronize
            // them and false is returned. Other documents are saved only on an explicit Yes.
            _logger.Information("Document is modified");

            
            if (document.IsWorkshared)
            {
                string message = string.Format(Resources.Resources.SaveSyncBeforeAddingToVault
                                                  , document.Title == null ? string.Empty : document.Title);
                _vdf.ShowMessage(message, Resources.Resources.AddCurrentFileToVaultRibbonBarText, ButtonConfiguration.OK);
                return false; //we shouldn't save shared local file!
            }

            string dialogMessage = string.Format(Resources.Resources.SaveBeforeAddingToVault
                                                , document.Title == null ? string.Empty : document.Title);

            //Kind of eliminate the user erroe by saving the current document.
            if (_vdf.ShowMessage(dialogMessage, Resources.Resources.AddCurrentFileToVaultRibbonBarText, ButtonConfiguration.YesNo) != DialogResult.Yes)
            {
                // Any answer other than Yes, including closing the dialog, counts as refusal.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only DwfGenerateOption.Right needs the job server. With it, an enabled job server
        /// passes, and otherwise the user can still go on by answering Yes to the warning. False
        /// comes only when Right is chosen, the job server is off and the answer is not Yes.
        /// </summary>
        public bool CheckJobServerState(DwfGenerateOption dwfGenerateOption)
        {
            if (dwfGenerateOption != DwfGenerateOption.Right)
            {
                return true;
            }

            if (_jobProcessor.IsJobServerEnable())
            {
                return true;
            }

            if (_vdf.ShowMessage(Resources.Resources.JobServerIsDisableForCreateDwf, string.Empty, ButtonConfiguration.YesNo) == DialogResult.Yes)
            {
                return true;
            }

            return false;
        }
    }
}
