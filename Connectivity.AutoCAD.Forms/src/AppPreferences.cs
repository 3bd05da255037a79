/*
 * Thin internal wrapper that forwards boolean preference reads and writes, keyed by category and
 * name, to the imported library's ApplicationPreferences class.
 */
using static Autodesk.DataManagement.Client.Framework.Forms.Library;

namespace Connectivity.AutoCAD.Forms
{
   internal static class AppPreferences
   {
      public static bool Get(string categoryName, string prefName, bool defaultValue)
      {
         return (ApplicationPreferences.Get(categoryName, prefName, defaultValue));
      }

      public static void Set(string categoryName, string prefName, bool prefValue)
      {
         ApplicationPreferences.Set(categoryName, prefName, prefValue);
      }
   }
}
