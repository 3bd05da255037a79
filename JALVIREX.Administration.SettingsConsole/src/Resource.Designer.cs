namespace JALVIREX.Administration.SettingsConsole
{
    /// <summary>
    /// The console's strings (from Resource.resx).
    /// </summary>
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("JALVIREX.Administration.SettingsConsole.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string ApplicationName
        {
            get { return ResourceManager.GetString("ApplicationName", Culture); }
        }

        internal static string ChangesNotSaved
        {
            get { return ResourceManager.GetString("ChangesNotSaved", Culture); }
        }

        internal static string InvalidStartUpArugument
        {
            get { return ResourceManager.GetString("InvalidStartUpArugument", Culture); }
        }

        internal static string RestoreDefaultsConfirmation
        {
            get { return ResourceManager.GetString("RestoreDefaultsConfirmation", Culture); }
        }

        internal static string SettingsConsoleLaunchFailed
        {
            get { return ResourceManager.GetString("SettingsConsoleLaunchFailed", Culture); }
        }

        internal static string Title_About
        {
            get { return ResourceManager.GetString("Title_About", Culture); }
        }

        internal static string Title_Error
        {
            get { return ResourceManager.GetString("Title_Error", Culture); }
        }

        internal static string Title_RestoreDefaults
        {
            get { return ResourceManager.GetString("Title_RestoreDefaults", Culture); }
        }

        internal static string UnableToConnectToService
        {
            get { return ResourceManager.GetString("UnableToConnectToService", Culture); }
        }

        internal static string VersionLabel
        {
            get { return ResourceManager.GetString("VersionLabel", Culture); }
        }
    }
}
