using DevExpress.XtraEditors;

namespace Connectivity.Explorer.Product.Admin
{
    /// <summary> A settings control of an administration page, registered by type; its settings belong to the administration dialog. </summary>
    public class DuplicateSearchConfigrationControl : XtraUserControl
    {
    }
}
