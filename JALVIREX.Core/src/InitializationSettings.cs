using System.Collections.Generic;
using System.Linq;
using JALVIREX.Logger;

namespace JALVIREX.Core
{
    /// <summary>
    /// What the core is started with: the pipeline folder (with its add-in segments), extra folders
    /// to look for providers in, whether every provider is loaded at start, the rolling-log
    /// configuration and where the core's and the providers' configuration files live (blank: the
    /// application's persistent location).
    /// </summary>
    public class InitializationSettings
    {
        public InitializationSettings(string pipelineDirectory)
            : this(pipelineDirectory, null, false, null, null)
        {
        }

        public InitializationSettings(string pipelineDirectory, IEnumerable<string> providerLookupPaths, bool forceInitialLoadOfAllProviders,
            JalvirexRollingLogConfiguration rollingLogConfig, string coreConfigurationFileLocation)
        {
            PipelineDirectory = pipelineDirectory;
            ProviderLookupPaths = providerLookupPaths != null ? providerLookupPaths.ToList() : new List<string>();
            ForceInitialLoadOfAllProviders = forceInitialLoadOfAllProviders;
            RollingLogConfig = rollingLogConfig;
            JalvirexCoreConfigurationFileLocation = coreConfigurationFileLocation;
        }

        public string PipelineDirectory { get; private set; }

        public IEnumerable<string> ProviderLookupPaths { get; private set; }

        public bool ForceInitialLoadOfAllProviders { get; private set; }

        public JalvirexRollingLogConfiguration RollingLogConfig { get; private set; }

        public string JalvirexCoreConfigurationFileLocation { get; private set; }

        /// <summary>Where each provider's custom configuration folder is made; blank for the default location.</summary>
        public string JalvirexProvidersCustomConfigurationFileLocation { get; set; }
    }
}
