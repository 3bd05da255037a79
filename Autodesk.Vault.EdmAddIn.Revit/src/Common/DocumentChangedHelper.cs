/*
 * Decides whether the vault file behind an open Revit document may be checked out, and performs
 * the checkout. CanCheckOutDocumentFile looks up the vault file from the document path and rejects
 * workshared, unsaved, unknown or historical documents. It asks for confirmation on read-only
 * files, then defers to CanCheckOutFile for the lock, cloak and ownership checks, and its out file
 * is what CheckOutDocumentFile expects. CheckOutFile clears the local read-only flag first and
 * sets it again if the vault checkout throws.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.Utils;


namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
#region New File Helper
    [ActiveClassAttribute(typeof(IDocumentChangedHelper))]

    public class DocumentChangedHelper : IDocumentChangedHelper
    {
        private IVaultMapping _vaultMapping;
        private IVaultPath _vaultPath;
        private IVaultFolder _vaultFolder;
        private IVaultFile _vaultFile;
        private IFileSystem _fileSystem;
        private IVDF _vdf;

        public DocumentChangedHelper(IVaultMapping vaultMapping
                             , IVaultPath vaultPath
                             , IFileSystem fileSystem
                             , IVDF vdf
                             , IVaultFolder vaultFolder
                             , IVaultFile vaultFile)
        {
            _vaultMapping = vaultMapping;
            _vaultPath = vaultPath;
            _fileSystem = fileSystem;
            _vdf = vdf;
            _vaultFolder = vaultFolder;
            _vaultFile = vaultFile;
        }

        /// <summary>
        /// The out file is set as soon as the vault lookup runs, so a false result can still come
        /// with a non-null file, for example for a historical version.
        /// </summary>
        public bool CanCheckOutDocumentFile(Autodesk.Revit.DB.Document document, out File file)
        {
            file = null;
            if (document == null)
            {
                return false;
            }

            if (document.IsWorkshared)
            {
                //workshared
                return false;
            }

            string filePath = document.PathName;
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            file = _vaultFile.GetVaultFileByLocalFilePath(document.PathName);
            if (file == null) //temporary file, will be prompt to save in Revit in document opening
            {
                return false;
            }

            VaultFileMatchState fileMatchState = _vaultFile.GetVaultFileMatchState(filePath, file, false);

            // Latest and NoMatched are treated the same: a read-only local file needs a Yes to go
            // on. Historical and any other state refuse without a prompt.
            switch (fileMatchState)
            {
                case VaultFileMatchState.Historical:
                    return false;
                case VaultFileMatchState.Latest:
                    if (document.IsReadOnlyFile)
                    {
                        if (this._vdf.ShowMessage(Resources.Resources.QCheckingOutReadonlyFile, Resources.Resources.IDS_WARNING_CAPTION, ButtonConfiguration.YesNo) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                    break;
                case VaultFileMatchState.NoMatched:
                    if (document.IsReadOnlyFile)
                    {
                        if (this._vdf.ShowMessage(Resources.Resources.QCheckingOutReadonlyFile, Resources.Resources.IDS_WARNING_CAPTION, ButtonConfiguration.YesNo) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                    break;
                default:
                    return false;
            }

            // Double check we are allowed to check this out (to prevent a suicide read-only checkin).
            return this.CanCheckOutFile(file, false, document.PathName);
        }

        /// <summary>
        /// Expects the file from CanCheckOutDocumentFile and uses the document path as the local
        /// checkout target.
        /// </summary>
        public void CheckOutDocumentFile(Autodesk.Revit.DB.Document document, File file )
        {
            string checkoutPath = document.PathName;
            this.CheckOutFile(file, checkoutPath);
        }

        /// <summary>
        /// Common checkout code to perform checks. This is also used by the check in check out helpers to determine
        /// if a file shoudl be checked out. For this reason we also pass a silent flag so they can't be spammed with messages.
        /// </summary>
        public bool CanCheckOutFile(File file, bool isSlientCheck, string localFilePath)
        {
            // Checks run in the order locked, cloaked, checked out, and the first failing check
            // decides. With isSlientCheck true, the method returns false without a message. A file
            // already checked out by the current user passes only if IsCheckedOutByMe accepts the
            // local path.
            if (file == null)
            {
                return false;
            }

            //See if file is locked or not and prompt the user.
            if (file.Locked)
            {
                if (isSlientCheck)
                {
                    return false;
                }
                _vdf.ShowMessage(Resources.Resources.CanNotCheckOutLocked, Resources.Resources.IDS_WARNING_CAPTION, ButtonConfiguration.OK);
               
                return false;
            }

            if (file.IsCloaked)
            {
                if (isSlientCheck)
                {
                    return false;
                }
                _vdf.ShowMessage(Resources.Resources.CanNotCheckOutNoAccess, Resources.Resources.IDS_WARNING_CAPTION, ButtonConfiguration.OK);
               
                return false;
            }

            if (file.CheckedOut)
            {
                // The checkout owner is compared with the user id of the connection held by the
                // VaultConnectionMgr singleton.
                if (file.CheckedOutUserId != VaultConnectionMgr.Instance.VaultConnection.UserID)
                {
                    if (isSlientCheck)
                    {
                        return false;
                    }

                    _vdf.ShowMessage(Resources.Resources.CanNotCheckOutCheckOutByOthers, Resources.Resources.IDS_WARNING_CAPTION, ButtonConfiguration.OK);
                    return false;
                }
                else
                {
                    var appPreferences = ClassFactory.Resolve<IAppPreferences>();
                    if (!_vaultFile.IsCheckedOutByMe(file, localFilePath))
                    {
                        if (isSlientCheck)
                        {
                            return false;
                        }

                        _vdf.ShowMessage(Resources.Resources.CanNotCheckOutYouCheckedOutDiffPC, Resources.Resources.IDS_WARNING_CAPTION, ButtonConfiguration.OK);
                        return false;
                    }
                }
            }

            return true;
        }

        public void CheckOutFile(File file , string checkoutPath)
        {
            //Remove the read only attribute of the local file first
            _fileSystem.SetFileReadonly(checkoutPath, false);

            // The read-only flag is already cleared, so a null or already checked-out file leaves
            // the local file writable.
            if (file == null)
            {
                return;
            }

            if (file.CheckedOut)
            {
                return;
            }
            // The parent vault folder is derived from the file's vault path, because the checkout
            // call takes the folder.
            string vaultPath = _vaultPath.GetVaultPath(file);
            string vaultFolderPath = _vaultPath.GetVaultFolderPath(vaultPath);
            Folder vaultFolder = _vaultFolder.GetFolder(vaultFolderPath);
            try
            {
                string checkedOutComment = string.Empty;
                // If the user name cannot be read, the checkout comment falls back to an empty
                // string instead of stopping the checkout.
                try
                {
                    string userName = VaultConnectionMgr.Instance.VaultConnection.UserName;
                    checkedOutComment = string.Format(Resources.Resources.CheckedOutByRevit, userName);
                }
                catch
                {
                    checkedOutComment = string.Empty;
                }

                // Checks out the latest version to checkoutPath, recorded under this machine's
                // name.
                _vaultFile.CheckOutLastVersionFile(vaultFolder, file, Environment.MachineName, checkoutPath, checkedOutComment, null, false);
            }
            catch (Exception ex)
            {
                // On failure the error is shown and the local file is made read-only again,
                // undoing the change made at the start.
                _vdf.ShowError(ex, string.Empty);
                _fileSystem.SetFileReadonly(checkoutPath, true);
            }
        }
    }
#endregion
}
