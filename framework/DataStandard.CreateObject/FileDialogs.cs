namespace CreateObject.Dialogs.FileDialogs
{
    /// <summary>The dialog that creates a file in a folder; a script fills and shows it.</summary>
    public class CreateFileDialog
    {
        public CreateFileDialog(long parentFolderId)
        {
            ParentFolderId = parentFolderId;
        }

        public long ParentFolderId { get; private set; }
    }

    /// <summary>The dialog that edits a file's properties; the parent folder may be unknown.</summary>
    public class EditFileDialog
    {
        public EditFileDialog(long? parentFolderId, long masterId)
        {
            ParentFolderId = parentFolderId;
            MasterId = masterId;
        }

        public long? ParentFolderId { get; private set; }
        public long MasterId { get; private set; }
    }
}
