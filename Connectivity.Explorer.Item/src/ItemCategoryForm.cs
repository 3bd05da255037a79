using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Asks for the category of an item about to be created: lists the active item categories,
    /// the default one selected; SelectedCategory is the choice once the dialog returns OK.
    /// </summary>
    public class ItemCategoryForm : Connectivity.Explorer.Framework.XtraExplorerDialog
    {
        private readonly ListBox m_categoryList = new ListBox();
        private readonly List<EntityCategory> m_categories;

        public ItemCategoryForm()
        {
            Cat[] cats = ConnectionManager.Instance.Connection.WebServiceManager.CategoryService.GetCategoriesByEntityClassId("ITEM", true) ?? new Cat[0];
            m_categories = cats.Select(c => new EntityCategory(c.Id, Color.FromArgb(c.Color), c.SysName, c.Name, c.Descr, null, c.IsDflt, true)).ToList();

            Text = Resource.cmdChangeCategoryText;
            ClientSize = new Size(300, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            m_categoryList.SetBounds(12, 12, 276, 200);
            m_categoryList.DisplayMember = "Name";
            m_categoryList.DataSource = m_categories;
            int dflt = cats.ToList().FindIndex(c => c.IsDflt);
            if (dflt >= 0)
                m_categoryList.SelectedIndex = dflt;
            m_categoryList.DoubleClick += (s, e) => { if (SelectedCategory != null) DialogResult = DialogResult.OK; };

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(132, 224, 75, 23);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(213, 224, 75, 23);
            Controls.AddRange(new Control[] { m_categoryList, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary> The category chosen in the list; null when the list is empty. </summary>
        public EntityCategory SelectedCategory
        {
            get { return m_categoryList.SelectedItem as EntityCategory; }
        }
    }
}
