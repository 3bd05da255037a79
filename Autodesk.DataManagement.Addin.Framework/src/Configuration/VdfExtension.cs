using Autodesk.DataManagement.Client.Framework.Forms.Services;

namespace Autodesk.DataManagement.Addin.Framework.Configuration
{
    public static class VdfExtension
    {
        /// <summary>
        /// The sign-in preferences: category "Login", or "Login." plus a key for a second sign-in
        /// (such as a content server's).
        /// </summary>
        public static class Preferenes
        {
            public const string AutoLoginName = "AutoLogin";

            public static string Category(string key)
            {
                return string.IsNullOrEmpty(key) ? "Login" : "Login." + key;
            }

            public static bool IsAutoLogin(IApplicationPreferencesService prefs, string key = null)
            {
                return prefs.Get(Category(key), AutoLoginName, false);
            }
        }
    }
}
