/*
 * Shows Vault entity classes as root nodes of a checked tree drop-down, each with its categories
 * as child nodes. Callers add a class with its categories, and say which categories start checked
 * and which are disabled. Class nodes are tagged with their EntityClass and category nodes with
 * their EntityCategory. GetCheckedCategories finds the checked categories again by looking for
 * these tags.
 */
using Autodesk.DataManagement.Client.Framework.Internal.ExtensionMethods;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.Foundation.Controls;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Connectivity.Explorer.DocumentPS.Admin.Controls
{
    public class CategoryCheckedTreeComboBox : CheckedTreeComboBox, ICategoryCheckedTreeComboBox, ICategoryCheckedTreeComboBox_Const
    {
        private IContainer components;

        public CategoryCheckedTreeComboBox()
        {
            InitializeComponent();
        }

        public void AddClassWithChildCategories
        (
            EntityClass categoryClass,
            IEnumerable<EntityCategory> categories,
            IEnumerable<EntityCategory> checkedCategories,
            IEnumerable<EntityCategory> disabledCategories = null
        )
        {
            if (categoryClass == null)
            {
                throw new ArgumentNullException("categoryClass");
            }

            if (categories == null)
            {
                throw new ArgumentNullException("categories");
            }

            // A null checked or disabled list is treated as empty, so every category then starts
            // unchecked and enabled.
            if (checkedCategories == null)
            {
                checkedCategories = Enumerable.Empty<EntityCategory>();
            }

            if (disabledCategories == null)
            {
                disabledCategories = Enumerable.Empty<EntityCategory>();
            }

            AddClassWithChildCategories_
            (
                categoryClass,
                categories,
                checkedCategories,
                disabledCategories
            );
        }

        public IEnumerable<EntityCategory> GetCheckedCategories()
        {
            return GetCheckedCategories_();
        }

        private void AddClassWithChildCategories_
        (
            EntityClass categoryClass,
            IEnumerable<EntityCategory> categories,
            IEnumerable<EntityCategory> checkedCategories,
            IEnumerable<EntityCategory> disabledCategories
        )
        {
            string text = String.Format(Resource.CategoriesFilterSuffix, categoryClass.DisplayName);
            // The class node starts checked whenever the checked list holds any category, whether
            // or not that category is in this class's list.
            TreeListNode newCategoryClassNode = AppendNode(text, checkedCategories.Any(), categoryClass);
            // Each category becomes a child of the class node. For example, with categories A and
            // B, A checked and B disabled, A is added checked and enabled and B unchecked and
            // disabled. Membership is tested with Contains, which walks each sequence once per
            // category.
            categories.ForEach(c => CreateCategoryTreeNode(c, checkedCategories.Contains(c), !disabledCategories.Contains(c), newCategoryClassNode));
        }

        private TreeListNode CreateCategoryTreeNode
        (
            EntityCategory category,
            bool bChecked,
            bool bEnabled,
            TreeListNode parentNode
        )
        {
            TreeListNode newNode = AppendNode(category.Name, parentNode, bChecked, category);
            EnableNode(newNode, bEnabled);
            return newNode;
        }

        private IEnumerable<TreeListNode> GetCategoryClassNodes()
        {
            return Nodes.Where(n => (n.Tag is EntityClass));
        }

        private IEnumerable<TreeListNode> GetCategoryNodes()
        {
            // Only direct children of root nodes tagged with an EntityClass are searched. Category
            // nodes at deeper levels or under other roots are never returned.
            return GetCategoryClassNodes().SelectMany(n => n.Nodes).Where(n => (n.Tag is EntityCategory));
        }

        private IEnumerable<EntityCategory> GetCheckedCategories_()
        {
            // The query is deferred, so it reads the check states at the time it is enumerated,
            // not when it is built.
            return GetCategoryNodes().Where(n => n.Checked).Select(n => (EntityCategory)n.Tag);
        }

        protected override void Dispose(bool disposing)
        {
            // The container is only disposed on an explicit dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
