using JALVIREX.Client.SDK;
using JALVIREX.Common.Utils;
using System;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;

namespace JALVIREX.Testing.TestHarness
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// Held from startup until exit so the instance keeps a named mutex for its whole lifetime;
        /// released in OnExit.
        /// </summary>
        private static System.Threading.Mutex appMutexObj;

        /// <summary>
        /// Culture singleton type for this assembly; Main initializes it before any UI is created.
        /// </summary>
        internal class AssemblyCultureSingleton : global::Autodesk.Common.Globalize.AppDomainCultureSingletonBase<global::JALVIREX.Testing.TestHarness.App.AssemblyCultureSingleton>
        {
        }

        /// <summary>
        /// Last-chance handler for exceptions on the UI thread: the error is shown, then the whole
        /// application closes.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.ToString(), "Application Error", MessageBoxButton.OK, MessageBoxImage.Error);
            // Marked handled so WPF does not tear the process down itself before Shutdown runs
            // normally.
            e.Handled = true;
            Shutdown();
        }

        /// <summary>
        /// Explicit entry point so the culture singleton is initialized before the App object or
        /// any XAML is loaded.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            global::Autodesk.Common.Globalize.AppDomainCultureSingletonBase<global::JALVIREX.Testing.TestHarness.App.AssemblyCultureSingleton>.Initialize(null, null);
            App app = new JALVIREX.Testing.TestHarness.App();
            app.InitializeComponent();
            app.Run();
        }


        // Added to calculate start position of main window, once application object has finished its course.
        // Application -> MainWindow -> MainView -> Sub controls.
        public Point? StartAppPosition {
            get; private set;
        }

        /// <summary>
        /// Handles initialization that has to happen after the window has been created.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // This will raise a dialog box showing the error, and then close the application.
            // because of this is no failsafe mechanism at all!.
            this.DispatcherUnhandledException += this.App_DispatcherUnhandledException;

            // Check the user did not execute another instance of this application.
            // Prior to Synergy 2016 android GAMMA, it was the process name that uniquely identified a JALVIREX process. Now instead of having different process names for different JALVIREX instances, we will
            // have one process name but with instance id appended to it. This will result into having a unique pair of process name and instance id.
            // We need to do this, because, there is a requirement to run one processor simultaneously on the same machine, but it should be available on different service endpoints as per
            // provided instance id.
            var jalvirexInstanceId = System.Configuration.ConfigurationManager.AppSettings["JALVIREXInstanceId"];
            // A missing or blank JALVIREXInstanceId setting falls back to "TH", so the mutex name, the
            // ProgramData folder and the window title always carry an instance id.
            if (String.IsNullOrWhiteSpace(jalvirexInstanceId))
            {
                jalvirexInstanceId = "TH";
            }
            // Runs before any folder is created, so a second copy for the same instance id exits
            // without prompting for elevation.
            PerformApplicationRunningCheck(Process.GetCurrentProcess().ProcessName, jalvirexInstanceId);


            // Check that the application configuration folder has been created in the host machine (Program Data).
            // If custom location is given, do not create the folder.
            var configFilePath = ConfigurationManager.AppSettings["JALVIREX.Core.Configuration.ConfigFileLocation"];

            // Per-instance folder, e.g. C:\ProgramData\Autodesk\TH\File Operations System for the
            // default id.
            var appDefaultPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                                 @"\Autodesk\" + jalvirexInstanceId + @"\File Operations System";

            // Only the default location, or a custom one inside it, is created here; any other
            // custom location is left to whoever configured it.
            if (String.IsNullOrWhiteSpace(configFilePath) || IsCurrentOrSubDirectory(appDefaultPath, configFilePath))
            {
                if (!Directory.Exists(appDefaultPath))
                {
                    // Call an elevated process, that will run the creation of the directory. 
                    // This is used as according to UAC in windows the Program Data is a foolish folder, so 
                    // a plain call to Directory.CreateDirectory will fail.
                    // So instead, we call an elevated process. To execute the ProgramDataCreator.bat, requesting the creation 
                    // of the JALVIREX folder in the PROGRAM DATA folder for the instanceId.
                    CreateFolder(jalvirexInstanceId);
                }
            }

            // Stored after the checks so the window title and other readers see the same id used
            // for the mutex and folder.
            ApplicationState.Instance.JALVIREXInstanceId = jalvirexInstanceId;
        }

        /// <summary>
        /// Application will not run again if an instance is already running.
        /// </summary>
        private void PerformApplicationRunningCheck(string processName, string jalvirexInstanceId)
        {
            // Lowercased so ids differing only in case share one name, e.g.
            // "JALVIREX.Testing.TestHarness_th".
            var mutex = processName + "_" + jalvirexInstanceId.ToLower();
            // The check uses the name without the process id; a match brings the existing window
            // forward and this process ends with exit code 1.
            if (Utils.ActivateApplicationWindowIfAlreadyRunning(processName, mutex))
            {
                Environment.Exit(1);
                return;
            }

            // Use mutex to prevent two processes with the same process id.
            mutex = mutex + "_" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
            // Created with initial ownership on the UI thread; OnExit runs on that thread, which
            // ReleaseMutex requires.
            appMutexObj = new System.Threading.Mutex(true, mutex);
            appMutexObj.WaitOne();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            if (appMutexObj != null)
            {
                appMutexObj.ReleaseMutex();
            }

            base.OnExit(e);
        }

        /// <summary>
        /// Creates JALVIREX folder in Program Data for the instanceId given.
        /// </summary>
        private void CreateFolder(string jalvirexInstanceId)
        {
            // The batch file is looked up next to the executable, not in the working directory.
            string batchFilePath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "ProgramDataCreator.bat");
            batchFilePath = Path.GetFullPath(batchFilePath);

            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.UseShellExecute = true;
            startInfo.FileName = batchFilePath;
            startInfo.Arguments = jalvirexInstanceId;
            startInfo.WorkingDirectory = String.Empty;
            // "runas" raises a UAC prompt and only works with UseShellExecute set to true.
            startInfo.Verb = "runas";
            using (Process process = Process.Start(startInfo))
            {
                // Blocks startup until the elevated script finishes, so the folder exists before
                // the rest of the app reads it.
                process.WaitForExit();
                process.Close();
            }
        }

        /// <summary>
        /// Determines whether [is current or sub directory].
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="child">The child.</param>
        /// <returns></returns>
        private bool IsCurrentOrSubDirectory(string parent, string child)
        {
            // Clean up the parent first
            var parentFullPath = System.IO.Path.GetFullPath(Environment.ExpandEnvironmentVariables(parent)).ToLowerInvariant();

            // Get the child.
            var childFullPath = System.IO.Path.GetFullPath(Environment.ExpandEnvironmentVariables(child)).ToLowerInvariant();
            // Comparison is on lowercased, expanded full paths, so "%ProgramData%\Autodesk\TH\File
            // Operations System\Config" matches the default folder.
            return childFullPath.Contains(parentFullPath);
        }

    }
}
