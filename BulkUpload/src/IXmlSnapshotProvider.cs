namespace BulkUpload
{
    /// <summary>
    /// Saves UI state into a SnapshotBucket, tagged with a format version.
    /// </summary>
    public interface IXmlSnapshotProvider
    {
        /// <summary>
        ///   Take an application specific snapshot of the UI, and save the information in the provided SnapshotBucket object.
        /// </summary>
        /// <param name="bucket"> </param>
        void TakeSnapshot(SnapshotBucket bucket);

        /// <summary>
        ///   Version of the snapshot format.
        /// </summary>
        string SnapshotVersion { get; }
    }
}
