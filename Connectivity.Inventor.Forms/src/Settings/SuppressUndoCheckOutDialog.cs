/*
 * Persists the undo check-out dialog's boolean choices in ApplicationPreferences, each under its
 * own key within one category. Every get reads with false as the default, and every set writes
 * straight through; no value is held in the class.
 */
using static Autodesk.DataManagement.Client.Framework.Forms.Library;

namespace Connectivity.Inventor.Forms
{
    /// <summary>The stored choices of the undo check-out settings dialog, kept in the application preferences under "UndoCheckOutDialogOptions".</summary>
    public static class SuppressUndoCheckOutDialog
    {
        /// <summary>
        /// Renaming this category or a key below orphans choices already stored, and every property
        /// reverts to false.
        /// </summary>
        private const string CATEGORY = "UndoCheckOutDialogOptions";

        public static bool SuppressSetting
        {
            get { return ApplicationPreferences.Get(CATEGORY, "Suppressed", false); }
            set { ApplicationPreferences.Set(CATEGORY, "Suppressed", value); }
        }

        /// <summary>
        /// Unlike the check-out classes, this one has no GetLatestVersion key; it has this key
        /// instead.
        /// </summary>
        public static bool ReplaceWorkingCopy
        {
            get { return ApplicationPreferences.Get(CATEGORY, "ReplaceWorkingCopy", false); }
            set { ApplicationPreferences.Set(CATEGORY, "ReplaceWorkingCopy", value); }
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
