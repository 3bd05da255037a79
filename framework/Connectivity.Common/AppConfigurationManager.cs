using System.Configuration;

namespace Connectivity.Common
{
    /// <summary> The program's settings: the appSettings of its configuration file. </summary>
    public static class AppConfigurationManager
    {
        /// <summary> The setting's value, or null when it is not set. </summary>
        public static string GetString(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
