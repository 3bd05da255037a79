namespace Connectivity.Services.Item
{
    /// <summary> An attachment of an item: the file version, and whether it stays on that version. </summary>
    public class PinnedAttachment
    {
        public PinnedAttachment(long fileIterationId, bool isPinned)
        {
            FileIterationId = fileIterationId;
            IsPinned = isPinned;
        }

        public long FileIterationId { get; private set; }

        public bool IsPinned { get; private set; }
    }
}
