using DevExpress.XtraEditors;

namespace Connectivity.Explorer.Product.Admin
{
    /// <summary> The administration page of custom objects, registered by type with the administration dialog. </summary>
    public class CustomObjectsAdminPage : XtraUserControl
    {
    }
}
