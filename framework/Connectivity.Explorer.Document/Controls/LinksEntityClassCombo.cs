using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Runtime;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// A checked drop-down of the entity classes a folder's links can point to (files and folders);
    /// the checked ones are the link types a report includes.
    /// </summary>
    public class LinksEntityClassCombo : CheckedComboBoxEdit
    {
        private static readonly string[] LinkableClassIds = { "FILE", "FLDR" };

        public LinksEntityClassCombo()
        {
            Properties = new RepositoryItemCheckedComboBoxEdit();
        }

        public new RepositoryItemCheckedComboBoxEdit Properties { get; private set; }

        /// <summary> Lists the classes, all checked or none. </summary>
        public void Initialize(bool checkAll)
        {
            Fill(c => checkAll);
        }

        /// <summary> Lists the classes, the given ones checked. </summary>
        public void Initialize(List<EntityClass> checkedClasses)
        {
            Fill(c => checkedClasses != null && checkedClasses.Contains(c));
        }

        private void Fill(System.Func<EntityClass, bool> isChecked)
        {
            EntityClassUtils utils = new EntityClassUtils(new RequestContext());
            Properties.Items.Clear();
            foreach (string id in LinkableClassIds)
            {
                EntityClass entityClass = utils.GetEntityClass(id);
                Properties.Items.Add(new CheckedListBoxItem(entityClass, entityClass.DisplayName) { CheckState = isChecked(entityClass) ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked });
            }
        }
    }
}
