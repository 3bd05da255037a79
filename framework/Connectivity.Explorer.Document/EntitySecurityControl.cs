/*
 * Lists an entity's access control entries, one row per entry with the user or group id and its
 * permissions. The list is emptied and refilled from the view model on each load, and stays empty
 * when no view model is set.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document
{
    /// <summary> An entity's security: each user or group of its own list with its permissions, listed when the control loads. </summary>
    public class EntitySecurityControl : UserControl
    {
        private readonly ListView m_aceList = new ListView { Name = "m_aceList", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        protected IEntitySecurityProperties m_viewModel;

        public EntitySecurityControl()
        {
            m_aceList.Columns.Add("User or group", 160);
            m_aceList.Columns.Add("Permissions", 300);
            Controls.Add(m_aceList);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_aceList.Items.Clear();
            if (m_viewModel == null)
                return;
            foreach (Ace ace in m_viewModel.EntityACL)
            {
                // Each permission is written as its id followed by + when granted or - when not,
                // joined by commas: ids A granted and B not give "A+, B-".
                string permissions = string.Join(", ", ace.AccessPermissions.Select(p => p.Id + (p.Value ? "+" : "-")));
                m_aceList.Items.Add(new ListViewItem(new[] { ace.GroupUserId.ToString(), permissions }));
            }
        }
    }
}
