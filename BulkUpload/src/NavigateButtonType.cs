namespace BulkUpload
{
    /// <summary>
    /// Determined by type of navigation button.
    /// </summary>
    public enum NavigateButtonType
    {
        /// <summary>
        /// The values start at 1, so a default of 0 matches no button.
        /// </summary>
        Previous = 1,
        Next = 2,
        Cancel = 3,
    }
}
