using System;
using System.Configuration;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using JALVIREX.Client.SDK;
using JALVIREX.Client.SDK.Common;
using JALVIREX.Common.Utils;
using JALVIREX.Logger;
using JALVIREX.Service.Initializer;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace JALVIREX.Testing.Common
{
    /// <summary>
    /// Holds one process-wide JALVIREX API, created on first use from app settings and shared by all
    /// tests.
    /// </summary>
    public class JalvirexApiHelper : IDisposable
    {
        private static IJalvirexApi m_jalvirexApi;
        private static readonly object m_jalvirexApiLock = new object();
        private bool m_IsDisposed;
        private static JALVIREXServiceStartMode m_JALVIREXServiceStartMode;

        public static IJalvirexApi JalvirexApi
        {
            get
            {
                lock (m_jalvirexApiLock)
                {
                    if (m_jalvirexApi == null)
                    {
                        // The first read blocks until startup finishes, so it reads configuration and
                        // starts the service in the mode that configuration selects.
                        InitJalvirexAPI().Wait();
                    }

                    return m_jalvirexApi;
                }
            }
            private set
            {
                m_jalvirexApi = value;
            }
        }

        /// <summary>
        /// Gets the JALVIREX service start mode.
        /// </summary>
        /// <value>
        /// The service start mode.
        /// </value>
        public static JALVIREXServiceStartMode ServiceStartMode
        {
            get
            {
                return m_JALVIREXServiceStartMode;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has JALVIREX has been already initialized.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is JALVIREX been already initialized; otherwise, <c>false</c>.
        /// </value>
        public static bool IsJalvirexInitialized
        {
            get
            {
                return m_jalvirexApi != null;
            }
        }

        /// <summary>
        /// Starts the JALVIREX Windows service.
        /// </summary>
        public static void StartWindowsService()
        {
            // Service control does nothing unless the configured mode is WindowsService. Before
            // InitJalvirexAPI runs, the mode holds the enum's default value.
            if (ServiceStartMode == JALVIREXServiceStartMode.WindowsService)
            {
                JALVIREXWindowsServiceManager.Instance.StartJalvirexWinService();
            }
        }

        /// <summary>
        /// Stops the JALVIREX Windows service.
        /// </summary>
        public static void StopWindowsService()
        {
            if (ServiceStartMode == JALVIREXServiceStartMode.WindowsService)
            {
                JALVIREXWindowsServiceManager.Instance.StopJalvirexWinService();
            }
        }

        /// <summary>
        /// Restarts the JALVIREX Windows service.
        /// </summary>
        public static void RestartWindowsService()
        {
            if (ServiceStartMode == JALVIREXServiceStartMode.WindowsService)
            {
                JALVIREXWindowsServiceManager.Instance.RestartJalvirexWinService();
            }
        }

        /// <summary>
        /// Uninstalls the JALVIREX Windows service.
        /// </summary>
        public static void UninstallWindowsService()
        {
            if (ServiceStartMode == JALVIREXServiceStartMode.WindowsService)
            {
                JALVIREXWindowsServiceManager.Instance.UninstallJalvirexWinService();
            }
        }

        /// <summary>
        /// Clears the JalvirexAPI object. This method would clear the JALVIREX instance ID and re-set JalvirexAPI object to null.
        /// For the next call to JalvirexApi property, it would create a new instance of JalvirexAPI.
        /// </summary>
        public static void ClearJalvirexAPI()
        {
            ApplicationState.Instance.JALVIREXInstanceId = null;
            // The next JalvirexApi read runs InitJalvirexAPI again with a fresh instance id.
            m_jalvirexApi = null;
        }

        /// <summary>
        /// Initializes the JALVIREX API. 
        /// </summary>
        public static async Task InitJalvirexAPI()
        {
            // IsJalvirexInitialized only checks m_jalvirexApi. After ClearJalvirexAPI, initialization can run
            // again.
            if(IsJalvirexInitialized)
            {
                throw new InvalidOperationException("JALVIREX has been already initialized once.");
            }

            var instanceId = ConfigurationManager.AppSettings["JALVIREXInstanceId"];
            // A missing or blank setting is stored as an empty string, not null.
            ApplicationState.Instance.JALVIREXInstanceId = string.IsNullOrWhiteSpace(instanceId) ? string.Empty : instanceId;

            if (!Enum.TryParse(ConfigurationManager.AppSettings["JALVIREXServiceStartMode"], out JALVIREXServiceStartMode startMode))
            {
                // Assert.Fail throws, so a missing or unparsable mode stops the method here.
                Assert.Fail("'JALVIREXServiceStartMode' is not properly set.");
            }

            m_JALVIREXServiceStartMode = startMode;

            // A plain context is installed only when none is current. An existing context is kept.
            if(SynchronizationContext.Current == null)
            {
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            }

            var lc = JalvirexRollingLogExtensions.InitializeRollingLogConfig(new JalvirexLogNotifications(), ".");
            var remoteLogsPath = string.Empty;
            System.Collections.Generic.List<string> fileTypeInfo = null;
            // Both values are passed by ref and filled by the parser. They start as an empty
            // string and null.
            JALVIREX.Service.Initializer.Utils.ParseFileProviderConfigSettings(ref remoteLogsPath, ref fileTypeInfo);
            var coreConfigFilePath = ConfigurationManager.AppSettings["JALVIREX.Core.Configuration.ConfigFileLocation"];
            var initSettings = new CoreInitSettings(remoteLogsPath, fileTypeInfo, false, lc, coreConfigFilePath, JalvirexInitializationStatusCallback);
 
            // There is no default branch. A value that parses but matches none of these cases
            // leaves m_jalvirexApi null.
            switch (m_JALVIREXServiceStartMode)
            {
                case JALVIREXServiceStartMode.Direct:
                    await InitializeJALVIREXInDirectMode(initSettings);
                    break;

                case JALVIREXServiceStartMode.SelfHost:
                    await InitializeJALVIREXInSelfHostMode(initSettings);
                    break;

                case JALVIREXServiceStartMode.WindowsService:
                    await InitializeJALVIREXInWindowsServiceMode(initSettings);
                    break;

                case JALVIREXServiceStartMode.CustomHost:
                    await InitializeJALVIREXInCustomHostMode(initSettings);
                    break;
            }
        }

        private static async Task InitializeJALVIREXInDirectMode(CoreInitSettings initSettings)
        {
            m_jalvirexApi = new JalvirexCoreApi();
            try
            {
                await m_jalvirexApi.InitializeAsync(initSettings);
            }
            catch(AlreadyInitializedException)
            {
                // do nothing, if they were already initialized earlier
            }
        }

        private static async Task InitializeJALVIREXInSelfHostMode(CoreInitSettings initSettings)
        {
            var jalvirexApi = new JalvirexWcfServiceApi();
            // The API is stored before initialization, so IsJalvirexInitialized is already true even if
            // InitializeAsync throws. Another InitJalvirexAPI call then fails until ClearJalvirexAPI runs.
            m_jalvirexApi = jalvirexApi;
            try
            {
                await jalvirexApi.InitializeAsync(initSettings);
                // The service starts only after initialization succeeds. When
                // AlreadyInitializedException is caught, StartJalvirexService is skipped.
                await jalvirexApi.StartJalvirexService();
            }
            catch (AlreadyInitializedException)
            {
                // do nothing, if they were already initialized earlier
            }
        }

        private static async Task InitializeJALVIREXInWindowsServiceMode(CoreInitSettings initSettings)
        {
            var jalvirexApi = new JalvirexWcfServiceApi();
            m_jalvirexApi = jalvirexApi;
            try
            {
                // This installs the service but does not start it. Callers start it with
                // StartWindowsService.
                JALVIREXWindowsServiceManager.Instance.InstallJalvirexWinService();
                await jalvirexApi.InitializeAsync(initSettings);
            }
            catch (AlreadyInitializedException)
            {
                // do nothing, if they were already initialized earlier
            }
        }

        private static async Task InitializeJALVIREXInCustomHostMode(CoreInitSettings initSettings)
        {
            var jalvirexApi = new JalvirexWcfServiceApi();
            m_jalvirexApi = jalvirexApi;
            try
            {
                await jalvirexApi.InitializeAsync(initSettings);
            }
            catch (AlreadyInitializedException)
            {
                // do nothing, if they were already initialized earlier
            }
        }

        /// <summary>
        /// Each startup status step is written to Trace as "status = information".
        /// </summary>
        private static void JalvirexInitializationStatusCallback(InitializationStatusArgs status)
        {
            Trace.WriteLine($"{status.Status.ToString()} = {status.Information}");
        }

        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~JalvirexApiHelper()
        {
            Dispose(false);
        }

        /// <summary>
        /// m_jalvirexApi is static, so disposing any helper clears the API for every user. Only an
        /// explicit Dispose uninstalls the service. The finalizer path only marks the object
        /// disposed. The instance id is not reset here, unlike in ClearJalvirexAPI.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_IsDisposed)
            {
                if (disposing)
                {
                    UninstallWindowsService();

                    m_jalvirexApi = null;
                }

                m_IsDisposed = true;
            }
        }
    }
}
