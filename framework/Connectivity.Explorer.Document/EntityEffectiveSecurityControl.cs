using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document
{
    /// <summary> A page of an entity's properties dialog; false keeps it out of the dialog. </summary>
    public interface IEntityProperty
    {
        bool Visible { get; }
    }

    /// <summary>
    /// The security in force for an entity: each user or group of the list in force (the override
    /// list in override mode, else the entity's own) with its permissions.
    /// </summary>
    public class EntityEffectiveSecurityControl : TabPageControl, IEntityProperty
    {
        private readonly ListView m_aceList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private IEntitySecurityProperties m_viewModel;

        public EntityEffectiveSecurityControl()
        {
            m_aceList.Columns.Add("User or group", 160);
            m_aceList.Columns.Add("Permissions", 300);
            Controls.Add(m_aceList);
        }

        public override string Label
        {
            get { return "Effective Security"; }
        }

        public override void InitializeControl(object viewModel)
        {
            m_viewModel = viewModel as IEntitySecurityProperties;
            UpdateEffectiveSecurity();
        }

        /// <summary> Shown for entities whose security has a mode (own or override list). </summary>
        bool IEntityProperty.Visible
        {
            get { return m_viewModel != null && m_viewModel.SupportsSecurityMode; }
        }

        /// <summary> Lists the entries of the list in force as the view model holds it now. </summary>
        public void UpdateEffectiveSecurity()
        {
            m_aceList.Items.Clear();
            if (m_viewModel == null)
                return;
            foreach (Ace ace in m_viewModel.EffectiveACL)
            {
                string permissions = string.Join(", ", ace.AccessPermissions.Select(p => p.Id + (p.Value ? "+" : "-")));
                m_aceList.Items.Add(new ListViewItem(new[] { ace.GroupUserId.ToString(), permissions }));
            }
        }
    }
}
