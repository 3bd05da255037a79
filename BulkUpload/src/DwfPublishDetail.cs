namespace BulkUpload
{
    /// <summary>
    /// Represents the data needed to populate a row in the upload result gridview.
    /// </summary>
    public struct DwfPublishDetail
    {
        /// <summary>
        /// Upload result status icon.
        /// </summary>
        public string DwfPublishStatusIcon;

        /// <summary>
        /// Upload result status message.
        /// </summary>
        public string DwfPublishStatusMessage;

        /// <summary>
        /// File type icon. 
        /// </summary>
        public string DwfFileIcon;

        /// <summary>
        /// Path to the published DWF file.
        /// </summary>
        public string DwfFilePath;
    }
}
