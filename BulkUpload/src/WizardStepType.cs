namespace BulkUpload
{
    /// <summary>
    /// Wizard pages in display order; the numbering starts at 1, so a default of 0 is not a valid
    /// step, and the order between values may be relied on when comparing steps.
    /// </summary>
    public enum WizardStepType
    {
        /// <summary>
        /// Start form.
        /// </summary>
        Start = 1,

        /// <summary>
        /// Welcome form.
        /// </summary>
        Welcome = 2,

        /// <summary>
        /// Gather Data form.
        /// </summary>
        GatherData = 3,

        /// <summary>
        /// Data Scan Report Fix form.
        /// </summary>
        DataScanReportFix = 4, // Contained report and fix

        /// <summary>
        /// Define vault structure form.
        /// </summary>
        VaultStructure = 5,

        /// <summary>
        /// Data Subset Setting form.
        /// </summary>
        DataSubSetting = 6,

        /// <summary>
        /// Final Validation form.
        /// </summary>
        FinalValidation = 7,

        /// <summary>
        /// Upload form.
        /// </summary>
        Upload = 8,
    }
}
