using System.Configuration;

namespace BulkUpload
{
    /// <summary>
    /// The run's settings from the application configuration (appSettings). In auto mode the gather
    /// step adds the data folder by itself, the prompts of the upload step are skipped and the
    /// upload dialog closes when done.
    /// </summary>
    public sealed class GlobalSettings
    {
        private static readonly GlobalSettings s_instance = new GlobalSettings();

        private GlobalSettings()
        {
            InAutoMode = ReadBool("AutoMode");
            SelectedDataFolder = ConfigurationManager.AppSettings["DataFolder"];
            PublishDwf = ReadBool("PublishDwf");
            IgnoreVaultedChildren = ReadBool("IgnoreVaultedChildren");
        }

        public static GlobalSettings Instance
        {
            get { return s_instance; }
        }

        public bool InAutoMode { get; set; }

        public string SelectedDataFolder { get; set; }

        public bool PublishDwf { get; set; }

        public bool IgnoreVaultedChildren { get; set; }

        private static bool ReadBool(string key)
        {
            bool value;
            return bool.TryParse(ConfigurationManager.AppSettings[key], out value) && value;
        }
    }
}
