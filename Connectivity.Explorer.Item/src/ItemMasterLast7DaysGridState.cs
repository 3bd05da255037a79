/*
 * Six ItemMasterGridState variants each restore the base item master layout and then add one
 * server-side search condition that narrows the list. One variant keeps items whose ModDate falls
 * within the last 7 days. The other five keep items whose CategoryName equals the display name of
 * a category looked up by its system name. Each variant has a different SERVICE_NAME string, so no
 * two of them share a name.
 */
using System;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;

using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;

using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using static Connectivity.Explorer.Framework.GridState;
using Connectivity.Explorer.Item.Admin;
using SearchCondition = Connectivity.Request.Foundation.Currency.SearchCondition;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Filters on ModDate with DateInTheLast, and the day count is passed as the string "7" rather
    /// than as a number.
    /// </summary>
    class ItemMasterLast7DaysGridState: ItemMasterGridState
    {
        public const string SERVICE_NAME = "Item Master Grid(Last7Days)";  // used for restore layout settings

        public override void Reset()
        {
            // The condition is appended to ServerFilters only after the base layout has been
            // applied.
            base.Reset();

            SearchCondition sc = new SearchCondition();
            sc.PropertyKey = "ModDate";
            sc.Type = SearchType.DateInTheLast;
            sc.Value = "7";
            this.ServerFilters.Add(sc);
        }        
    }

    /// <summary>
    /// Narrows the list to items whose category matches the system category "Assembly".
    /// </summary>
    public class ItemMasterShowAllAssemblyItemsGridState : ItemMasterGridState
    {
        public const string SERVICE_NAME = "Item Master Grid(Assembly Items)";  // used for restore layout settings

        public override void Reset()
        {
            base.Reset();

            SearchCondition sc = new SearchCondition();
            sc.PropertyKey = "CategoryName";
            sc.Type = SearchType.Is;
            // The lookup uses the fixed system name, but the condition compares against the
            // category's display Name. If a category's Name differs from "Assembly", Value takes
            // that Name rather than the system name.
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory itemCat = ItemCategories.GetCategoryBySystemName("Assembly");
            // If no category has this system name, the condition is still added, with an empty
            // Value.
            sc.Value = (itemCat == null ? string.Empty : itemCat.Name);
            this.ServerFilters.Add(sc);
        }
    }

    /// <summary>
    /// Follows the same pattern as the assembly variant, with the system name "Part" and the same
    /// empty-Value case when the lookup returns null.
    /// </summary>
    public class ItemMasterShowAllPartItemsGridState : ItemMasterGridState
    {
        public const string SERVICE_NAME = "Item Master Grid(Part Items)";  // used for restore layout settings
 
        public override void Reset()
        {
            base.Reset();

            SearchCondition sc = new SearchCondition();
            sc.PropertyKey = "CategoryName";
            sc.Type = SearchType.Is;
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory itemCat = ItemCategories.GetCategoryBySystemName("Part");
            sc.Value = (itemCat == null ? string.Empty : itemCat.Name);

            this.ServerFilters.Add(sc);
        }
    }

    /// <summary>
    /// Follows the same pattern, with the system name "Document".
    /// </summary>
    public class ItemMasterShowAllDocumentItemsGridState : ItemMasterGridState
    {
        public const string SERVICE_NAME = "Item Master Grid(Document Items)";  // used for restore layout settings

        public override void Reset()
        {
            base.Reset();

            SearchCondition sc = new SearchCondition();
            sc.PropertyKey = "CategoryName";
            sc.Type = SearchType.Is;
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory itemCat = ItemCategories.GetCategoryBySystemName("Document");
            sc.Value = (itemCat == null ? string.Empty : itemCat.Name);
            this.ServerFilters.Add(sc);
        }
    }

    /// <summary>
    /// Follows the same pattern, with the system name "Electrical".
    /// </summary>
    public class ItemMasterShowAllElectricalItemsGridState : ItemMasterGridState
    {
        public const string SERVICE_NAME = "Item Master Grid(Electrical Items)";  // used for restore layout settings

        public override void Reset()
        {
            base.Reset();

            SearchCondition sc = new SearchCondition();
            sc.PropertyKey = "CategoryName";
            sc.Type = SearchType.Is;
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory itemCat = ItemCategories.GetCategoryBySystemName("Electrical");
            sc.Value = (itemCat == null ? string.Empty : itemCat.Name);

            this.ServerFilters.Add(sc);
        }
    }

    /// <summary>
    /// Follows the same pattern, with the system name "Electrical Project", passed with its space
    /// exactly as written.
    /// </summary>
    public class ItemMasterShowAllElectricalProjectItemsGridState : ItemMasterGridState
    {
        public const string SERVICE_NAME = "Item Master Grid(Electrical Project Items)";  // used for restore layout settings

        public override void Reset()
        {
            base.Reset();

            SearchCondition sc = new SearchCondition();
            sc.PropertyKey = "CategoryName";
            sc.Type = SearchType.Is;
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory itemCat = ItemCategories.GetCategoryBySystemName("Electrical Project");
            sc.Value = (itemCat == null ? string.Empty : itemCat.Name);

            this.ServerFilters.Add(sc);
        }
    }
}
