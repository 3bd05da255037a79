/*
 * Builds three folder paths: two machine-wide under CommonApplicationData and one per-user under
 * LocalApplicationData. Each keeps a literal {0} placeholder that must be filled, for example with
 * string.Format, before the path is used.
 */
namespace JALVIREX.Common.Utils
{
    public static class ApplicationEnvironment
    {
        public static string PersistentLocation => System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) 
                                             + @"\Autodesk\{0}\File Operations System\";

        public static string LogPath => System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)
                                             + @"\Autodesk\{0}\File Operations System\Logs\";

        public static string PersistentProviderCustomConfigurationLocation
        {
            get
            {
                // Per-user, unlike the other two paths.
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Autodesk\{0}\File Operations System\Plugins\";
            }
        }
    }
}
