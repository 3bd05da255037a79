namespace BulkUpload
{
    using System.Windows.Forms;

    /// <summary>
    /// Delegate for ErrorMessageHandler.
    /// </summary>
    public delegate void ErrorMessageHandler(Control container, string message, string caption);
}
