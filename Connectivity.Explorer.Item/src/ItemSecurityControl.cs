using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The security page of the item properties dialog: whether the item's override list is in
    /// force, and the entries of that list. OK saves the change through the view model.
    /// </summary>
    public class ItemSecurityControl : TabPageControl, IItemProperty
    {
        private readonly CheckBox m_overrideCheckBox = new CheckBox { Dock = DockStyle.Top, Text = "Override security" };
        private readonly ListView m_aceList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public ItemSecurityControl()
        {
            m_aceList.Columns.Add("User or group", 160);
            m_aceList.Columns.Add("Permissions", 300);
            Controls.Add(m_aceList);
            Controls.Add(m_overrideCheckBox);
            m_overrideCheckBox.CheckedChanged += (s, e) =>
            {
                if (EntitySecurityPropertiesViewModel == null)
                    return;
                EntitySecurityPropertiesViewModel.OverrideMode = m_overrideCheckBox.Checked;
                ShowAces();
            };
        }

        /// <summary> The item's security, as the dialog's view model gives it. </summary>
        public IEntitySecurityProperties EntitySecurityPropertiesViewModel { get; private set; }

        public override string Label
        {
            get { return "Security"; }
        }

        public void InitializeControl(ViewModel.ItemProperties itemPropertiesViewModel)
        {
            EntitySecurityPropertiesViewModel = itemPropertiesViewModel.EntitySecurityProperties;
            m_overrideCheckBox.Enabled = EntitySecurityPropertiesViewModel.SupportsOverride;
            m_overrideCheckBox.Checked = EntitySecurityPropertiesViewModel.OverrideMode;
            ShowAces();
        }

        bool IItemProperty.Visible
        {
            get { return EntitySecurityPropertiesViewModel != null && EntitySecurityPropertiesViewModel.SupportsSecurityMode; }
        }

        public bool ValidateToDismiss
        {
            get { return true; }
        }

        /// <summary> Saves the security change; the file-links flag is left as it is. </summary>
        public void UpdateInformation(ref bool isOk)
        {
            EntitySecurityPropertiesViewModel.CommitChanges();
        }

        private void ShowAces()
        {
            m_aceList.Items.Clear();
            foreach (Ace ace in EntitySecurityPropertiesViewModel.EffectiveACL)
            {
                string permissions = string.Join(", ", ace.AccessPermissions.Select(p => p.Id + (p.Value ? "+" : "-")));
                m_aceList.Items.Add(new ListViewItem(new[] { ace.GroupUserId.ToString(), permissions }));
            }
            m_aceList.Enabled = EntitySecurityPropertiesViewModel.GetCanEditAcl(EntitySecurityPropertiesViewModel.OverrideMode);
        }
    }
}
