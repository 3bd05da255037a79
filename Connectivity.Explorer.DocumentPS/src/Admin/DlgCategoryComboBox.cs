using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Vault.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

///////////////////////////////////////////////////////////////////////////////////////////////////
// Classes with a "PS" reference in the class name are specialized for the Vault PS product.
// Other references are generic to all Vault applications.
///////////////////////////////////////////////////////////////////////////////////////////////////
namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// Tabs of the state editor; the comments below keep the rules each tab carries.
    /// </summary>
    public enum ActiveTabPageEnum
    {
        GeneralTab,            // have to define a general tab, category must be selected and the 
                               // scheme name must be populated when you open this tab.
        TransitionTab,         // defines which "destination
        SecurityTab,           // future use
        ControlTab,            // files that are driven into this state must be under revision control
        CommentTab             // descriptive text about a state
    };

    /// <summary>
    /// Read-only half of the category picker, so code that only inspects the selection can be
    /// handed this view.
    /// </summary>
    public interface ICategoryComboBox_Const
    {
        /// <summary>
        /// Categories, category classes and plain string items are separate kinds of entry, each
        /// found by its own lookup that returns an index.
        /// </summary>
        int GetCategoryIndex(EntityCategory category);
        int GetCategoryClassIndex(EntityClass categoryClass);
        int GetStringCategoryItemIndex(string strItem);

        EntityCategory SelectedCategory
        {
            get;
        }
        EntityClass SelectedCategoryClass
        {
            get;
        }
        string SelectedStringCategoryItem
        {
            get;
        }
    }

    /// <summary>
    /// The editable picker adds entries and changes the selection; each Select method returns an
    /// index.
    /// </summary>
    public interface ICategoryComboBox : ICategoryComboBox_Const
    {
        int AddStringCategoryItem(string strItem);
        /// <summary>
        /// Adds a category class together with the categories listed under it.
        /// </summary>
        void AddClassWithChildCategories(
            EntityClass categoryClass, System.Collections.Generic.IEnumerable<EntityCategory> categories);
        void AddCategories(IEnumerable<EntityCategory> categories);

        int SelectCategory(EntityCategory category);
        int SelectCategoryClass(EntityClass categoryClass);
        int SelectStringCategoryItem(string strItem);
    }

    /// <summary>
    /// One picker entry holding a category, an entity class and the text shown for it.
    /// </summary>
    interface ICategoryItem
    {
        EntityCategory Category
        {
            get;
        }

        EntityClass EntityClass
        {
            get;
        }

        string GetDisplayString();
    }
}
