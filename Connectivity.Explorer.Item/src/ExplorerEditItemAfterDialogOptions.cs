using Prefs = Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences;

namespace Connectivity.Explorer.Item
{
    /// <summary> Whether the item opens for edit after the assign-item dialog (a user preference, off until set). </summary>
    public static class ExplorerEditItemAfterAssignItemDialogOptions
    {
        private const string CATEGORY = "Assign Item Command";
        private const string PROPERTY = "Edit item after dialog";

        public static bool Setting
        {
            get { return Prefs.Get(CATEGORY, PROPERTY, false); }
        }
    }

    /// <summary> Whether the item opens for edit after the update-item dialog (a user preference, off until set). </summary>
    public static class ExplorerEditItemAfterUpdateItemDialogOptions
    {
        private const string CATEGORY = "Update Item Command";
        private const string PROPERTY = "Edit item after dialog";

        public static bool Setting
        {
            get { return Prefs.Get(CATEGORY, PROPERTY, false); }
        }
    }
}
