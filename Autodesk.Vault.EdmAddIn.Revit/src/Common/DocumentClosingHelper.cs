using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.Revit.DB.Events;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Connectivity.Services.Document;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using File = Connectivity.Services.Document.File;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    [ActiveClassAttribute(typeof(IDocumentClosingHelper))]

    public class DocumentClosingHelper : IDocumentClosingHelper
    {
        private IVaultMapping _vaultMapping;
        private IFileSystem _fileSystem;
        private IVaultFile _vaultFile;
        private ICommonFileSaveHelper _commonFileSaveHelper;
        private IVDF _vdf;
        private IRevitApplication _revitApp;
        public DocumentClosingHelper(IVaultMapping vaultMapping
                                      , IFileSystem fileSystem
                                      , IVaultFile vaultFile
                                      , ICommonFileSaveHelper commonFileSaveHelper
                                      , IVDF vdf
                                      , IRevitApplication revitApp)
        {
            _vaultMapping = vaultMapping;
            _fileSystem = fileSystem;
            _vaultFile = vaultFile;
            _commonFileSaveHelper = commonFileSaveHelper;
            _vdf = vdf;
            _revitApp = revitApp;
        }

        /// <summary>
        /// Returns the info for a later vault save, or null when nothing should be saved. isCancel
        /// is true only when the user picked Cancel in the prompt.
        /// </summary>
        public RootDocumentInfo CanSaveToVaultAsClosed(Autodesk.Revit.DB.Document document, bool keepSlient, bool cancelable, out bool isCancel)
        {
            isCancel = false;
            if (string.IsNullOrEmpty(document.PathName))
            {
                return null;
            }

            // For workshared documents, silent mode always returns save info. Otherwise only the
            // DWF and IFC link check-outs are undone, and null is returned.
            if (document.IsWorkshared) //for the worksharing file, we need to do normal Revit save since there may not be any modification
            {
                if (keepSlient)
                {
                    return _commonFileSaveHelper.GetRootDocumentInfo(document, false, true, null);
                }

                RootDocumentInfo rootDocumentInfo = _commonFileSaveHelper.GetRootDocumentInfo(document, false, false, null);
                File file = _vaultFile.GetVaultFileByLocalFilePath(rootDocumentInfo.RevitFilePath);
                File centralFile = _vaultFile.GetVaultFileByLocalFilePath(document.PathName); //get central file
                
                if (file == null)
                {
                    return null;
                }
                UndoCheckOutDWFandIFCLinks(file);

                return null;
            }

            File vaultFile = _vaultFile.GetVaultFileByLocalFilePath(document.PathName);
            if (vaultFile == null)
            {
                //the checkin and save need happen closed to each other, if another document happen in between, the  file close event may not be trigged.
                //In this  case, the document is local, and nothing we need to do
                //This should not occur since we handle local file before, however, be careful here:
                //when we check out the file in Revit and we have check out check in schedule task. The schedule task will check it in since the access is re-entrent in Revit
                return null;
            }

            //Prompt is the file is checked out by your or not
            //Try to resolve the error found in test machine of ADSDK-1483
            if (vaultFile.Locked)
            {
                return null;
            }

            if (vaultFile.IsCloaked)
            {
                return null;
            }

            //for ADSDK-1513, check whether the file is checked out by me
            if (!_vaultFile.IsCheckedOutByMe(vaultFile, document.PathName))
            {
                return null;
            }

            // Comparing checksums decides whether the local file differs from the vault version.
            // When they are equal, saveSuccedd stays false and the check-out is undone.
            long savedFileCheckSum = _fileSystem.GetFileCheckSum(document.PathName);
            long vaultFileCheckSum = _vaultFile.GetVaultFileVersionChecksum(vaultFile.FileVersion);

            bool saveSuccedd = false;
            if (savedFileCheckSum != vaultFileCheckSum)
            {
                if (keepSlient)
                {
                    saveSuccedd = true;
                }
                else
                {
                    string confirmMessage = string.Format(Resources.Resources.QuestionSaveFileInVault, vaultFile.Name);
                    ButtonConfiguration btnConfig = ButtonConfiguration.YesNoCancel;
                    // When the close cannot be cancelled, changes are always kept for saving and
                    // the user is not prompted.
                    if (!cancelable)
                    {
                        saveSuccedd = true;
                    }
                    else
                    {

                        DialogResult decision = _vdf.ShowMessage(confirmMessage, Resources.Resources.IDS_WARNING_CAPTION, btnConfig);

                        // Answering No leaves saveSuccedd false, so the check-out is undone and
                        // local changes are not sent to the vault.
                        if (decision == DialogResult.Yes)
                        {
                            saveSuccedd = true;
                        }
                        else if (decision == DialogResult.Cancel)
                        {
                            isCancel = true;
                            return null;
                        }
                    }
                }
            }

            if (!saveSuccedd)
            {
                this.UndoCheckOutHostAndSomeLinks(vaultFile);
                // After the undo, the local file is made read-only to show it is no longer checked
                // out.
                this._fileSystem.SetFileReadonly(document.PathName, true);
                return null;
            }

            return _commonFileSaveHelper.GetRootDocumentInfo(document, false, true, null);
        }

        public void UndoCheckOutHostAndSomeLinks(File file)
        {
            this.UndoCheckOut(file);
            this.UndoCheckOutDWFandIFCLinks(file);
        }


        /// <summary>
        /// Returns true only when the vault save succeeds. On failure, if the file is still checked
        /// out by this user, the check-out is undone, and the file is made read-only unless it is
        /// workshared.
        /// </summary>
        public bool SaveToVaultAsClosed(RootDocumentInfo rootDocumentInfo)
        {
            if (_commonFileSaveHelper.SaveFileToVault(rootDocumentInfo) == null)
            {
                File file = _vaultFile.GetVaultFileByLocalFilePath(rootDocumentInfo.RevitFilePath);
                if (file == null)
                {
                    return false;
                }
                if (file.Locked)
                {
                    return false;
                }

                if (file.IsCloaked)
                {
                    return false;
                }

                //for ADSDK-1513, check whether the file is checked out by me
                if (!_vaultFile.IsCheckedOutByMe(file, rootDocumentInfo.RevitFilePath))
                {
                    return false;
                }

                this.UndoCheckOutHostAndSomeLinks(file);
                
                //don't need to change read only property for workshared file.
                if (!rootDocumentInfo.IsWorkShared)
                {
                    this._fileSystem.SetFileReadonly(rootDocumentInfo.RevitFilePath, true);
                }
            
                return false;
            }

            //don't need to change read only property for workshared file.
            if (!rootDocumentInfo.IsWorkShared)
            {
                _fileSystem.SetFileReadonly(rootDocumentInfo.RevitFilePath, true);
            }

            return true;
        }

        /// <summary>
        /// Undo the check out when the file is checked out by the current user.
        /// </summary>
        private void UndoCheckOut(File file)
        {
            // An empty path is passed here, unlike the path-specific checks elsewhere in this
            // class.
            if (this._vaultFile.IsCheckedOutByMe(file, string.Empty))
            {
                this._vaultFile.UndoCheckOut(file, string.Empty);
            }
        }

        /// <summary>
        /// For DWF and IFC files, we need to undo check out it instead of checkin.
        /// </summary>
        private void UndoCheckOutDWFandIFCLinks(File file)
        {
            // Dependencies of the file's version are scanned, and only DWF links, IFC links and
            // IFC shared-parameter files have their check-out undone.
            var childFileInfoArray = ClassFactory.Resolve<IFileRetrieveInfoCreator>().GetAllRelatedFiles(file.FileVersion, false, true);

            foreach (FileVersion.Dependency fileinfo in childFileInfoArray)
            {
                if (_revitApp.IsDWFLink(fileinfo.Child.Name) || _revitApp.IsIFCLink(fileinfo.Child.Name) || _revitApp.IsIFCSharedParametersFile(fileinfo.Child.Name))
                {
                    UndoCheckOut(fileinfo.Child.File);
                }
            }
        }

    }
}
