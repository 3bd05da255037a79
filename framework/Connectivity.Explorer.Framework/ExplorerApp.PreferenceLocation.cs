using System.IO;
using Connectivity.Common;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Where the application keeps a kind of preference file. </summary>
    public enum EPreferenceLocationType
    {
        /// <summary> The user's own preferences (roaming with the user). </summary>
        PERSONAL,
        User = PERSONAL,
        UserSettings = PERSONAL,
        EUserPreferences = PERSONAL,
    }

    public abstract partial class ExplorerApp
    {
        /// <summary> The folder of the kind of preference files, without a trailing separator; created when missing. </summary>
        public string GetPreferenceLocation(EPreferenceLocationType locationType)
        {
            return UserPreferences.GetStorageRoot(true).TrimEnd(Path.DirectorySeparatorChar);
        }
    }
}
