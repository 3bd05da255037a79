/*
 * Reads appSettings values from a hosted add-in's configuration file, which is opened on first use
 * and kept until ConfigFile changes.
 */
using System.Configuration;

namespace Connectivity.Request.Runtime.Configuration
{
    public static partial class ConfigUtil
    {
        /// <summary>
        /// The configuration file of a hosted add-in (set by RequestRuntimeManager.Initialize), or
        /// null. Its appSettings come before the program's own.
        /// </summary>
        public static string ConfigFile
        {
            get { return s_configFile; }
            set
            {
                // Dropping the kept settings makes the next read open the new file instead of
                // answering from the old one.
                s_configFile = value;
                s_fileSettings = null;
            }
        }

        private static string s_configFile;

        private static KeyValueConfigurationCollection s_fileSettings;

        private static string FileSetting(string key)
        {
            // With no path set, or a path to a missing file, every key reads as null, so the
            // program's own settings are used instead.
            if (string.IsNullOrEmpty(s_configFile) || !System.IO.File.Exists(s_configFile))
                return null;
            if (s_fileSettings == null)
            {
                var map = new ExeConfigurationFileMap { ExeConfigFilename = s_configFile };
                s_fileSettings = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).AppSettings.Settings;
            }
            // A key the file lacks also yields null, which lets the caller fall back.
            KeyValueConfigurationElement element = s_fileSettings[key];
            return element == null ? null : element.Value;
        }
    }
}
