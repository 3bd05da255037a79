using System.Configuration;

namespace Connectivity.Application.Product
{
    /// <summary> The edition's internal settings, read from the program's configuration (appSettings). </summary>
    public class InternalConfigManager
    {
        private static readonly InternalConfigManager s_instance = new InternalConfigManager();

        public static InternalConfigManager Instance()
        {
            return s_instance;
        }

        /// <summary> The setting's value; string.Empty when it is not set. </summary>
        public string GetVaultProConfigration(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? string.Empty;
        }
    }
}
