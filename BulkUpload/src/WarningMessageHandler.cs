namespace BulkUpload
{
    using System.Windows.Forms;

    /// <summary>
    /// Determined by type of warning message method
    /// </summary>
    public delegate DialogResult WarningMessageHandler(Control container, string message, string caption);
}
