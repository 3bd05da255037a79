/*
 * Runs the Jalvirex Windows service's install, uninstall, start, stop and restart batch files and
 * reports the service's state. All callers share one lazily created instance. Each public action
 * picks a batch file from a folder found relative to the current directory and runs it through the
 * shell with elevation. It waits for the batch file to finish and ignores any failure.
 * GetWindowsServiceStatus asks the service controller for the service by name and maps its status
 * onto serviceState, and it is the only way this class reports whether an action worked.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;


namespace JALVIREX.Testing.Common
{
    public class JALVIREXWindowsServiceManager
    {
        public enum JalvirexWindowsServiceStateType
        {
            start,
            stop,
            restart
        }
        public enum serviceState
        {
            NotInstalled,
            Running,
            Stopped,
            Paused,
            Stopping,
            Starting,
            Pending
        }

        /// <summary>
        /// Used only by the status lookup; the batch files carry their own service name.
        /// </summary>
        private string serviceName = "JALVIREXWindowsService";

        #region singleton pattern

        /// <summary>
        /// Lazy with the default mode creates the instance once, even if several threads ask for it
        /// at the same time.
        /// </summary>
        private static readonly System.Lazy<JALVIREXWindowsServiceManager> _lazy = new System.Lazy<JALVIREXWindowsServiceManager>(() => new JALVIREXWindowsServiceManager());

        private JALVIREXWindowsServiceManager() { }

        public static JALVIREXWindowsServiceManager Instance
        {
            get { return _lazy.Value; }
        }

        #endregion

        #region public, exposed methods to init windows service actions
        public void InstallJalvirexWinService()
        {
            InitiateInstallActionForWindowsService(true);
        }

        public void UninstallJalvirexWinService()
        {
            InitiateInstallActionForWindowsService(false);
        }

        public void StartJalvirexWinService()
        {
            InitiateStateActionForWindowsService(JalvirexWindowsServiceStateType.start);
        }

        public void StopJalvirexWinService()
        {
            InitiateStateActionForWindowsService(JalvirexWindowsServiceStateType.stop);
        }

        public void RestartJalvirexWinService()
        {
            InitiateStateActionForWindowsService(JalvirexWindowsServiceStateType.restart);
        }
        #endregion

        #region private, supporting methods

        private void InitiateInstallActionForWindowsService(bool installService)
        {
            string batchFolderPath = GetBatchFolderPath();
            string currentActionFile = installService ? Path.Combine(batchFolderPath, "InstallJALVIREXWindowsService.bat") :
                                                            Path.Combine(batchFolderPath, "UninstallJALVIREXWindowsService.bat");

            InitiateNewProcess(currentActionFile, true);
        }

        private void InitiateStateActionForWindowsService(JalvirexWindowsServiceStateType stateType)
        {
            string batchFolderPath = GetBatchFolderPath();

            string currentActionFile = string.Empty;
            // Any unlisted value leaves an empty file name; File.Exists then returns false and
            // nothing runs.
            switch (stateType)
            {
                case JalvirexWindowsServiceStateType.start:
                    currentActionFile = Path.Combine(batchFolderPath, "StartJALVIREXWindowsService.bat");
                    break;
                case JalvirexWindowsServiceStateType.stop:
                    currentActionFile = Path.Combine(batchFolderPath, "StopJALVIREXWindowsService.bat");
                    break;
                case JalvirexWindowsServiceStateType.restart:
                    currentActionFile = Path.Combine(batchFolderPath, "RestartJALVIREXWindowsService.bat");
                    break;
                default:
                    break;
            }
            InitiateNewProcess(currentActionFile, true);
        }
        private string GetBatchFolderPath()
        {
            // GetFullPath resolves against the process's current directory, so the result depends
            // on where the test runner starts. It tries three levels up, then two. If neither
            // folder exists, the batch names are later combined with an empty string and looked up
            // in the current directory.
            var relativePath = Path.GetFullPath(@"..\..\..\Tools\JALVIREXWindowsServiceBatchFiles");
            if (Directory.Exists(relativePath))
                return relativePath;

            //for testing per workflow
            relativePath = Path.GetFullPath(@"..\..\Tools\JALVIREXWindowsServiceBatchFiles");
            if (Directory.Exists(relativePath))
                return relativePath;

            return string.Empty;
        }

        private void InitiateNewProcess(string currentActionFile, bool runAsAdmin)
        {
            try
            {
                // A missing file means no process is started and nothing is reported.
                if (File.Exists(currentActionFile))
                {
                    using (var process = new Process())
                    {

                        process.StartInfo.FileName = currentActionFile;
                        // The runas verb only takes effect through shell execution, so
                        // UseShellExecute must stay true for the elevation request.
                        process.StartInfo.UseShellExecute = true;
                        if (runAsAdmin)
                            process.StartInfo.Verb = "runas";
                        process.Start();
                        // Blocks until the batch file ends, so the service action has finished its
                        // script before the caller goes on.
                        process.WaitForExit();
                        process.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public serviceState GetWindowsServiceStatus()
        {
            // Finds the service by an exact, case-sensitive name match; no match counts as not
            // installed.
            var windowsService = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName);

            if (windowsService == null)
                return serviceState.NotInstalled;

            switch (windowsService.Status)
            {
                case ServiceControllerStatus.Running: return serviceState.Running;
                case ServiceControllerStatus.Stopped: return serviceState.Stopped;
                case ServiceControllerStatus.Paused: return serviceState.Paused;
                case ServiceControllerStatus.StopPending: return serviceState.Stopping;
                case ServiceControllerStatus.StartPending: return serviceState.Starting;
                // The other controller statuses, such as ContinuePending and PausePending, all map
                // to Pending.
                default: return serviceState.Pending;
            }
        }

        #endregion
    }
}
