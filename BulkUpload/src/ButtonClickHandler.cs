using DevExpress.XtraBars;

namespace BulkUpload
{
    /// <summary>
    /// Delegate for button click.
    /// </summary>
    public delegate void ButtonClickHandler(object sender, ItemClickEventArgs e);
}
