using System;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.User.ViewModel;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.User.Admin
{
    /// <summary> The administration page for users: the vault's users, each with its roles. </summary>
    public partial class UserManagementAdminPage : XtraUserControl
    {
        private readonly ListView m_users = new ListView { Name = "m_users", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public UserManagementAdminPage()
        {
            Text = "Users";
            m_users.Columns.Add("User Name", 200);
            m_users.Columns.Add("Roles", 300);
            Controls.Add(m_users);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            AdminViewModel viewModel = new AdminViewModel();
            foreach (Connectivity.Request.Vault.Currency.User user in viewModel.GetAllUsers())
                m_users.Items.Add(new ListViewItem(new[] { user.Name, string.Join(", ", viewModel.GetRoleNames(user.Id)) }));
        }
    }
}
