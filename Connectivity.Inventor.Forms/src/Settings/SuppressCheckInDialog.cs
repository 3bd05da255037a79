/*
 * Stores the check-in dialog's remembered choices as boolean preferences. Each property reads or
 * writes its own key under one category on every access, with nothing cached, so a value set
 * anywhere is seen by the next read.
 */
using static Autodesk.DataManagement.Client.Framework.Forms.Library;

namespace Connectivity.Inventor.Forms
{
    /// <summary>The stored choices of the check-in settings dialog, kept in the application preferences under "CheckInDialogOptions".</summary>
    public static class SuppressCheckInDialog
    {
        /// <summary>
        /// All keys share this category; renaming it orphans every stored choice, and readers then
        /// get the false defaults again.
        /// </summary>
        private const string CATEGORY = "CheckInDialogOptions";

        public static bool SuppressSetting
        {
            // The getter passes false as the default, so a user who never saved a choice reads
            // false. This key is "Suppressed", not the property name, so renaming the property
            // keeps stored values but renaming the key loses them.
            get { return ApplicationPreferences.Get(CATEGORY, "Suppressed", false); }
            set { ApplicationPreferences.Set(CATEGORY, "Suppressed", value); }
        }

        public static bool CreateDWFAttachment
        {
            get { return ApplicationPreferences.Get(CATEGORY, "CreateDWFAttachment", false); }
            set { ApplicationPreferences.Set(CATEGORY, "CreateDWFAttachment", value); }
        }

        public static bool SendToJobServer
        {
            get { return ApplicationPreferences.Get(CATEGORY, "SendToJobServer", false); }
            set { ApplicationPreferences.Set(CATEGORY, "SendToJobServer", value); }
        }

        public static bool ApplyToAllFiles
        {
            get { return ApplicationPreferences.Get(CATEGORY, "ApplyToAllFiles", false); }
            set { ApplicationPreferences.Set(CATEGORY, "ApplyToAllFiles", value); }
        }

        public static bool KeepCheckedOutSetting
        {
            get { return ApplicationPreferences.Get(CATEGORY, "KeepCheckedOutSetting", false); }
            set { ApplicationPreferences.Set(CATEGORY, "KeepCheckedOutSetting", value); }
        }

        public static bool DeleteLocalCopy
        {
            get { return ApplicationPreferences.Get(CATEGORY, "DeleteLocalCopy", false); }
            set { ApplicationPreferences.Set(CATEGORY, "DeleteLocalCopy", value); }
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
            // Every key here except SuppressSetting's equals its property name. Two properties
            // sharing one key would overwrite each other's stored value, so each new property
            // needs a key of its own.
            set { ApplicationPreferences.Set(CATEGORY, "DirectParentsOnly", value); }
        }
    }
}
