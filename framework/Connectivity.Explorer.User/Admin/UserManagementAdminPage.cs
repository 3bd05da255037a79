using DevExpress.XtraEditors;

namespace Connectivity.Explorer.User.Admin
{
    /// <summary> The administration page for users; registered by type, its contents belong to the administration dialog. </summary>
    public partial class UserManagementAdminPage : XtraUserControl
    {
        public UserManagementAdminPage()
        {
            Text = "Users";
        }
    }
}
