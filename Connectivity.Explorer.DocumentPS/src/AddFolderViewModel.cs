using Connectivity.Request.DocumentPS.Requests.Folder;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Common;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// View model for adding a folder that supports assigning a category.
    /// </summary>
    internal class AddFolderViewModel : Connectivity.Explorer.Document.ViewModel.AddFolder
    {
        public AddFolderViewModel(Explorer.Document.DocFolder parentFolder, Explorer.Document.ViewModel.FolderTypeToCreate createType)
            : base(parentFolder, createType)
        {
        }

        /// <summary>
        /// Returning true enables category selection when adding a folder.
        /// </summary>
        public override bool SupportsCategories => true;

        /// <summary>
        /// Gets or sets the category to set on the new folder.
        /// </summary>
        public EntityCategory Category { get; set; }

        /// <summary>
        /// This function creates the new folder based on user input
        /// </summary>
        public override Explorer.Document.DocFolder CreateNewFolder(string newFolderName)
        {
            // The last argument is true only when a link is being created rather than a folder.
            AddFolderWithCategory cmd = new AddFolderWithCategory(Application.VaultBase.ConnectionManager.Instance.Connection, m_parentDocFolder.Folder, Category, newFolderName, m_createType == Explorer.Document.ViewModel.FolderTypeToCreate.Link);
            // The request runs synchronously, so its Result is available on the next line.
            RequestRuntimeManager.Instance.RequestExecutor.Execute(cmd);
            m_newDocFolder = new Explorer.Document.DocFolder(cmd.Result);
            return m_newDocFolder;
        }
    }
}
