namespace BulkUpload
{
    /// <summary>
    /// Delegate for initializing a wizard control.
    /// </summary>
    public delegate void InitControlHandler(WizardControl wizardControl);
}
