/*
 * Exposes the program's user preferences as typed properties over the ApplicationPreferences
 * store, grouped under four category names: duplicate-file checks, folder locations, scan options
 * and upload options. Each getter reads one key and supplies a default for when no value is
 * stored, and each setter writes that key with Set, while Save forwards to the store's own Save.
 * Folder getters pass the resolved path through ValidateFolder, which creates the directory, falls
 * back to the computed default, and returns an empty string if both attempts fail. One shared
 * object is reached through Instance.
 */
using System;
using System.IO;
using System.Text;
using BulkUpload.BApp;
using AppPreferences = Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences;

namespace BulkUpload.Model
{
    internal class Settings
    {
        /// <summary>
        /// Category and property are passed to the store as separate arguments, so this category
        /// name and the property name below can share the same text and still form a distinct key.
        /// </summary>
        private const string m_duplicateCheckCategory = "DuplicateFileCheck";
        private const string m_checkDupFileProperty = "DuplicateFileCheck";
        private const string m_checkDupFileNameProperty = "CheckDuplicateFileName";
        private const string m_checkDupFileSizeProperty = "CheckDuplicateFileSize";
        private const string m_checkDupCreationTimeProperty = "CheckDuplicateCreationTime";
        private const string m_checkDupLastWriteTimeProperty = "CheckDuplicateLastWriteTime";
        private const string m_checkDupLastAccessTimeProperty = "CheckDuplicateLastAccessTime";
        /// <summary>
        /// These two keys are stored under the duplicate-check category, not under the folder or
        /// upload categories, so they must be read and written with that category.
        /// </summary>
        private const string m_ignoreLibraryDuplicateProperty = "IgnoreLibraryFile";
        private const string m_generateArchiveReportProperty = "GenerateArchiveReport";

        private const string m_folderLocationCategory = "FolderLocations";
        private const string m_scanReportFolderProperty = "ScanReportFolder";
        private const string m_uploadReportFolderProperty = "UploadReportFolder";
        private const string m_tempFolderForCopyProperty = "TempFolderForCopy";
        private const string m_archiveFolderProperty = "ArchiveFolder";

        private const string m_scanOptionCategory = "ScanOptions";
        private const string m_warnUserIfThresholdHit = "WarnUserIfThresholdHit";
        private const string m_scanWarningThreshold = "ScanWarningThreshold";

        private const string m_uploadOptionCategory = "UploadOptions";
        private const string m_unknownFileToMSS = "UnknownFileToMSS";

        /// <summary>
        /// Created on first use by Instance; the private constructor leaves Instance as the only
        /// way to obtain a Settings.
        /// </summary>
        private static Settings s_instance = null;

        private Settings()
            : base()
        {
        }

        public static Settings Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new Settings();
                }
                return s_instance;
            }
        }

        public bool FindDuplicateDuringScan
        {
            get
            {
                // Defaults to true when nothing is stored for this key.
                return AppPreferences.Get(m_duplicateCheckCategory, m_checkDupFileProperty, true);
            }
            set
            {
                AppPreferences.Set(m_duplicateCheckCategory, m_checkDupFileProperty, value);
            }
        }

        public bool DuplicateFileNameCheck
        {
            get
            {
                return AppPreferences.Get(m_duplicateCheckCategory, m_checkDupFileNameProperty, true);
            }
            set
            {
                AppPreferences.Set(m_duplicateCheckCategory, m_checkDupFileNameProperty, value);
            }
        }

        public bool DuplicateFileSizeCheck
        {
            get
            {
                // Size and all three timestamp checks default to false, while the name check
                // defaults to true. With an empty store, only FindDuplicateDuringScan,
                // DuplicateFileNameCheck, IgnoreLibraryDuplicate and GenerateArchiveReport read as
                // true.
                return AppPreferences.Get(m_duplicateCheckCategory, m_checkDupFileSizeProperty, false);
            }
            set
            {
                AppPreferences.Set(m_duplicateCheckCategory, m_checkDupFileSizeProperty, value);
            }
        }

        public bool DuplicateCreationTimeCheck
        {
            get
            {
                return AppPreferences.Get(m_duplicateCheckCategory, m_checkDupCreationTimeProperty, false);
            }
            set
            {
                AppPreferences.Set(m_duplicateCheckCategory, m_checkDupCreationTimeProperty, value);
            }
        }

        public bool DuplicateLastWriteTimeCheck
        {
            get
            {
                return AppPreferences.Get(m_duplicateCheckCategory, m_checkDupLastWriteTimeProperty, false);
            }
            set
            {
                AppPreferences.Set(m_duplicateCheckCategory, m_checkDupLastWriteTimeProperty, value);
            }
        }

        public bool DuplicateLastAccessTimeCheck
        {
            get
            {
                return AppPreferences.Get(m_duplicateCheckCategory, m_checkDupLastAccessTimeProperty, false);
            }
            set
            {
                AppPreferences.Set(m_duplicateCheckCategory, m_checkDupLastAccessTimeProperty, value);
            }

        }

        public bool IgnoreLibraryDuplicate
        {
            get
            {
                return AppPreferences.Get(m_duplicateCheckCategory, m_ignoreLibraryDuplicateProperty, true);
            }
            set
            {
                AppPreferences.Set(m_duplicateCheckCategory, m_ignoreLibraryDuplicateProperty, value);
            }
        }

        public bool GenerateArchiveReport
        {
            get
            {
                return AppPreferences.Get(m_duplicateCheckCategory, m_generateArchiveReportProperty, true);
            }
            set
            {
                AppPreferences.Set(m_duplicateCheckCategory, m_generateArchiveReportProperty, value);
            }
        }

        public string ScanReportFolder
        {
            get
            {
                // The default is rebuilt on every read as the Personal folder, a separator, and a
                // resource string, for example Documents plus the separator plus that string.
                string defaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar
                    + GeneralUtils.ResourceUtil.GetString("IDS_SAVE_FOLDER");
                // A stored path takes precedence over the default, but it is still validated, so
                // the caller may get the default or an empty string instead.
                string targetFolder = AppPreferences.Get(m_folderLocationCategory, m_scanReportFolderProperty, defaultFolder);
                return ValidateFolder(targetFolder, defaultFolder, "folder for scan report");
            }

            set
            {
                AppPreferences.Set(m_folderLocationCategory, m_scanReportFolderProperty, value);
            }
        }

        public string UploadReportFolder
        {
            get
            {
                // Uses the same default as ScanReportFolder, so both kinds of report go to one
                // folder unless either key has been set.
                string defaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar
                    + GeneralUtils.ResourceUtil.GetString("IDS_SAVE_FOLDER");
                string targetFolder = AppPreferences.Get(m_folderLocationCategory, m_uploadReportFolderProperty, defaultFolder);
                return ValidateFolder(targetFolder, defaultFolder, "folder for upload report");
            }

            set
            {
                AppPreferences.Set(m_folderLocationCategory, m_uploadReportFolderProperty, value);
            }
        }

        public string TempFolderForCopy
        {
            get
            {
                // The user's temporary folder (a fixed drive path does not exist on every machine);
                // it is still passed through ValidateFolder, so it is created when missing.
                string defaultFolder = Path.GetTempPath();
                string targetFolder = AppPreferences.Get(m_folderLocationCategory, m_tempFolderForCopyProperty, defaultFolder);
                return ValidateFolder(targetFolder, defaultFolder, "temp folder for copy");
            }

            set
            {
                AppPreferences.Set(m_folderLocationCategory, m_tempFolderForCopyProperty, value);
            }
        }

        public string ArchiveFolder
        {
            get
            {
                // The default is the fixed subpath Autoloader then Archive below the Personal
                // folder.
                string defaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar
                    + "Autoloader" + Path.DirectorySeparatorChar + "Archive";
                string targetFolder = AppPreferences.Get(m_folderLocationCategory, m_archiveFolderProperty, defaultFolder);
                return ValidateFolder(targetFolder, defaultFolder, "folder for archiving");
            }

            set
            {
                AppPreferences.Set(m_folderLocationCategory, m_archiveFolderProperty, value);
            }
        }

        public bool WarnUserIfThresholdHit
        {
            get
            {
                return AppPreferences.Get(m_scanOptionCategory, m_warnUserIfThresholdHit, true);
            }

            set
            {
                AppPreferences.Set(m_scanOptionCategory, m_warnUserIfThresholdHit, value);
            }
        }

        public int ScanWarningThreshold
        {
            get
            {
                // The getter clamps the value to the range 1 to 999999. A stored 0 or 1000000
                // reads back as 5000, while 1 and 999999 are kept.
                int defaultScanWarningThreshold = 5000;
                int threshold = AppPreferences.Get(m_scanOptionCategory, m_scanWarningThreshold, defaultScanWarningThreshold);
                if (threshold < 1 || threshold > 999999)
                    threshold = defaultScanWarningThreshold;
                return threshold;
            }

            set
            {
                // The setter does not check the range, so an out-of-range value is stored as given
                // and is only replaced by the default when it is read.
                AppPreferences.Set(m_scanOptionCategory, m_scanWarningThreshold, value);
            }
        }

        /// <summary>
        /// This property has only a getter, so this class never writes the key, and it reads as
        /// false until some other code stores a value.
        /// </summary>
        public bool UnknownFileToMSS
        {
            get
            {
                bool defaultValue = false;
                return AppPreferences.Get(m_uploadOptionCategory, m_unknownFileToMSS, defaultValue);
            }
        }


        private static Connectivity.Common.ApplicationClass CommonApp
        {
            get { return Connectivity.Common.CommonApp.Instance; }
        }

        /// <summary>
        /// The setters only call Set, and this method is the only one here that calls the store's
        /// Save.
        /// </summary>
        public void Save()
        {
            AppPreferences.Save();
        }

        /// <summary>
        /// Returns a folder path that exists, or an empty string when neither path can be used, and
        /// callers must be ready for the empty case. Directory.CreateDirectory also succeeds when
        /// the folder already exists, so an existing stored path is returned unchanged.
        /// </summary>
        private static string ValidateFolder(string targetFolder, string defaultFolder, string description)
        {
            try
            {
                Directory.CreateDirectory(targetFolder);
                return targetFolder;
            }
            catch (Exception ex)
            {
                // Reached when the stored path cannot be created, for example a drive that is not
                // present. The error is logged and the default is used instead.
                BApplication.Instance.LogFile.Log("Error in creating " + description, ex);
                try
                {
                    // The default is created only when it is missing, and then returned.
                    if (!Directory.Exists(defaultFolder))
                    {
                        Directory.CreateDirectory(defaultFolder);
                    }
                    return defaultFolder;
                }
                catch (Exception ex2)
                {
                    BApplication.Instance.LogFile.Log("Error in using default " + description, ex2);
                    // An empty string means that both the stored path and the default failed, and
                    // each failure has already been logged.
                    return string.Empty;
                }
            }
        }
    }
}
