/*
 * Holds the single process-wide core and starts it. Initialize runs under a lock and publishes a
 * new instance at once. It then applies the settings, obtains the configuration, loads the
 * providers and builds the reference and property services on the shared CoreOperationManager.
 * Status and warnings live in static members of CoreOperationManager, which report them through
 * the callback. Instance hands out the object only once both the instance field and the completion
 * flag are set. A failure clears the instance, reports Failed, logs the exception and rethrows it
 * wrapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALVIREX.Common.Utils;
using JALVIREX.Core.Configuration;
using JALVIREX.Core.FileProperties;
using JALVIREX.Core.FileReferences;
using JALVIREX.Core.Internal;
using JALVIREX.Logger;

namespace JALVIREX.Core
{
    /// <summary>
    /// The entry point of the file-operation core: started once per process with
    /// <see cref="Initialize"/>, it finds and loads the providers of the pipeline and then serves
    /// references, properties and configuration.
    /// </summary>
    public sealed class FileOperationManager
    {
        private static readonly object InitLock = new object();
        private static FileOperationManager _instance;
        /// <summary>
        /// Set only after every service is built, so Instance keeps throwing while Initialize is
        /// still running, even though _instance is already assigned.
        /// </summary>
        private static bool _initializationCompleted;

        private FileOperationManager()
        {
            CoreOperationManger = new CoreOperationManager();
        }

        /// <summary>
        /// The started core; throws until <see cref="Initialize"/> has completed.
        /// </summary>
        public static FileOperationManager Instance
        {
            get
            {
                // Read into a local so both checks and the return use the same reference, even if
                // a failing Initialize on another thread clears the field meanwhile.
                var instance = _instance;
                if (instance == null)
                {
                    throw new InvalidOperationException(Resource.FomInstanceEx_NotConfigured);
                }
                if (!_initializationCompleted)
                {
                    throw new InvalidOperationException(Resource.FomInstanceEx_InitializationNotCompleted);
                }
                return instance;
            }
        }

        public static bool IsInitialized => _instance != null && _initializationCompleted;

        internal CoreOperationManager CoreOperationManger { get; private set; }

        public IFileReferenceService References { get; private set; }

        public IFilePropertyService FileProperties { get; private set; }

        public IConfiguration Configuration { get; private set; }

        /// <summary>
        /// Starts the core: applies the settings, reads the saved configuration and loads the
        /// providers, reporting each step to <paramref name="statusCallback"/>. A second call throws.
        /// </summary>
        public static void Initialize(InitializationSettings settings, Action<InitializationStatusArgs> statusCallback)
        {
            lock (InitLock)
            {
                if (_instance != null)
                {
                    throw new InvalidOperationException(Resource.FomInitializeEx_AlreadyConfigured);
                }

                // The callback and status are static, so they are set before any step that can
                // report progress or fail, including the catch block below.
                CoreOperationManager.InitializationStatusCallback = statusCallback;
                CoreOperationManager.InitializationStatus = InitializationStatus.Initializing;
                var manager = new FileOperationManager();
                // Assigned before the steps run, so a second Initialize call hits the guard above
                // and throws instead of building another core.
                _instance = manager;
                try
                {
                    manager.CoreOperationManger.SetInitializationSettings(settings);
                    manager.Configuration = ConfigurationFactory.GetRegisteredConfigurationInstance(manager.CoreOperationManger);
                    manager.CoreOperationManger.LoadFileOperationProviders();
                    manager.References = new FileReferences.FileReferenceService(manager.CoreOperationManger);
                    manager.FileProperties = new FileProperties.FilePropertyService(manager.CoreOperationManger);
                    _initializationCompleted = true;

                    // Materialised once so the same warnings decide the status and go to the
                    // event; when there are none, the event gets null rather than an empty list.
                    var warnings = CoreOperationManager.InitWarningExceptions.ToList();
                    CoreOperationManager.InitializationStatus = warnings.Any() ? InitializationStatus.SucceededWithWarning : InitializationStatus.Succeeded;
                    CoreOperationManager.FireInitializeEvent(CoreOperationManager.InitializationStatus.ToString(), warnings.Any() ? warnings : null);
                }
                catch (Exception ex)
                {
                    // Clearing the field lets a later Initialize call pass the guard and try
                    // again.
                    _instance = null;
                    CoreOperationManager.InitializationStatus = InitializationStatus.Failed;
                    CoreOperationManager.FireInitializeEvent(ex.Message);
                    JalvirexRollingLog.Instance.LogError(ex);
                    throw new InvalidOperationException(Resource.FomInitFailed, ex);
                }
            }
        }

        /// <summary>
        /// The folder the core writes its rolling log to.
        /// </summary>
        public string GetServerLogPath()
        {
            return JalvirexRollingLog.Instance.RollingLogConfiguration.FileLocation;
        }
    }
}
