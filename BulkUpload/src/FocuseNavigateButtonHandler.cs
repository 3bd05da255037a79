namespace BulkUpload
{
    /// <summary>
    /// Delegate for FocuseNavigateButtonHandler.
    /// </summary>
    public delegate void FocuseNavigateButtonHandler(WizardForm container);
}
