using JALVIREX.Core;
using JALVIREX.Core.Extensions.Services;
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Initializer;
using System;
using System.Threading.Tasks;

namespace JALVIREX.Client.SDK

{
    /// <summary>
    ///     Api class for local (core) calls to JALVIREX environment.
    /// </summary>
    public sealed class JalvirexCoreApi : IJalvirexApi
    {
        #region Private Members

        /// <summary>
        ///     store the reference of the file reference api
        /// </summary>
        private JalvirexFileReferenceCoreApi m_fileReferenceApi;

        /// <summary>
        ///     store the reference of the file property api
        /// </summary>
        private JalvirexFilePropertyCoreApi m_filePropertyApi;

        /// <summary>
        ///     store the reference of the configuration api
        /// </summary>
        private JalvirexConfigurationCoreApi m_configurationApi;

        /// <summary>
        ///     store the reference of the Frameworkcache
        /// </summary>
        private JalvirexFrameworkCoreApi m_frameworkCoreApi;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Interface to utilize file references
        /// </summary>
        public IJalvirexFileReferenceApi FileReferenceApi { get { return m_fileReferenceApi; } }

        /// <summary>
        ///     Interface to fetch configurations
        /// </summary>
        public IJalvirexConfigurationApi ConfigurationApi { get { return m_configurationApi; } }

        /// <summary>
        ///     Interface to utilize file properties
        /// </summary>
        public IJalvirexFilePropertyApi FilePropertyApi
        {
            // Returns null until InitializeAsync has completed.
            get
            {
                return m_filePropertyApi;
            }
        }

        /// <summary>
        ///     Interface to utilize cache.
        /// </summary>
        public IJalvirexFrameworkApi FrameworkApi { get { return m_frameworkCoreApi; } }

        #endregion

        #region Public Methods

        /// <summary>
        ///     Initializes FilePropertyService api,
        ///     This method must be called first before attempting to access any method in the File Reference Api provided.
        /// </summary>
        /// <param name="coreInitSettings">
        /// <see cref="CoreInitSettings"/> specifying specific components to load FileOperationSystem
        /// </param>
        public Task InitializeAsync(CoreInitSettings coreInitSettings)
        {
            // Every API property stays null until the returned task completes, so callers must
            // await it before using them.
            return InitializeFileOperationSystemAsync(coreInitSettings);
        }

        /// <summary>
        ///     Initializes the providers and configurations. You'll need to provide the
        ///     details of location of provider and Pipeline folder to JALVIREX in CoreInitSettings instance
        /// </summary>
        /// <param name="coreInitSettings"></param>
        /// 
        private async Task InitializeFileOperationSystemAsync(CoreInitSettings coreInitSettings)
        {
            // Copies the caller's settings into the initializer's own settings type, including
            // provider folders, the pipeline folder, the logging config and the core config file
            // location.
            var initSettings = new InitializationSettings(coreInitSettings.ProviderPipelineFolder, coreInitSettings.ProviderFolderPaths, coreInitSettings.ForceInitialLoadOfAllProviders, coreInitSettings.RollingLogConfig, coreInitSettings.CoreConfigurationFileLocation);
            // Initialisation goes through a shared singleton, so it affects the whole process and
            // not just this instance.
            await JalvirexCoreInitializer.Instance.InitializeFileOperationSystem(initSettings, coreInitSettings.InitializationStatusCallback);
            // The sub-APIs are assigned only after core initialisation succeeds; if initialisation
            // throws, they remain null.
            this.m_fileReferenceApi = new JalvirexFileReferenceCoreApi();
            this.m_configurationApi = new JalvirexConfigurationCoreApi();
            this.m_filePropertyApi = new JalvirexFilePropertyCoreApi();
            this.m_frameworkCoreApi = new JalvirexFrameworkCoreApi();
        }

        /// <summary>
        /// Request the core engine to quit a specific operation.
        /// </summary>
        /// <param name="token">
        /// <see cref="OperationCancellationToken"/> that uniquely identifies an operation. This token
        /// is found at the top-level of <see cref="FileReferencesResult"/>
        /// and <see cref="FilePropertiesResult"/>
        /// </param>
        /// <returns>
        ///     Returns the state of cancellation requested.
        /// </returns>
        public OperationCancellationResult CancelOperation(OperationCancellationToken token)
        {
            // The cancel request is sent through the static ServiceBase, so it can cancel an
            // operation started by any API instance in the process.
            return ServiceBase.CancelOperation(token);
        }
        #endregion

    }
}
