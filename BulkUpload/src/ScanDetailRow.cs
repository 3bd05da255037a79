namespace BulkUpload
{
    /// <summary>
    /// Represents the data needed to populate a row in the scan result gridview.
    /// </summary>
    public struct ScanDetailRow
    {
        /// <summary>
        /// Scan result file status icon 1.
        /// </summary>
        public string StatusIcon1;

        /// <summary>
        /// Scan result file status message 1.
        /// </summary>
        public string StatusMessage1;

        /// <summary>
        /// Scan result file status icon 2.
        /// </summary>
        public string StatusIcon2;

        /// <summary>
        /// Scan result file status message 2.
        /// </summary>
        public string StatusMessage2;

        /// <summary>
        /// File type icon. 
        /// </summary>
        public string FileIcon;

        /// <summary>
        /// Scan result file name.
        /// </summary>
        public string FileName;

        /// <summary>
        /// Scan result file source path.
        /// </summary>
        public string Location;
    }
}
