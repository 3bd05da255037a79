/*
 * A plain settable holder for the metadata that RevitBasicFileInfoExtractor copies out of a Revit
 * file, so callers such as Open need no Revit IO types.
 */
namespace Connectivity.Request.ExtensionHandler.Revit.Internal
{
    /// <summary>
    /// Basic information read from a Revit file.
    /// </summary>
    public class RevitBasicFileInfo
    {
        public string CentralPath { get; set; }

        public bool IsCentral { get; set; }

        public bool IsCreatedLocal { get; set; }

        public bool IsInProgress { get; set; }

        public bool IsLocal { get; set; }

        public bool IsWorkshared { get; set; }

        public RevitBasicFileInfo.Language LanguageWhenSaved { get; set; }

        /// <summary>
        /// Holds the file's format text; Open parses the release year from its last space-separated
        /// token.
        /// </summary>
        public string SavedInVersion { get; set; }

        public string Username { get; set; }

        public enum Language
        {
            Brazilian_Portuguese,
            Chinese_Simplified,
            Chinese_Traditional,
            Czech,
            Dutch,
            English_USA,
            French,
            German,
            Hungarian,
            Italian,
            Japanese,
            Korean,
            Polish,
            Russian,
            Spanish,
            /// <summary>
            /// The extractor returns Unknown for any language it has no case for.
            /// </summary>
            Unknown
        }
    }
}
