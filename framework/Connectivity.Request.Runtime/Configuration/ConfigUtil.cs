using System.Configuration;

namespace Connectivity.Request.Runtime.Configuration
{
    /// <summary>
    /// Settings of the running program's configuration file.
    /// </summary>
    public static partial class ConfigUtil
    {
        /// <summary>
        /// The appSettings value under the key, or null when the file has none.
        /// </summary>
        public static string GetApplicationSetting(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
