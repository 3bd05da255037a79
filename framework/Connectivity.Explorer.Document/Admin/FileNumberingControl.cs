using Connectivity.Explorer.Admin;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.Document.Admin
{
    /// <summary> A settings control of an administration page, registered by type; its settings belong to the administration dialog. </summary>
    public partial class FileNumberingControl : XtraUserControl, IAdminInitializer
    {
        /// <summary> Nothing to load ahead of the dialog; the page goes on with the next panel. </summary>
        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            return true;
        }
    }
}
