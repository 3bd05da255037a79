using System.Configuration;

namespace Connectivity.Request.Runtime.Configuration
{
    /// <summary>
    /// Settings of the running program's configuration file.
    /// </summary>
    public static partial class ConfigUtil
    {
        /// <summary>
        /// The appSettings value under the key (a hosted add-in's ConfigFile first), or null when
        /// the files have none.
        /// </summary>
        public static string GetApplicationSetting(string key)
        {
            return FileSetting(key) ?? ConfigurationManager.AppSettings[key];
        }
    }
}
