namespace Connectivity.Services.Document
{
    /// <summary>Whether a file's design visualization is up to date; the values are the server's.</summary>
    public enum DesignVisualizationAttachmentStatus
    {
        NoAttachment = 0,
        Synchronized = 1,
        NotSynchronized = 2,
        UserVerified = 3,
        Legacy = 4,
        AttachmentsUpToDate = Synchronized,
        AttachmentNotFull = 5,
    }
}
