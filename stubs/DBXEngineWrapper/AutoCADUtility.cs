// Stand-in for the native drawing-engine wrapper DBXEngineWrapper (engine start-up and parameters).
// No drawing engine is installed; the stand-in keeps the search paths it is started or refreshed
// with, on which references are resolved, and reads drawings in the plain text form described in
// DrawingFile.cs.
namespace DBXEngineWrapper
{
    public class AutoCADUtility
    {
        /// <summary>The search paths the host was started or last refreshed with.</summary>
        public static string SearchPaths { get; private set; }

        public static void InitializeHostApp(string searchPaths, string machineRegProductKey, string userRegProductKey)
        {
            SearchPaths = searchPaths;
        }

        public static void UpdateHostAppParam(string searchPaths, string machineRegProductKey, string userRegProductKey)
        {
            SearchPaths = searchPaths;
        }

        public static void CleanupHostApp()
        {
            SearchPaths = null;
        }
    }
}
