namespace BulkUpload
{
    /// <summary>
    /// Determined by type of set ProgressControlPosition method.
    /// </summary>
    public delegate void SetProgressControlPositionHandler(WizardControl container, ProgressExControl progressExControl,
                                                           int pos);
}
