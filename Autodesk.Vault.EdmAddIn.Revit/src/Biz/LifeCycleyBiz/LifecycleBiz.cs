using System;
using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using VDF = Connectivity.Explorer.Document;
using CON = Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz.LifeCycleyBiz
{
    /// <summary>
    /// Registered as the ILifecycleBiz implementation, so callers get it through
    /// ClassFactory.Resolve rather than by constructing it.
    /// </summary>
    [ActiveClass(typeof(ILifecycleBiz))]
    public class LifecycleBiz : ILifecycleBiz
    {
        /// <summary>
        /// Every key the status dictionary starts with, each set to an empty string, so lookups by
        /// these resource strings never throw for a missing key.
        /// </summary>
        private static string[] sComboBoxStrings =
            {
                Resources.Resources.LifeCycleVaultStatus_VaultStatus,
                Resources.Resources.LifeCycleVaultStatus_InVault,
                Resources.Resources.LifeCycleVaultStatus_ICheckedOut,
                Resources.Resources.LifeCycleVaultStatus_Revision,
                Resources.Resources.LifeCycleVaultStatus_State,
                Resources.Resources.LifeCycleVaultStatus_Version,
                Resources.Resources.LifeCycleVaultStatus_Category,
                Resources.Resources.LifeCycleVaultStatus_VaultPath,
                Resources.Resources.LifeCycleVaultStatus_FolderMapping
            };

        /// <summary>
        /// Changes the lifecycle state, revision or category of the current document
        /// </summary>
        /// <param name="uiApplication"> The Revit UI Application </param>
        /// <param name="changeLifecycleCallback"> Function callback that performs the update of the current state, revision and category </param>
        /// <returns>
        /// True if success or if the file was not saved again
        /// False if the document could not be saved to the vault or the change did not return a file
        /// </returns>
        public bool ChangeLifecycle(UIApplication uiApplication, Func<CON.File, CON.File> changeLifecycleCallback)
        {
            bool wasFileCheckoutBefore = false;
            bool userAborted = false;
            bool isNewNonWorksharedFile = false;
            Common.RootDocumentInfo rdi = null;
            ICommonFileSaveHelper commonFileSaveHelper = ClassFactory.Resolve<ICommonFileSaveHelper>();

            // The temporary folder is handed to the save step and disposed when ChangeLifecycle
            // returns, including on the early returns below.
            using (var tfs = new TempFolderScope())
            {

                var modelFile = saveToVaultIfRequired(uiApplication.ActiveUIDocument,
                    out wasFileCheckoutBefore, out isNewNonWorksharedFile, out rdi, out userAborted, tfs.Directory);
                // if the existing document wasn't saved to the vault, say nothing and just exit.
                if (userAborted)
                {
                    // A file already in the vault whose save returned nothing counts as success,
                    // so no error is reported for it.
                    return true;
                }
                if (modelFile == null || rdi == null)
                {
                    // Reached when the document is missing or was never in the vault and could not
                    // be saved, so there is nothing to change.
                    return false;
                }

                // The checkout flag is passed by ref because processModel may set it to true,
                // which makes it check the file out again.
                var changedFile = processModel(uiApplication, changeLifecycleCallback, ref wasFileCheckoutBefore,
                    isNewNonWorksharedFile, rdi, commonFileSaveHelper, modelFile);
                if (changedFile == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the model vault status.
        /// </summary>
        public ModelLifecycleVaultStatus GetModelLifecycleVaultStatus(Document document, View activeView = null)
        {
            var Category = string.Empty;
            var State = string.Empty;
            var Revision = string.Empty;
            var VaultPath = string.Empty;
            var FolderMapping = string.Empty;

            Dictionary<string, string> vcs = null;
            if (document != null)
            {
                vcs = this.getModelVaultStatus(document, activeView);
            }
            if (null != vcs)
            {
                // The IsNullOrEmpty result is discarded; only the assignment matters. The indexer
                // cannot throw because every key was pre-filled with an empty string.
                string.IsNullOrEmpty(Category = vcs[Resources.Resources.LifeCycleVaultStatus_Category]);
            }
            if (null != vcs)
            {
                string.IsNullOrEmpty(State = vcs[Resources.Resources.LifeCycleVaultStatus_State]);
            }
            if (null != vcs)
            {
                string.IsNullOrEmpty(Revision = vcs[Resources.Resources.LifeCycleVaultStatus_Revision]);
            }
            if (null != vcs)
            {
                string.IsNullOrEmpty(VaultPath = vcs[Resources.Resources.LifeCycleVaultStatus_VaultPath]);
            }
            if (null != vcs)
            {
                string.IsNullOrEmpty(FolderMapping = vcs[Resources.Resources.LifeCycleVaultStatus_FolderMapping]);
            }

            return new ModelLifecycleVaultStatus(Category, State, Revision, VaultPath, FolderMapping);
        }

        /// <summary>
        /// Gets the model vault status (without sheets vault status)
        /// </summary>
        public Dictionary<string, string> GetOnlyModelVaultStatus(UIDocument uiDocument)
        {
            // This overload passes no active view, so the status always comes from the model file.
            var dict = this.getModelVaultStatus(uiDocument);
            // Removing the placeholder entry leaves only the real status fields; Remove does
            // nothing if the key is absent.
            dict.Remove(Resources.Resources.LifeCycleVaultStatus_VaultStatus);
            return dict;
        }

        /// <summary>
        /// Forces the buttons to be updated based on the current state and revision of this file
        /// </summary>
        public void UpdateLifecycleButtons(Document document, View activeView = null)
        {

            ((IGenericButtonBiz) ClassFactory.Resolve<ISaveFileButtonBiz>()).UpdateButton(document, activeView);
            ((IGenericButtonBiz) ClassFactory.Resolve<IChangeCategoryButtonBiz>()).UpdateButton(document, activeView);
            ((IGenericButtonBiz) ClassFactory.Resolve<IChangeStateButtonBiz>()).UpdateButton(document, activeView);
            ((IGenericButtonBiz) ClassFactory.Resolve<IChangeRevisionButtonBiz>()).UpdateButton(document, activeView);
        }

        /// <summary>
        /// Determines if the view is in Models Sheets and therefore we calculate that it's a Sheet (not a Drawing)
        /// </summary>
        /// <param name="document">The document that contains the activeView</param>
        /// <param name="activeView">A view which may belong to a Model (aka Sheet) or not</param>
        /// <returns>
        /// True if the view belongs to a sheet that's inside a Model (aka Sheet), false otherwise
        /// </returns>
        public bool IsViewInModelsSheets(Document document, View activeView)
        {
            // Throws if activeView is null, because its Id is read without a check.
            return (ClassFactory.Resolve<IRevitDoc>().GetSheets(document).ContainsKey(activeView.Id.Value)) ? true : false;
        }

        #region Private Methods

        private Dictionary<string, string> getModelVaultStatus(UIDocument uiDocument, View activeView = null)
        {
            return this.getModelVaultStatus(uiDocument.Document, activeView);
        }

        /// <summary>
        /// Gets the model vault status.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="activeView">The active view.</param>
        private Dictionary<string, string> getModelVaultStatus(Document document, View activeView = null)
        {
            // Initialize the dictionary
            var dict = new Dictionary<string, string>();
            // Must run before the keyed assignments, since Add would throw on keys that already
            // exist.
            this.initializeDictionaryToEmpty(dict);

            // Set Model Empty
            dict[Resources.Resources.LifeCycleVaultStatus_VaultStatus] = " ";
            // Sets the initial state of this Status of the model
            dict[Resources.Resources.LifeCycleVaultStatus_InVault] = Resources.Resources.LifeCycleVaultStatus_No;
            // The placeholder entry holds a single space, and InVault starts as No until a vault
            // file is found.
            IVaultPath vaultPath = ClassFactory.Resolve<IVaultPath>();

            ICommonFileSaveHelper commonFileSaveHelper = ClassFactory.Resolve<ICommonFileSaveHelper>();
            //Gets the current document information.
            RootDocumentInfo rdi = commonFileSaveHelper.GetRootDocumentInfo(document, false, false);
            // rdi is checked for null here and again on the next lookup.
            if (rdi != null && rdi.IsFolderMappedtoVault)
            {
                //Folder Mappped to vault
                dict[Resources.Resources.LifeCycleVaultStatus_FolderMapping] = "True";
            }

            CON.File file = rdi != null ? vaultPath.GetVaultFileByVaultPath(rdi.VaultFilePath) : null;
            CON.File sheetFile = null;

            // sheetFile is always null here, so the status always reflects the model file.
            getVaultStatusofFile(dict, rdi, file, sheetFile);

            return dict;
        }

        /// <summary>
        /// Fills the dictionary with the vault status of the file (the sheet file if given, otherwise the model file)
        /// </summary>
        /// <param name="dict">The dict.</param>
        /// <param name="rdi">Root document information</param>
        /// <param name="modelFile">The model file in the vault</param>
        /// <param name="sheetFile">The sheet file in the vault</param>
        private static void getVaultStatusofFile(Dictionary<string, string> dict, RootDocumentInfo rdi, CON.File modelFile, CON.File sheetFile)
        {
            var brmFile = ClassFactory.Resolve<IVaultFile>();
            if (modelFile != null)
            {
                // A sheet file, when given, takes precedence over the model for the checkout,
                // revision, state, version and category values.
                CON.File statusFile = sheetFile ?? modelFile;

                dict[Resources.Resources.LifeCycleVaultStatus_InVault] = Resources.Resources.LifeCycleVaultStatus_Yes;

                string pathName = rdi != null ? rdi.RevitFilePath : null;
                // Keyed by the local Revit path as well as the vault file, so the check concerns
                // this local copy.
                dict[Resources.Resources.LifeCycleVaultStatus_ICheckedOut] = brmFile.IsCheckedOutByMe(statusFile, pathName)
                    ? Resources.Resources.LifeCycleVaultStatus_Yes
                    : Resources.Resources.LifeCycleVaultStatus_No;

                var fileVersion = statusFile.FileVersion;
                if (fileVersion != null && fileVersion.RevisionInfo != null)
                {
                    dict[Resources.Resources.LifeCycleVaultStatus_Revision] = fileVersion.RevisionInfo.RevisionLabel;
                }
                if (fileVersion != null && fileVersion.LifecycleInfo != null)
                {
                    dict[Resources.Resources.LifeCycleVaultStatus_State] = fileVersion.LifecycleInfo.StateName;
                }
                // VersionName is tested, but VersionNumber is the value that gets written.
                if (fileVersion != null && fileVersion.VersionName != null)
                {
                    dict[Resources.Resources.LifeCycleVaultStatus_Version] = fileVersion.VersionNumber.ToString();
                }
                if (fileVersion != null && fileVersion.CategoryInfo != null)
                {
                    dict[Resources.Resources.LifeCycleVaultStatus_Category] = fileVersion.CategoryInfo.CategoryName;
                }
                if (rdi != null && !string.IsNullOrEmpty(rdi.VaultFilePath))
                {
                    dict[Resources.Resources.LifeCycleVaultStatus_VaultPath] = rdi.VaultFilePath;
                }
            }
        }

        /// <summary>
        /// Inits the combo box value.
        /// </summary>
        /// <param name="dict">The dict.</param>
        private void initializeDictionaryToEmpty(Dictionary<string, string> dict)
        {
            foreach (var value in sComboBoxStrings)
            {
                // Add throws on a duplicate key, so this must run on an empty dictionary.
                dict.Add(value, string.Empty);
            }
        }

        /// <summary>
        /// Saves the file if needed
        /// </summary>
        /// <param name="uiDocument"></param>
        /// <param name="wasFileCheckoutBefore">
        /// true: if the file was already checked out before saving
        /// false: if the file was NOT checked out before saving
        /// </param>
        /// <param name="isNewNonWorksharedFile">
        /// True if the new file being added is not a worksharing file.
        /// </param>
        /// <param name="rdi">Root document information</param>
        /// <param name="userAborted">
        /// True if the file exists in the vault but saving it did not return a new version
        /// </param>
        /// <param name="tempDirInfo">The temporary folder</param>
        /// <returns>The new saved version</returns>
        private CON.File saveToVaultIfRequired(UIDocument uiDocument, out bool wasFileCheckoutBefore, out bool isNewNonWorksharedFile, 
            out Common.RootDocumentInfo rdi, out bool userAborted, System.IO.DirectoryInfo tempDirInfo = null)
        {
            wasFileCheckoutBefore = false;
            isNewNonWorksharedFile = false;
            userAborted = false;
            rdi = null;
            // With no open document, every out value stays false or null, and ChangeLifecycle
            // returns false.
            if (uiDocument == null || (uiDocument != null && uiDocument.Document == null))
            {
                return null;
            }

            var brmFile = ClassFactory.Resolve<IVaultFile>();
            var vaultPath = ClassFactory.Resolve<IVaultPath>();
            var commonFileSaveHelper = ClassFactory.Resolve<ICommonFileSaveHelper>();
            
            rdi = commonFileSaveHelper.GetRootDocumentInfo(uiDocument.Document, false, true, tempDirInfo);
            
            // A model that is not workshared and has no local path has never been saved to disk,
            // and it is treated as new.
            isNewNonWorksharedFile = (!rdi.IsWorkShared && string.IsNullOrEmpty(rdi.RevitFilePath));
            
            var file = vaultPath.GetVaultFileByVaultPath(rdi.VaultFilePath);
            if (file != null)
            {
                // The checkout state is recorded before any save, so processModel can restore it
                // afterwards.
                wasFileCheckoutBefore = brmFile.IsCheckedOutByMe(file, rdi.RevitFilePath);
            }

            // No need to save if any of the following is true: 
            //  - The file exists in the vault and is locked
            //  - The file is workshared and isn't dirty yet
            if(  (file != null && file.Locked)
              || (file != null && uiDocument.Document.IsWorkshared && !uiDocument.Document.IsModified))
            {
                // Do Nothing - No need to save
            }
            else
            {
                // Saves the document in the vault
                var savedFile = commonFileSaveHelper.SaveFileToVault(uiDocument, false);
                // A null save of a file already in the vault is reported as a user abort. A null
                // save of a new file leaves file null, which means failure.
                if (savedFile != null)
                {
                    file = savedFile;
                }
                else if (file != null)
                {
                    userAborted = true;
                }
            }
            return file;
        }

        /// <summary>
        /// Undoes the checkout of a @file
        /// </summary>
        /// <param name="file">The fie to undo checkout</param>
        /// <param name="pathName"></param>
        /// <returns>The checkout @file</returns>
        private CON.File undoCheckoutFile(CON.File file, string pathName)
        {
            var brmFile = ClassFactory.Resolve<IVaultFile>();
            if (file != null && brmFile.IsCheckedOutByMe(file, pathName))
            {
                CON.FileVersion checkedInFile = null;
                try
                {
                    checkedInFile = brmFile.UndoCheckOut(file, pathName);
                }
                catch
                {
                    // If the undo fails, the latest version is fetched by master id so the caller
                    // still has a current file.
                    checkedInFile = brmFile.GetLatestFileByMasterId(file.MasterId).FileVersion;
                }

                if (checkedInFile != null)
                {
                    file = checkedInFile.File;
                }
            }
            return file;
        }

        /// <summary>
        /// Checkouts a file
        /// </summary>
        /// <param name="changedFile">The file to check out</param>
        /// <param name="rdi">Root document information</param>
        /// <returns>The checkedout file</returns>
        private CON.File checkoutFile(CON.File changedFile, RootDocumentInfo rdi)
        {
            var file = changedFile;
            // Only a file that is neither locked nor checked out is checked out; otherwise it is
            // returned unchanged.
            if (changedFile != null && !changedFile.Locked && !changedFile.CheckedOut)
            {
                var brmFile = ClassFactory.Resolve<IVaultFile>();
                var brmPath = ClassFactory.Resolve<IVaultPath>();
                var brmFolder = ClassFactory.Resolve<IVaultFolder>();
                var vaultFolderPath = brmPath.GetVaultFolderPath(rdi.VaultFilePath);
                var vaultFolder = brmFolder.GetFolder(vaultFolderPath);
                try
                {
                    file = brmFile.CheckOutLastVersionFile(vaultFolder, changedFile, Environment.MachineName,
                                                            rdi.RevitFilePath, Resources.Resources.CheckedOutFromLifecycleOperation,
                                                            rdi.RevitFilePath, false);
                }
                catch
                {
                    // On a checkout failure the latest file is returned instead, so the caller is
                    // never handed null for a file that exists.
                    file = brmFile.GetLatestFileByMasterId(changedFile.MasterId);
                }
            }
            return file;
        }

        /// <summary>
        /// Downloads a file in the Read-only mode
        /// </summary>
        /// <param name="changedFile">The file to download</param>
        /// <param name="pathName"></param>
        private void downloadFileReadOnly(CON.File changedFile, string pathName)
        {
            if (changedFile != null)
            {
                var brmFile = ClassFactory.Resolve<IVaultFile>();
                var fileSys = ClassFactory.Resolve<IFileSystem>();
                try
                {
                    // Download errors are swallowed. Whatever file is on disk afterwards is still
                    // made read-only.
                    brmFile.DownloadFileVersion(changedFile.FileVersion, pathName);
                }
                catch
                {
                }
                finally
                {
                    if (fileSys.FileExists(pathName))
                    {
                        fileSys.SetFileReadonly(pathName, true);
                    }
                }
            }
        }
        /// <summary>
        /// Does the processing. Saves the file if needed, calls the provided callback and restores the file back
        /// to its original state
        /// </summary>
        /// <param name="uiApplication">The Revit UI application</param>
        /// <param name="changeCallback">The function callback</param>
        /// <param name="wasFileCheckoutBefore">true if the file was checked out before this call, false, otherwise</param>
        /// <param name="isNewNonWorksharedFile"></param>
        /// <param name="commonFileSaveHelper">The EDM save helper</param>
        /// <param name="modelFile">The file being changed</param>
        /// <param name="rdi">The root document information</param>
        /// <returns>The modified file</returns>
        /// <exception cref="Exception">Thrown if a problem occurs when the changing of the selected file takes place</exception>
        private CON.File processModel(UIApplication uiApplication, Func<CON.File, CON.File> changeCallback,
            ref bool wasFileCheckoutBefore, bool isNewNonWorksharedFile, RootDocumentInfo rdi, 
            ICommonFileSaveHelper commonFileSaveHelper, CON.File modelFile)
        {
            var changedFile = modelFile;
            try
            {
                // The backup is taken before any vault change, and CleanupDocument in finally runs
                // on every path.
                commonFileSaveHelper.BackupDocument(uiApplication.ActiveUIDocument.Document, rdi);
                // Temporary files are shown only for the length of the change, and the setting
                // goes back to Normal in finally.
                VDF.HiddenFilesVisibility.Setting = CON.File.Attributes.Temporary;

                // Undo the checkout if the file was checked out before we needed to save it
                if (wasFileCheckoutBefore)
                {
                    // The checkout is released so the callback can change state or revision; the
                    // finally block checks the file out again.
                    changedFile = undoCheckoutFile(modelFile, rdi.RevitFilePath);
                }
                
                // Finally call the caller callback to do their operation
                changedFile = changeCallback(changedFile);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // If the file version changed bring it back to its previous state.
                if (changedFile != null && modelFile != changedFile && !rdi.IsWorkShared)
                {
                    // The version did lock or unlock during the change. A lost lock forces a new
                    // checkout, and a new lock refreshes the local copy as read-only.
                    if (modelFile.Locked && !changedFile.Locked)
                    {
                        wasFileCheckoutBefore = true;
                    }
                    else if (!modelFile.Locked && changedFile.Locked)
                    {
                        downloadFileReadOnly(changedFile, rdi.RevitFilePath);
                    }
                }

                // A new non-workshared file is checked out as well, to match what opening it from
                // disk would do.
                if (wasFileCheckoutBefore || isNewNonWorksharedFile)
                {
                    // Check out the file (if exists), since open from disk will checkout the file
                    checkoutFile(changedFile, rdi);
                }

                VDF.HiddenFilesVisibility.Setting = CON.File.Attributes.Normal;

                commonFileSaveHelper.CleanupDocument(uiApplication.ActiveUIDocument.Document, rdi, false);
            }
            return changedFile;
        }

        private bool isViewInModelsSheets(UIDocument uiDocument)
        {
            if (ClassFactory.Resolve<IRevitDoc>().GetSheets(uiDocument.Document).ContainsKey(uiDocument.ActiveView.Id.Value))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
