/*
 * Declares a category picker contract in two layers. The read-only interface only reports the
 * checked categories, and the derived interface adds filling the picker one entity class at a
 * time.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Vault.Currency;
using Connectivity.Explorer.Document;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Explorer.DocumentPS.Admin.Controls
{
    public interface ICategoryCheckedTreeComboBox_Const
    {
        // Get all checked Categories
        IEnumerable<EntityCategory> GetCheckedCategories();
    }

    public interface ICategoryCheckedTreeComboBox : ICategoryCheckedTreeComboBox_Const
    {
        /// <summary>
        /// One call supplies a class, its categories, and the categories that are checked or
        /// disabled.
        /// </summary>
        void AddClassWithChildCategories(
            EntityClass categoryClass, 
            IEnumerable<EntityCategory> categories,
            IEnumerable<EntityCategory> checkedCategories,
            IEnumerable<EntityCategory> disabledCategories);
    }
}
