namespace CreateObject.Dialogs.FolderDialogs
{
    /// <summary>The dialog that creates a folder in a folder.</summary>
    public class CreateFolderDialog
    {
        public CreateFolderDialog(long parentFolderId)
        {
            ParentFolderId = parentFolderId;
        }

        public long ParentFolderId { get; private set; }
    }

    /// <summary>The dialog that edits a folder's properties; the parent folder may be unknown.</summary>
    public class EditFolderDialog
    {
        public EditFolderDialog(long? parentFolderId, long folderId)
        {
            ParentFolderId = parentFolderId;
            FolderId = folderId;
        }

        public long? ParentFolderId { get; private set; }
        public long FolderId { get; private set; }
    }
}
