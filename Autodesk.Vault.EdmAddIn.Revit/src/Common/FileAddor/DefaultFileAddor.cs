using Autodesk.DataManagement.Client.Framework;
using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Common.FileAddor
{
    /// <summary>
    /// Define logic for save a model in a normal way.
    /// </summary>
    public class DefaultFileAddor : IFileAddor
    {
        IFileAddorManager _addFileAddorManager;
        ILogger _logger;
        IFileSystem _fileSystem;
        IVaultFolder _vaultFolder;
        IUserDialog _userDialog;
        IRevitDoc _revitDoc;
        IFileSendorManager _fileSendorManager;
        IAppPreferences _appPreferences;

        public DefaultFileAddor(IFileAddorManager addFileAddorManager, ILogger logger
            , IFileSystem fileSystem, IVaultFolder vaultFolder, IUserDialog userDialog
            , IRevitDoc revitDoc, IFileSendorManager fileSendorManager, IAppPreferences appPreference)
        {
            _addFileAddorManager = addFileAddorManager;
            _logger = logger;
            _fileSystem = fileSystem;
            _vaultFolder = vaultFolder;
            _userDialog = userDialog;
            _revitDoc = revitDoc;
            _fileSendorManager = fileSendorManager;
            _appPreferences = appPreference;
}

        public int GetAddorPriority()
        {
            return 0;
        }

        public string GetFileAddorName()
        {
           return "DefaultFileAddor";
        }
        /// <summary>
        /// Add current model to vault.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public File AddFile(Document document)
        {
            // Priority 0 is the lowest among the addors here, so this one is the fallback when
            // nothing else applies.
            if (null == document)
                return null;

            // This holds the preference value unless the folder picker below supplies its own
            // option.
            var dwfGenStatus = _appPreferences.VisualizationAttachmentStatus;
            string currentFileName = document.PathName;

            // find folder in vault by current file's folder.
            var parentFolderForCheckIn = _vaultFolder.GetVaultFolderByLocalFilePath(currentFileName, true);

            // did not find corresponding folder, show vault folder picker.
            if (null == parentFolderForCheckIn)
            {
                // ask for select from an existing folder or create a new folder.
                var ret = _userDialog.ShowVaultFolderPickupDialog(currentFileName);

                // go ahead saving logic
                if (null != ret)
                {
                    // A folder chosen in the picker also brings its own visualization option,
                    // which replaces the stored preference for this add only.
                    parentFolderForCheckIn = ret.Folder;
                    dwfGenStatus = ret.DwfGenerateOption;
                }
            }

            // transaction canceled.
            if (null == parentFolderForCheckIn)
                return null;

            // Dependencies are read from the document's saved path, so they reflect the file on
            // disk rather than any unsaved changes.
            var dependencyList = _revitDoc.GetRevitFileDependency(currentFileName);

            // The document file is sent in place, with no temp copy, unlike the share-path addor.
            return _fileSendorManager.SendFile(parentFolderForCheckIn
                , currentFileName
                , dependencyList
                , dwfGenStatus
                , Resources.Resources.CheckedOutFromAddOperation
                , Resources.Resources.CheckedInFromAddOperation
                , null);
        }
        /// <summary>
        /// This addor is the default one and can be used for any doc file.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public bool IsSupport(Document document)
        {
            // A null document is the only case this addor rejects; that keeps it usable as the
            // universal fallback.
            if (null == document)
                return false;

            // just any doc file can be applied by this file addor.
            // treated as default file addor.
            return true;
        }
    }
}
