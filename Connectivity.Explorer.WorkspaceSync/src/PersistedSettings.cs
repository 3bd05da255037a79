using System.IO;
using Connectivity.Common;

namespace Connectivity.Explorer.WorkspaceSync
{
    /// <summary>
    /// The user's workspace sync settings kept between sessions, in the user's preference folder
    /// (written and read through Util's settings serialization).
    /// </summary>
    public class PersistedSettings
    {
        private const string FileName = "WorkspaceSyncSettings.xml";

        public PersistedSettings(ViewModel.Settings settings)
        {
            Settings = settings;
        }

        /// <summary> The settings to save, or those loaded; null after a Load that found none. </summary>
        public ViewModel.Settings Settings { get; private set; }

        public void Save()
        {
            Util.SerializeSettings(SettingsFile, Settings);
        }

        public void Load()
        {
            Settings = Util.DeserializeSettings(null, SettingsFile);
        }

        private static string SettingsFile
        {
            get { return Path.Combine(UserPreferences.GetStorageRoot(true), FileName); }
        }
    }
}
