/*
 * Wraps category entities, entity classes and plain strings as items that share
 * CategoryItemBaseClass, each supplying its own display text through GetDisplayString.
 * CategoryItem and its subclass expose the wrapped EntityCategory through the Category override,
 * and EntityClassCategoryItem exposes its class through the EntityClass override.
 * CategoryOfClassItem also builds a color glyph for its category from the shared
 * CategoryImageList.
 */
using System.Drawing;

using DevExpress.XtraTreeList.Nodes;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;



using Connectivity.Explorer.Framework;
using Connectivity.ClientShared.Doc.Presentation.API.Utils;
using Connectivity.Request.Foundation.Shared;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    internal class CategoryItem : CategoryItemBaseClass
    {
        /// <summary>
        /// Set only by the constructor, so Category and GetDisplayString return data from the same
        /// entity.
        /// </summary>
        private Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory m_category;

        public CategoryItem(Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory category)
        {
            m_category = category;
        }

        public override Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory Category { get { return m_category; } }

        public override string GetDisplayString()
        {
            return m_category.Name;
        }
    }

    internal class CategoryOfClassItem : CategoryItem
    {
        private Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass m_entityClass;
        public Image Glyph { get; set; }

        public CategoryOfClassItem(Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory category, Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass entityClass) : base(category)
        {
            m_entityClass = entityClass;
            // The glyph is resolved during construction, so Glyph is already set when the
            // constructor returns.
            SetCategoryGlyph(category);
        }

        public override string GetDisplayString()
        {
            return base.GetDisplayString();
        }

        private void SetCategoryGlyph(Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory category)
        {
            // The lookup key is derived from the category color, so a glyph is created and added
            // only when no image is registered under that key yet. Later categories with the same
            // key reuse the stored image.
            string categoryKey = CategoryUtils.GetColorIntValueAsString(category);
            CategoryImageList categoryImages = CategoryImageList.Instance();
            if (((ExplorerImageList)categoryImages).GetIndex(categoryKey) == -1)
            {
                Image newGlyph = categoryImages.CreateCategoryGlyphImage(category.Color.ToArgb());
                ((ExplorerImageList)categoryImages).AddImageIfMissing(newGlyph, categoryKey, categoryKey);
            }
            // This lookup passes the ARGB value rather than the string key used for the check
            // above.
            Glyph = categoryImages.GetImage(category.Color.ToArgb());
        }
    }

    internal class EntityClassCategoryItem : CategoryItemBaseClass
    {
        private Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass m_entityClass;

        public EntityClassCategoryItem(Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass entityClass)
        {
            m_entityClass = entityClass;
        }

        public override Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass EntityClass { get { return m_entityClass; } }

        public override string GetDisplayString()
        {
            // The class display name is the single argument substituted into the resource format
            // string.
            return string.Format(Resource.CategoriesFilterSuffix, m_entityClass.DisplayName);
        }
    }

    internal class StringCategoryItem : CategoryItemBaseClass
    {
        private string m_strName;

        /// <summary>
        /// The given text is returned unchanged as the display string, with no entity behind it.
        /// </summary>
        public StringCategoryItem(string strName)
        {
            m_strName = strName;
        }

        public override string GetDisplayString()
        {
            return m_strName;
        }
    }
}
