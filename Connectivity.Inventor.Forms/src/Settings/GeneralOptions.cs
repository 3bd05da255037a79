using static Autodesk.DataManagement.Client.Framework.Forms.Library;

namespace Connectivity.Inventor.Forms
{
    /// <summary>The add-in's general options, kept in the application preferences under "GeneralOptions".</summary>
    public static class GeneralOptions
    {
        private const string CATEGORY = "GeneralOptions";

        /// <summary>Whether large status icons are used while the user has not chosen.</summary>
        public static bool UseLargeIconByDefault { get; set; }

        public static bool UseLargeStatusIcons
        {
            get { return ApplicationPreferences.Get(CATEGORY, "UseLargeStatusIcons", UseLargeIconByDefault); }
            set { ApplicationPreferences.Set(CATEGORY, "UseLargeStatusIcons", value); }
        }

        /// <summary>Whether special files (such as content center files) are named by the numbering scheme.</summary>
        public static bool GFN4SpecialFiles
        {
            get { return ApplicationPreferences.Get(CATEGORY, "GFN4SpecialFiles", false); }
            set { ApplicationPreferences.Set(CATEGORY, "GFN4SpecialFiles", value); }
        }
    }
}
