namespace BulkUpload
{
    using System.Windows.Forms;

    /// <summary>
    /// The delegate for managing animagion of the copy file progress control.
    /// </summary>
    public delegate void CopyFileProgressAnimationHandler(PictureBox control, bool enable);
}
