namespace BulkUpload
{
    using System.Windows.Forms;

    /// <summary>
    /// Determined by type of set LabelText method.
    /// </summary>
    public delegate void SetLabelTextHandler(Control container, Label label, string text);
}
