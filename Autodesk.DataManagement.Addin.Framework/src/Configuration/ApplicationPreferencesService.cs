/*
 * Exposes the client framework's application preferences through IApplicationPreferencesService.
 * Each member forwards straight to static ApplicationPreferences methods, so every instance works
 * on the same shared preferences.
 */
using Autodesk.DataManagement.Client.Framework.Forms.Services;
using Prefs = Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences;

namespace Autodesk.DataManagement.Addin.Framework.Configuration
{
    /// <summary> The preferences service of Options: the client framework's application preferences. </summary>
    public class ApplicationPreferencesService : IApplicationPreferencesService
    {
        /// <summary>
        /// T is inferred from defaultValue, so a call such as Get(category, name, false) reads a
        /// bool.
        /// </summary>
        public T Get<T>(string categoryName, string prefName, T defaultValue)
        {
            return Prefs.Get(categoryName, prefName, defaultValue);
        }

        public void Set(string categoryName, string prefName, object prefValue)
        {
            Prefs.Set(categoryName, prefName, prefValue);
        }

        public void Save()
        {
            Prefs.Save();
        }
    }
}
