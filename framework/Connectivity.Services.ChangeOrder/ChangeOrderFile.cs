namespace Connectivity.Services.ChangeOrder
{
    /// <summary>A change order that holds a file, for the file's "where used in change orders" tab.</summary>
    public class ChangeOrderFile
    {
        public ChangeOrderFile(ChangeOrder changeOrder, long fileMasterId, long fileVersionId, bool isAttachment)
        {
            ChangeOrder = changeOrder;
            FileMasterId = fileMasterId;
            FileVersionId = fileVersionId;
            IsAttachment = isAttachment;
        }

        public ChangeOrder ChangeOrder { get; private set; }
        public long FileMasterId { get; private set; }
        /// <summary>The file's latest version.</summary>
        public long FileVersionId { get; private set; }
        public bool IsAttachment { get; private set; }
    }
}
