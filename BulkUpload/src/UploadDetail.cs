namespace BulkUpload
{
    /// <summary>
    /// Represents the data needed to populate a row in the upload result gridview.
    /// </summary>
    public struct UploadDetail
    {
        /// <summary>
        /// Upload result status icon.
        /// </summary>
        public string UploadStatusIcon;

        /// <summary>
        /// Upload result status message.
        /// </summary>
        public string UploadStatusMessage;

        /// <summary>
        /// File type icon. 
        /// </summary>
        public string FileIcon;

        /// <summary>
        /// File name.
        /// </summary>
        public string FileName;

        /// <summary>
        /// Indentation flag of the row.
        /// </summary>        
        public readonly bool Indentation;

        /// <summary>
        /// Vault path of the file.
        /// </summary>
        public string VaultPath;
    }
}
