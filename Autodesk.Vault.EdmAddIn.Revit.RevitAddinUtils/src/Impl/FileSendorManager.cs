/*
 * Uploads one local file into a given vault folder by picking one of two IFileSendor
 * implementations. SendFile builds the target vault path from the folder's full name and the local
 * file name, then looks that path up. If no vault file is there, the work goes to the "FileSendor"
 * implementation; if one is found, it goes to "UpdatedFileSendor". Either way the sendor receives
 * a FileSendorContext describing the file.
 */
using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl.FileSendors;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    [ActiveClass(typeof(IFileSendorManager))]
    public class FileSendorManager:IFileSendorManager
    {
        private IFileSystem _fileSystem;
        private IVaultPath _vaultPath;
        private IFileSendor _newFileSendor;
        private IFileSendor _updatedFileSendor;

        public FileSendorManager(IFileSystem fileSystem, IVaultPath vaultPath)
        {
            _fileSystem = fileSystem;
            _vaultPath = vaultPath;
        }

        public global::Connectivity.Services.Document.File SendFile(global::Connectivity.Services.Document.Folder vaultFolder
    , string localFilePath
    , List<global::Connectivity.Services.Document.FileVersion.Dependency> dependencies
    , DwfGenerateOption dwfGenerateOption, string checkOutComments
    , string checkInComments, System.Func<bool> checkForCancelOperation)
        {
            string vaultPath = _vaultPath.GetVaultPath(vaultFolder.FullName, _fileSystem.GetFileName(localFilePath));
            global::Connectivity.Services.Document.File vaultFile = _vaultPath.GetVaultFileByVaultPath(vaultPath);
            // The chosen sendor is cached on this instance, so the next line replaces any cancel
            // callback that an earlier SendFile call left on the same object.
            IFileSendor fileSendor = _SelectFileSendor(vaultFile);
            fileSendor.CheckForCancelOperation = checkForCancelOperation;
            FileSendorContext fileSendorContext = new FileSendorContext(vaultFolder, localFilePath, dependencies);
            // VaultFile is null exactly when IsNewFile is true, so the sendor gets the lookup
            // result without querying the vault again.
            fileSendorContext.IsNewFile = vaultFile == null;
            fileSendorContext.VaultFile = vaultFile;
            return fileSendor.Send(fileSendorContext, dwfGenerateOption, checkOutComments, checkInComments);
        }

        /// <summary>
        /// Resolves each implementation from ClassFactory at most once per manager, on first need,
        /// and returns the cached object on later calls.
        /// </summary>
        private IFileSendor _SelectFileSendor(global::Connectivity.Services.Document.File file)
        {
            if (file == null)
            {
                if (_newFileSendor == null)
                {
                    _newFileSendor = ClassFactory.Resolve<IFileSendor>("FileSendor");
                }
                return _newFileSendor;
            }
            else
            {
                if (_updatedFileSendor == null)
                {
                    _updatedFileSendor = ClassFactory.Resolve<IFileSendor>("UpdatedFileSendor");
                }
                return _updatedFileSendor;
            }
        }
    }
}
