namespace BulkUpload.Upload
{
    /// <summary>
    /// Result of uploading a file.
    /// </summary>
    public enum FileUploadResult
    {
        /// <summary>
        /// Result code for identical file.
        /// </summary>
        FileIdentical,

        /// <summary>
        /// Result code for upload successful.
        /// </summary>
        UploadSuccessful,

        /// <summary>
        /// Result code for circural updated successful.
        /// </summary>
        CircuralUpdatedSuccessful,

        /// <summary>
        /// Result code for server Error.
        /// </summary>
        ServerError,

        /// <summary>
        /// Result code for file already there.
        /// </summary>
        AlreadyInVault,

        /// <summary>
        /// Indicates that there is an upload conflict that the user must resolve.
        /// </summary>
        VaultVersionConflict,

        /// <summary>
        /// Indicates that an invalid parent file tried to upload. 
        /// </summary>
        ChildCannotCheckIn,

        /// <summary>
        /// Result code for generic Error.
        /// </summary>
        GenericError,

        /// <summary>
        /// Result code for unknown result.
        /// </summary>
        UnknownResult,

        /// <summary>
        /// Result code for file not found Error.
        /// </summary>
        FileNotFoundError,

        /// <summary>
        /// Result code for file in progress.
        /// </summary>
        InProgress,
    }
}
