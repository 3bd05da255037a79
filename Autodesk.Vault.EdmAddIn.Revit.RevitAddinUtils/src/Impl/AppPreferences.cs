/*
 * Stores and reads the add-in's user settings through the _vdf preference store. Each setting is a
 * key under the ApplicationOptions section, except the per-dialog filter and location, which go
 * under a section built from SelectEntityDlg plus the dialog type. Flags pass straight through as
 * bools with a per-setting default, while enums and the hour count are kept as strings and parsed
 * back. The publish option and saved searches are turned into strings by _xmlStringSerializer. The
 * enum, hour and serialized getters fall back to a fixed default instead of throwing when the
 * stored text is missing or cannot be parsed.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
    using DynamoService;

    [ActiveClass(typeof(IAppPreferences))]
    public class AppPreferences : IAppPreferences
    {
        /// <summary>
        /// Key names as written to the store; renaming any of these strings makes the getters miss
        /// values already saved under the old name and return their defaults.
        /// </summary>
        private const string APPOPT = "ApplicationOptions";
        private const string VIZATTSTA = "VisualizationAttachmentStatus";
        private const string CREATFORALL = "CreateVisualizationFileForAll";
        private const string AUTOCIASSYNC = "AutomaticallyCheckInAfterSyncToCentral";
        private const string EXCFILEBYEXT = "ExcludeFilesWithExtensions";
        private const string EXCFILEXT = "FileExtensionsToExclude";
        private const string UPLOADONCLS = "UploadOnClose";
        private const string NEEDCIPERHR = "UploadEveryNHoursOnSync";
        private const string CIPERHR = "UploadEveryNHoursOnSyncHours";
        private const string ADDSHEETSTA = "AddSheetsStatus";
        /// <summary>
        /// SELECTDLG is only a section prefix; LOCATION and FILTER are keys inside each
        /// "SelectEntityDlg.&lt;dialogType&gt;" section rather than under ApplicationOptions.
        /// </summary>
        private const string SELECTDLG = "SelectEntityDlg";
        private const string LOCATION = "Location";
        private const string FILTER = "Filter";
        private const string ADDSHEETSPUBLISHOPTION = "AddSheetsPublishOption";
        private const string SAVEDFAMILYSEARCHES = "SavedFamilySearches";
        private const string IGNORECHECKINMACHINENAMEVALIDATION = "IgnoreCheckInMachineNameValidation";
        private const string EXCLINK = "ExcludeLinkedFiles";

        /// <summary>
        /// Backing preference store that every property reads and writes through; nothing is cached
        /// here, so each get goes back to the store.
        /// </summary>
        private IVDF _vdf;
        /// <summary>
        /// Used only by AddSheetsPublishOption and SavedFamilySearches to turn objects into the
        /// stored string and back.
        /// </summary>
        private IXmlStringSerializer _xmlStringSerializer;

        public AppPreferences(IVDF vdf, IXmlStringSerializer xmlStringSerializer)
        {
            this._vdf = vdf;
            this._xmlStringSerializer = xmlStringSerializer;
        }

        public DwfGenerateOption VisualizationAttachmentStatus
        {
            get
            {
                // The setter saves the enum member name via ToString, which Enum.Parse
                // (case-sensitive here) reads back; an empty string means the setting was never
                // set and yields DONTCREATE.
                string option = this._vdf.AppPreferenceGet(APPOPT, VIZATTSTA, string.Empty);
                if (option == string.Empty)
                {
                    return DwfGenerateOption.DONTCREATE;
                }
                try
                {
                    return (DwfGenerateOption)Enum.Parse(typeof(DwfGenerateOption), option);
                }
                catch
                {
                    // Any text Enum.Parse rejects, such as a member name that no longer exists,
                    // falls back to DONTCREATE rather than throwing.
                    return DwfGenerateOption.DONTCREATE;
                }
            }

            set
            {
                this._vdf.AppPreferenceSet(APPOPT, VIZATTSTA, value.ToString());
            }
        }

        public AddSheetsOption AddSheetsStatus
        {
            get
            {
                // Same scheme as VisualizationAttachmentStatus: empty or unparseable text gives
                // CREATENOW.
                string option = this._vdf.AppPreferenceGet(APPOPT, ADDSHEETSTA, string.Empty);
                if (option == string.Empty)
                {
                    return AddSheetsOption.CREATENOW;
                }

                try
                {
                    return (AddSheetsOption)Enum.Parse(typeof(AddSheetsOption), option);
                }
                catch
                {
                    return AddSheetsOption.CREATENOW;
                }
            }

            set
            {
                this._vdf.AppPreferenceSet(APPOPT, ADDSHEETSTA, value.ToString());
            }
        }

        public bool CreateVisualizationFileForAll
        {
            get
            {
                // False when never set.
                return this._vdf.AppPreferenceGet(APPOPT, CREATFORALL, false);
            }

            set
            {
                this._vdf.AppPreferenceSet(APPOPT, CREATFORALL, value);
            }
        }

        public bool AutomaticallyCheckInAfterSyncToCentral
        {
            get
            {
                // set default as false, not break the old logic.
                return this._vdf.AppPreferenceGet(APPOPT, AUTOCIASSYNC, false);
            }

            set
            {
                this._vdf.AppPreferenceSet(APPOPT, AUTOCIASSYNC, value);
            }
        }

        public bool ExcludeFilesWithExtensions
        {
            get
            {
                // Defaults to true, unlike most flags here, so extension filtering is on until the
                // user turns it off.
                return this._vdf.AppPreferenceGet(APPOPT, EXCFILEBYEXT, true);
            }

            set
            {
                this._vdf.AppPreferenceSet(APPOPT, EXCFILEBYEXT, value);
            }
        }

        public bool ExcludeLinkedFiles
        {
            get
            {
                return this._vdf.AppPreferenceGet(APPOPT, EXCLINK, false);
            }

            set
            {
                this._vdf.AppPreferenceSet(APPOPT, EXCLINK, value);
            }
        }

        public List<string> FileExtensionsToExclude
        {
            get
            {
                // The list is kept as one colon-separated string; with nothing stored, the default
                // splits into eight entries: ".bak", ".tmp", ".temp", ".lck", ".db", ".err",
                // ".dwl" and ".v". Each get returns a new list, so editing it changes nothing
                // until it is assigned back.
                return new List<string>(this._vdf.AppPreferenceGet(APPOPT, EXCFILEXT, ".bak:.tmp:.temp:.lck:.db:.err:.dwl:.v").Split(':'));
            }

            set
            {
                // Joins the entries with ':' and no trailing separator, so [".bak", ".tmp"]
                // becomes ".bak:.tmp". An entry that itself contains ':' comes back as two entries
                // on the next read, and a null list throws in the foreach.
                var sb = new System.Text.StringBuilder();
                bool isFirstOne = true;
                foreach (string oneexChar in value)
                {
                    if (!isFirstOne)
                    {
                        sb.Append(':');
                    }
                    else
                    {
                        isFirstOne = false;
                    }

                    sb.Append(oneexChar);
                }

                this._vdf.AppPreferenceSet(APPOPT, EXCFILEXT, sb.ToString());
            }
        }

        public bool UploadOnClose
        {
            get
            {
                return this._vdf.AppPreferenceGet(APPOPT, UPLOADONCLS, false);
            }

            set
            {
                this._vdf.AppPreferenceSet(APPOPT, UPLOADONCLS, value);
            }
        }

        public bool UploadEveryNHoursOnSync
        {
            get
            {
                return this._vdf.AppPreferenceGet(APPOPT, NEEDCIPERHR, false);
            }

            set
            {
                this._vdf.AppPreferenceSet(APPOPT, NEEDCIPERHR, value);
            }
        }

        public int UploadEveryNHoursOnSyncHours
        {
            get
            {
                // Hours are stored as text; missing or empty text gives 1.
                string option = this._vdf.AppPreferenceGet(APPOPT, CIPERHR, string.Empty);
                if (string.IsNullOrEmpty(option))
                {
                    return 1;
                }

                try
                {
                    // Non-numeric text and values beyond int range make int.Parse throw and fall
                    // back to 1; zero or negative stored numbers are returned as they are, with no
                    // range check.
                    return int.Parse(option);
                }
                catch
                {
                    return 1;
                }
            }

            set
            {
                this._vdf.AppPreferenceSet(APPOPT, CIPERHR, value.ToString());
            }
        }

        public bool IgnoreCheckInMachineNameValidation
        {
            get
            {
                // Defaults to true when nothing has been stored.
                return this._vdf.AppPreferenceGet(APPOPT, IGNORECHECKINMACHINENAMEVALIDATION, true);
            }

            set
            {
                this._vdf.AppPreferenceSet(APPOPT, IGNORECHECKINMACHINENAMEVALIDATION, value);
            }
        }

        public void SetLastUsedFilter(string dialogType, string filter)
        {
            // Each dialogType gets its own section, so dialogs do not share a last filter:
            // "Family" writes key Filter under "SelectEntityDlg.Family".
            this._vdf.AppPreferenceSet(SELECTDLG + "." + dialogType, FILTER, filter);
        }

        public string GetLastUsedFilter(string dialogType)
        {
            // Empty string when this dialog type has never saved a filter.
            return this._vdf.AppPreferenceGet(SELECTDLG + "." + dialogType, FILTER, string.Empty);
        }

        public void SetLastUsedLocation(string dialogType, string location)
        {
            // Uses the same per-dialog section as the filter, under key Location.
            this._vdf.AppPreferenceSet(SELECTDLG + "." + dialogType, LOCATION, location);
        }

        public string GetLastUsedLocation(string dialogType)
        {
            return this._vdf.AppPreferenceGet(SELECTDLG + "." + dialogType, LOCATION, string.Empty);
        }

        public RevitPublishOption AddSheetsPublishOption
        {
            get
            {
                try
                {
                    // The whole read is wrapped, so store or deserializer errors yield null;
                    // callers must treat null as "no saved option".
                    var option = this._vdf.AppPreferenceGet(APPOPT, ADDSHEETSPUBLISHOPTION, string.Empty);
                    if (string.IsNullOrEmpty(option))
                    {
                        return null;
                    }

                    var pubOption = this._xmlStringSerializer.Deserialize<RevitPublishOption>(option);
                    if (pubOption != null)
                    {
                        return pubOption;
                    }

                    return null;
                }
                catch
                {
                    return null;
                }
            }

            set
            {
                try
                {
                    if (value == null)
                    {
                        return;
                    }

                    // A null value returns before touching the store, so assigning null does not
                    // clear an option saved earlier. Serializer exceptions are swallowed by the
                    // empty catch and likewise leave the old value.
                    var option = this._xmlStringSerializer.Serialize(value);
                    if (string.IsNullOrEmpty(option))
                    {
                        return;
                    }

                    this._vdf.AppPreferenceSet(APPOPT, ADDSHEETSPUBLISHOPTION, option);
                }
                catch { }
            }
        }

        public List<FSSavedSearch> SavedFamilySearches
        {
            get
            {
                try
                {
                    // Never returns null: missing text, a null deserialization result or any
                    // exception all produce a new empty list. Each get builds a fresh list that
                    // must be assigned back to persist changes.
                    var searchesStr = this._vdf.AppPreferenceGet(APPOPT, SAVEDFAMILYSEARCHES, string.Empty);
                    if (string.IsNullOrEmpty(searchesStr))
                    {
                        return new List<FSSavedSearch>();
                    }

                    var savedSearches = this._xmlStringSerializer.DeserializeComplex<List<FSSavedSearch>>(searchesStr);
                    if (savedSearches != null)
                    {
                        return savedSearches;
                    }

                    return new List<FSSavedSearch>();
                }
                catch
                {
                    return new List<FSSavedSearch>();
                }
            }

            set
            {
                try
                {
                    if (value == null)
                    {
                        return;
                    }

                    // Null lists and empty serializer output are ignored, leaving the stored
                    // searches unchanged; any exception is swallowed.
                    var searchesStr = this._xmlStringSerializer.SerializeComplex(value);
                    if (string.IsNullOrEmpty(searchesStr))
                    {
                        return;
                    }

                    this._vdf.AppPreferenceSet(APPOPT, SAVEDFAMILYSEARCHES, searchesStr);
                }
                catch { }
            }
        }
    }
}
