namespace BulkUpload
{
    /// <summary>
    /// Delegate for EnableButton.
    /// </summary>
    public delegate void EnableButtonHandler(WizardControl container, bool isEnabled);
}
