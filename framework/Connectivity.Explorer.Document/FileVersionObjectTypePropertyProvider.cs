namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The property set of file versions (the rows of the uses and where-used trees): the
    /// server's file property definitions; the folder view data tells which folder each row is
    /// shown in.
    /// </summary>
    public class FileVersionObjectTypePropertyProvider : EntityClassPropertyProvider
    {
        public FileVersionObjectTypePropertyProvider(string name, FolderViewData folderViewData)
            : base(name, typeof(FileVersionExplorerObject), "FILE")
        {
            FolderViewData = folderViewData;
        }

        public FolderViewData FolderViewData { get; private set; }

        /// <summary> Whether the vault status column (checked out, out of date, ...) is offered. </summary>
        public bool AllowVaultStatus { get; set; }
    }
}
