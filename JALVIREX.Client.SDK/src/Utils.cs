using JALVIREX.Service.Initializer;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace JALVIREX.Client.SDK
{
    /// <summary>
    /// Public methods exposed by the JALVIREX Sdk.
    /// </summary>
    public static class Utils
    {
        #region Constants

        /// <summary>
        /// Value 9 is the Win32 SW_RESTORE show command, which restores a minimised window to its
        /// previous size and position.
        /// </summary>
        public const int SW_RESTORE = 9;

        /// <summary>
        /// Used with Process.GetProcessesByName, which matches the name without the ".exe"
        /// extension.
        /// </summary>
        private const string JALVIREXSettingsConsoleProcessName = "JALVIREXSettingsConsole";
        private const string JALVIREXSettingsConsoleExeName = "JALVIREXSettingsConsole.exe";

        #endregion

        #region  dll

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        /// <summary>
        /// Brings the thread that created the specified window into the foreground and activates the window.
        /// </summary>
        /// <param name="hWnd">A handle to the window that should be activated and brought to the foreground.</param>
        /// <returns></returns>
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        /// <summary>
        /// Sets the specified window's show state.
        /// </summary>
        /// <param name="hWnd">A handle to the window.</param>
        /// <param name="nCmdShow">Controls how the window is to be shown.</param>
        /// <returns></returns>
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        #endregion
        #region Public Methods
        
        /// <summary>
        /// This function spawns a process to launch the JALVIREX Settings Console application. If the PID for the client ID matches, it just 
        /// activates the already running application.
        /// </summary>
        /// <param name="jalvirexInstanceId">A unique string ID for the instance of FlowServer running, to match the PID</param>
        /// <param name="folderPath">The folder to look into to find the JALVIREX Settings Console application</param>
        public static void LaunchSettingsConsole(string jalvirexInstanceId, string folderPath)
        {
            // remove invalid characters from jalvirexInstanceId
            var invalidCharactersToRemove = new[] { '"', '\\' };
            // Surrounding quotes and backslashes are stripped first, so an id such as "\"abc\""
            // becomes abc. This must happen before the blank check below, otherwise a string of
            // only quotes would pass.
            jalvirexInstanceId = jalvirexInstanceId?.Trim(invalidCharactersToRemove);
            var absolutePathToApplication = "";

            if (string.IsNullOrWhiteSpace(jalvirexInstanceId))
            {
                throw new ArgumentNullException(nameof(jalvirexInstanceId));
            }

            if (string.IsNullOrWhiteSpace(folderPath))
            {
                throw new ArgumentNullException(nameof(folderPath));
            }

            if (!Directory.Exists(folderPath))
            {
                // Throws FileNotFoundException rather than DirectoryNotFoundException, and sets
                // the missing folder as FileName.
                throw new FileNotFoundException(Resource.PathNotFoundError, folderPath);
            }

            // Removes any trailing separators before the executable name is combined with the
            // folder.
            folderPath = folderPath.TrimEnd(Path.DirectorySeparatorChar);
            absolutePathToApplication = Path.Combine(folderPath, JALVIREXSettingsConsoleExeName);
            
            if (!File.Exists(absolutePathToApplication))
            {
                throw new FileNotFoundException(Resource.ExecutableNotFoundError, absolutePathToApplication);
            }

            PerformLaunchOperations(JALVIREXSettingsConsoleProcessName, jalvirexInstanceId, absolutePathToApplication);
        }

        public static bool ActivateApplicationWindowIfAlreadyRunning(string processName, string mutexStrWithClientID)
        {
            // Matches every process with this name, which can include the calling process itself.
            var processesFound = Process.GetProcessesByName(processName);
            Mutex mutex=null;

            if (processesFound != null && processesFound.Length > 0)
            {
                var currentProcessId = Process.GetCurrentProcess().Id;

                foreach (var process in processesFound)
                {
                    // The current process is skipped so that the console never tries to activate
                    // its own window.
                    if (currentProcessId != process.Id)
                    {
                        // A running console marks its instance with a named mutex
                        // "<prefix>_<pid>". Only a process that owns the mutex for this instance
                        // id is brought forward.
                        if (Mutex.TryOpenExisting(mutexStrWithClientID + "_" + process.Id, out mutex))
                        {
                            // Restore runs before SetForegroundWindow so that a minimised window
                            // becomes visible before it is activated.
                            ShowWindow(process.MainWindowHandle, SW_RESTORE);
                            SetForegroundWindow(process.MainWindowHandle);
                            return true;
                        }
                    }
                }

            }

            // Returns false when no other process matches, or when none of them holds the mutex
            // for this id.
            return false;
        }

        #endregion

        #region Private Methods
        private static void PerformLaunchOperations(string processName, string jalvirexInstanceId, string absolutePathToApplication)
        {
            // The id is quoted so that it reaches the console as one argument even if it contains
            // spaces.
            string cmdLineArgs = string.Format(CultureInfo.CurrentCulture, "\"{0}\"", jalvirexInstanceId);
            // The id is lower-cased, so instance ids that differ only in case share one mutex
            // name, for example JALVIREXSettingsConsole_abc.
            var mutexStrWithClientID = processName + "_" + jalvirexInstanceId.ToLower();

            if (!ActivateApplicationWindowIfAlreadyRunning(processName,mutexStrWithClientID))
            {
                SpawnNewProcess(absolutePathToApplication, cmdLineArgs);
            }
        }

        private static void SpawnNewProcess(string relativePathToApplication, string cmdLineArgs)
        {
            var startInfo = new ProcessStartInfo(relativePathToApplication)
            {
                Arguments = cmdLineArgs
            };

            var process = Process.Start(startInfo);
            // Blocks until the new console is idle and waiting for input, which means the launch
            // returns only after its message loop is running.
            process.WaitForInputIdle();
        }

        #endregion
    }
}
