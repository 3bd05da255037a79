using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary> The kind of folder the create-folder dialog makes. </summary>
    public enum FolderTypeToCreate
    {
        Normal,
        Library,
        Link
    }

    /// <summary>
    /// The create-folder dialog's model: the parent folder, the kind of folder to make, and the
    /// folder made.
    /// </summary>
    public class AddFolder
    {
        protected DocFolder m_parentDocFolder;
        protected FolderTypeToCreate m_createType;
        protected DocFolder m_newDocFolder;

        public AddFolder(DocFolder parentFolder, FolderTypeToCreate createType)
        {
            m_parentDocFolder = parentFolder;
            m_createType = createType;
        }

        public DocFolder ParentFolder
        {
            get { return m_parentDocFolder; }
        }

        public FolderTypeToCreate CreateType
        {
            get { return m_createType; }
        }

        /// <summary> The folder made by the last <see cref="CreateNewFolder"/>. </summary>
        public DocFolder NewFolder
        {
            get { return m_newDocFolder; }
        }

        /// <summary> Whether the dialog offers a category for the new folder. </summary>
        public virtual bool SupportsCategories
        {
            get { return false; }
        }

        /// <summary> Adds the folder under the parent; a library folder for the library kind. </summary>
        public virtual DocFolder CreateNewFolder(string newFolderName)
        {
            m_newDocFolder = new DocFolder(VaultUtils.Connection.WebServiceManager.DocumentService.AddFolder(
                newFolderName, m_parentDocFolder.Folder.Id, m_createType == FolderTypeToCreate.Library));
            return m_newDocFolder;
        }

        /// <summary> The document folder a navigation selection holds, or null. </summary>
        public static DocFolder GetSelectedDocFolder(ExplorerSelectionSet selectionSet)
        {
            if (selectionSet == null)
                return null;
            foreach (object selected in selectionSet.Objects)
            {
                DocFolder folder = selected as DocFolder;
                if (folder != null)
                    return folder;
            }
            return null;
        }
    }
}
