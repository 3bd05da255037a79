using System;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Reads and writes item explorer preferences in the application preferences, under the "Item
    /// Settings" service name.
    /// </summary>
    public class ItemSettingsCache
    {
        private const string SERVICE_NAME = "Item Settings";

        #region Show All Item Versions
        private const string SHOW_ALL_ITEM_VERSIONS_PREFERENCE = "Show All Item Versions";
        public static event System.Action ShowAllItemVersionsChanged;

        /// <summary>
        /// When true, the item explorer will display all versions of an item
        /// When false, the item explorer will only display the latest version of an item
        /// </summary>
        public static bool ShowAllItemVersions
        {
            get
            {
                // Defaults to false when no preference has been stored.
                return Library.ApplicationPreferences.Get(SERVICE_NAME, SHOW_ALL_ITEM_VERSIONS_PREFERENCE, false);
            }
            set
            {
                // Only a real change is stored and raises the event, so setting the same value
                // again does not cause a refresh.
                if (value != ShowAllItemVersions)
                {
                    Library.ApplicationPreferences.Set(SERVICE_NAME, SHOW_ALL_ITEM_VERSIONS_PREFERENCE, value);

                    // Raised after the new value is saved, so handlers that read the property get
                    // the new value.
                    if (ShowAllItemVersionsChanged != null)
                    {
                        ShowAllItemVersionsChanged();
                    }
                }
            }
        }
        #endregion Show All Item Versions
    }
}
