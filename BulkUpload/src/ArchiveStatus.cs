namespace BulkUpload
{
    /// <summary>
    /// Status of file after archiving has occurred.
    /// </summary>
    public enum ArchiveStatus
    {
        /// <summary>
        /// No archiving attempted 
        /// </summary>
        Unknown,

        /// <summary>
        /// Archived successful
        /// </summary>
        Archived,

        /// <summary>
        /// Error reading the file
        /// </summary>
        SourceReadingError,

        /// <summary>
        /// Error writing the file to an archive location
        /// </summary>
        WritingError,

        /// <summary>
        /// Error removing the file from its original location
        /// </summary>
        DeletingError,
    };
}
