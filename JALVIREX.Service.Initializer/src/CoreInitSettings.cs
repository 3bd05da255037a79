using System;
using System.Collections.Generic;
using JALVIREX.Common.Utils;
using JALVIREX.Logger;

namespace JALVIREX.Service.Initializer
{
    /// <summary>
    /// What a host starts the file-operation system with: the pipeline folder, extra provider
    /// folders, whether every provider is loaded at start, the rolling-log configuration, the core's
    /// configuration file location and a callback for the initialization status.
    /// </summary>
    public class CoreInitSettings
    {
        public CoreInitSettings(string providerPipelineFolder, List<string> providerFolderPaths, bool forceInitialLoadOfAllProviders,
            JalvirexRollingLogConfiguration rollingLogConfig, string customConfigurationFile = null, Action<InitializationStatusArgs> callback = null)
        {
            ProviderPipelineFolder = providerPipelineFolder;
            ProviderFolderPaths = providerFolderPaths ?? new List<string>();
            ForceInitialLoadOfAllProviders = forceInitialLoadOfAllProviders;
            RollingLogConfig = rollingLogConfig;
            CoreConfigurationFileLocation = customConfigurationFile;
            InitializationStatusCallback = callback;
        }

        public string ProviderPipelineFolder { get; private set; }

        public List<string> ProviderFolderPaths { get; private set; }

        public bool ForceInitialLoadOfAllProviders { get; private set; }

        public JalvirexRollingLogConfiguration RollingLogConfig { get; private set; }

        public string CoreConfigurationFileLocation { get; private set; }

        public Action<InitializationStatusArgs> InitializationStatusCallback { get; private set; }
    }
}
