/*
 * Reads and writes the remembered sign-in as preferences through the
 * IApplicationPreferencesService it is given. Both methods resolve the same category for a key
 * through the add-in framework's Preferenes, so the fields each writes are the fields the other
 * reads back. A key that was never saved reads as empty text and false flags.
 */
using Autodesk.DataManagement.Client.Framework.Forms.Services;
using FrameworkPreferences = Autodesk.DataManagement.Addin.Framework.Configuration.VdfExtension.Preferenes;

namespace Autodesk.DataManagement.Addin.Vault
{
    public static class VdfExtension
    {
        /// <summary>
        /// The remembered sign-in, kept in the add-in framework's sign-in category ("Login", or
        /// "Login." plus a key for a second sign-in); the password is not kept.
        /// </summary>
        public static class Preferenes
        {
            /// <summary>
            /// A missing preference falls back to its default here. A fresh install gives empty
            /// Server and Vault, and Login then treats that as having no settings.
            /// </summary>
            public static ConnectInfo GetConnectionInfo(IApplicationPreferencesService prefs, string key = null)
            {
                // The category must be resolved exactly as SaveConnectionInfo resolves it, or what
                // is saved under a key is never read back.
                string category = FrameworkPreferences.Category(key);
                return new ConnectInfo
                {
                    UserName = prefs.Get(category, "UserName", string.Empty),
                    Password = string.Empty,
                    Server = prefs.Get(category, "Server", string.Empty),
                    Vault = prefs.Get(category, "Vault", string.Empty),
                    IsAnonymous = prefs.Get(category, "Anonymous", false),
                    IsWindowsAuthentication = prefs.Get(category, "WindowsAuthentication", false),
                    IsDialogExpanded = prefs.Get(category, "DialogExpanded", false),
                    IsAutoLogin = FrameworkPreferences.IsAutoLogin(prefs, key),
                };
            }

            /// <summary>
            /// Each call overwrites every field for the key. The connection name is not written.
            /// </summary>
            public static void SaveConnectionInfo(IApplicationPreferencesService prefs, ConnectInfo info, string key = null)
            {
                string category = FrameworkPreferences.Category(key);
                prefs.Set(category, "UserName", info.UserName);
                prefs.Set(category, "Server", info.Server);
                prefs.Set(category, "Vault", info.Vault);
                prefs.Set(category, "Anonymous", info.IsAnonymous);
                prefs.Set(category, "WindowsAuthentication", info.IsWindowsAuthentication);
                prefs.Set(category, "DialogExpanded", info.IsDialogExpanded);
                // The flag is stored under the framework's name for it, so the framework's
                // IsAutoLogin sees the value kept here.
                prefs.Set(category, FrameworkPreferences.AutoLoginName, info.IsAutoLogin);
            }
        }
    }
}
