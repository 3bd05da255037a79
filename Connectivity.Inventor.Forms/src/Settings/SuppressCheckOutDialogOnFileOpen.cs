/*
 * Persists the boolean choices of the check-out dialog shown when a file opens, one
 * ApplicationPreferences key per property under a single category. Reads pass false as the default
 * and writes take effect immediately; the class itself stores nothing.
 */
using static Autodesk.DataManagement.Client.Framework.Forms.Library;

namespace Connectivity.Inventor.Forms
{
    /// <summary>The stored choices of the check-out on file open settings dialog, kept in the application preferences under "CheckOutOnOpenDialogOptions".</summary>
    public static class SuppressCheckOutDialogOnFileOpen
    {
        /// <summary>
        /// Keeps these values apart from the plain check-out dialog's, which uses the same key
        /// names under its own category.
        /// </summary>
        private const string CATEGORY = "CheckOutOnOpenDialogOptions";

        public static bool SuppressSetting
        {
            get { return ApplicationPreferences.Get(CATEGORY, "Suppressed", false); }
            set { ApplicationPreferences.Set(CATEGORY, "Suppressed", value); }
        }

        /// <summary>
        /// Stored separately from the same-named setting of the check-out dialog.
        /// </summary>
        public static bool GetLatestVersion
        {
            get { return ApplicationPreferences.Get(CATEGORY, "GetLatestVersion", false); }
            set { ApplicationPreferences.Set(CATEGORY, "GetLatestVersion", value); }
        }

        public static bool IncludeChildren
        {
            get { return ApplicationPreferences.Get(CATEGORY, "IncludeChildren", false); }
            set { ApplicationPreferences.Set(CATEGORY, "IncludeChildren", value); }
        }

        public static bool IncludeParents
        {
            get { return ApplicationPreferences.Get(CATEGORY, "IncludeParents", false); }
            set { ApplicationPreferences.Set(CATEGORY, "IncludeParents", value); }
        }

        public static bool DirectParentsOnly
        {
            get { return ApplicationPreferences.Get(CATEGORY, "DirectParentsOnly", false); }
            set { ApplicationPreferences.Set(CATEGORY, "DirectParentsOnly", value); }
        }
    }
}
