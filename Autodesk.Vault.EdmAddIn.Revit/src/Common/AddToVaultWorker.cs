using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles;
using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    /// <summary>
    /// Sends the checked files of the add-files dialog to the vault: each to the target folder
    /// plus its directory's path below the root (folders made as needed), with the dialog's
    /// comment and visualization option.
    /// </summary>
    public class AddToVaultWorker
    {
        private readonly IFileSendorManager _fileSendorManager;
        private readonly ViewModel _viewModel;

        public AddToVaultWorker(IFileSendorManager fileSendorManager, ViewModel viewModel)
        {
            _fileSendorManager = fileSendorManager;
            _viewModel = viewModel;
        }

        public void DoWork()
        {
            var vaultFolder = ClassFactory.Resolve<IVaultFolder>();
            // No target is the root folder ($), as the view model shows it.
            Folder target = _viewModel.TargetLocationInVault ?? vaultFolder.GetRootFolder();
            foreach (var file in _viewModel.SelectedFiles)
            {
                string relative = _viewModel.RelativePath(file.Parent);
                Folder folder = relative.Length == 0 ? target
                    : vaultFolder.GetChildFolderByPath(target, relative, true);
                _fileSendorManager.SendFile(folder, file.FileInfo.FullName, new List<FileVersion.Dependency>(),
                    _viewModel.VisualizationAttachmentStatus, _viewModel.Comments, _viewModel.Comments, () => false);
            }
        }
    }
}
