/*
 * Reads and writes boolean preferences by category and name through the shared
 * ExplorerApp.GlobalPreferences store, so forms code needs no direct reference to it.
 */
using Connectivity.Common;
using Connectivity.Explorer.Framework;
namespace Connectivity.AutoCAD.Forms
{
    static class GlobalPreferences
    {
        public static bool Get(string categoryName, string prefName, bool defaultValue)
        {
            Connectivity.Common.GlobalPreferences globalPreferences = ExplorerApp.GlobalPreferences;
            return globalPreferences.Get(categoryName, prefName, defaultValue);
        }

        public static void Set(string categoryName, string prefName, bool prefValue)
        {
            Connectivity.Common.GlobalPreferences globalPreferences = ExplorerApp.GlobalPreferences;
            // The value is boxed to object because the store's Set takes an untyped value.
            globalPreferences.Set(categoryName, prefName, (object)prefValue);

        }
    }
}
