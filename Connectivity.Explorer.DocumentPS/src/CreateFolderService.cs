using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Services;
using Connectivity.Explorer.Document.ViewModel;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// The create-folder dialogs of the explorer ask for a category too: their model is the
    /// document features' folder model, which creates the folder with the chosen category.
    /// </summary>
    internal class CreateFolderService : ICreateFolderService
    {
        public AddFolder CreateAddFolder(DocFolder parentFolder, FolderTypeToCreate createType)
        {
            return new AddFolderViewModel(parentFolder, createType);
        }
    }
}
