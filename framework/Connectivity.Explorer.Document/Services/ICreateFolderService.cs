using Connectivity.Explorer.Document.ViewModel;

namespace Connectivity.Explorer.Document.Services
{
    /// <summary> Makes the model of the create-folder dialog, set by a plug-in (e.g. one that gives folders categories). </summary>
    public interface ICreateFolderService
    {
        AddFolder CreateAddFolder(DocFolder parentFolder, FolderTypeToCreate createType);
    }
}
