using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using JALVIREX.Logger;

namespace JALVIREX.Core.Configuration.Serializer
{
    /// <summary>
    /// Helper class to serialize/deserialize settings
    /// </summary>
    internal static class Utils
    {
        /// <summary>
        /// Serializes file access across all callers in the process. It does not guard against
        /// other processes.
        /// </summary>
        private static readonly object m_configFileAccess = new object();
        /// <summary>
        /// Loads user settings from given file. If the file doesn't exist returns default settings
        /// </summary>
        /// <param name="fileName">File to get settings from</param>
        /// <returns>Loaded user settings</returns>
        public static ConfigurationSettings LoadSettings(string fileName)
        {
            // Returned when the file is missing, so callers never get null lists from a first run.
            ConfigurationSettings result = new ConfigurationSettings
            {
                CoreProperties = new List<ProviderPropertyCfg>(),
                ProviderConfigurations = new List<ProviderCfg>()
            };
                lock (m_configFileAccess)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ConfigurationSettings));
                    if (!File.Exists(fileName))
                        return result;

                    using (StreamReader reader = new StreamReader(fileName))
                    {
                        // Malformed content throws InvalidOperationException, which is left to the
                        // caller.
                        return (ConfigurationSettings)serializer.Deserialize(reader) ?? result;
                    }
                }
        }

        /// <summary>
        /// Saves specified user settings to file
        /// </summary>
        /// <param name="fileName">File to save settings to</param>
        /// <param name="settings">Settings to save</param>
        public static void SaveSettings(string fileName, ConfigurationSettings settings)
        {
            lock (m_configFileAccess)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ConfigurationSettings));
                try
                {
                    // A bare file name gives an empty directory, and then the current directory is
                    // used.
                    string path = Path.GetDirectoryName(fileName);
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                    }

                    // CreateText truncates any existing file first. A failure while serializing
                    // can leave the file partial or empty, and the next load treats it as corrupt.
                    using (TextWriter writer = File.CreateText(fileName))
                    {
                        serializer.Serialize(writer, settings);
                    }
                }catch (UnauthorizedAccessException ex)
                 {
                    // No access rights to this file or folder
                    JalvirexRollingLog.Instance.LogError(ex);
                    // An access error is logged and rethrown under the same resource message the
                    // constructor uses.
                    throw new Exception(Resource.ConfigEx_UnauthorizedAccess,ex);

                 }catch (Exception ex) {
                    //log exceptions
                    JalvirexRollingLog.Instance.LogError(ex);
                    // Other errors are logged and rethrown with their original stack trace.
                    throw;
                }
            }
        }
    }
}
