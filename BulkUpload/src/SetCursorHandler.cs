using System.Windows.Forms;

namespace BulkUpload
{
    /// <summary>
    /// Determined by type of set Cursor method.
    /// </summary>
    public delegate void SetCursorHandler(WizardControl container);
}
