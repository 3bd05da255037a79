using static Autodesk.DataManagement.Client.Framework.Forms.Library;

namespace Connectivity.Explorer.Item
{
    /// <summary> Whether the user chose not to be asked for the category of a new item; kept in the application preferences. </summary>
    public static class ExplorerSelectNewItemCategoryDialogSuppressionOption
    {
        public static bool Setting
        {
            get { return ApplicationPreferences.Get("ExplorerSelectNewItemCategoryDialog", "Suppressed", false); }
            set { ApplicationPreferences.Set("ExplorerSelectNewItemCategoryDialog", "Suppressed", value); }
        }
    }

    /// <summary> Whether the user chose not to see the associated-items dialog of go-to item; kept in the application preferences. </summary>
    public static class AssociatedItemsDialogSuppressionOption
    {
        public static bool Setting
        {
            get { return ApplicationPreferences.Get("AssociatedItemsDialog", "Suppressed", false); }
            set { ApplicationPreferences.Set("AssociatedItemsDialog", "Suppressed", value); }
        }
    }
}
