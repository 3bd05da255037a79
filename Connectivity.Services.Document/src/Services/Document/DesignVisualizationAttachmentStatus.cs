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
        /// <summary> A visualization the user made or declared good; the server does not keep it up to date. </summary>
        UserGenerated = UserVerified,
        /// <summary> A visualization the server made and keeps in step. </summary>
        SystemGenerated = Synchronized,
    }
}
