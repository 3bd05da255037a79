using System;
using System.Collections.Generic;
using System.Linq;
using JALVIREX.Core.Utils;
using JALVIREX.Core.Internal;

namespace JALVIREX.Core.Caching {
    /// <summary>
    /// Singleton class to manage the caching configurations
    /// </summary>
    internal class FrameworkCacheConfigManager {
        #region Private members

        private List<FrameworkCacheConfig> m_FrameworkCacheConfigs;
        private FrameworkCacheConfig m_DefaultConfig;

        #endregion

        public event EventHandler PropertiesChangeApplied;

        #region Properties

        internal List<FrameworkCacheConfig> FrameworkCacheConfigs {
            get {
                return m_FrameworkCacheConfigs;
            }
            set {
                m_FrameworkCacheConfigs = value;
            }
        }

        internal FrameworkCacheConfig DefaultConfig {
            get {
                return m_DefaultConfig;
            }
            set {
                m_DefaultConfig = value;
            }
        }

        internal bool IsCacheEnabled { get; private set; }

        #endregion
        #region Constructors and init code

        /// <summary>
        /// Private so only the lazy singleton creates it; configs stay null until Initialize runs.
        /// </summary>
        private FrameworkCacheConfigManager() {
            DefaultConfig = FrameworkCacheConfig.GetDefaultConfig();
        }

        public void Initialize() {
            // Load the configurations from config file.            
            LoadCacheConfigurationsFromConfigFile();
        }

        private void LoadCacheConfigurationsFromConfigFile() {
            m_FrameworkCacheConfigs = new List<FrameworkCacheConfig>();           
            FrameworkCacheConfigSection frwCacheCfgSec =  System.Configuration.ConfigurationManager.GetSection("frameworkCacheSettings") as FrameworkCacheConfigSection;
            // A missing or wrongly typed frameworkCacheSettings section stops initialization.
            if(frwCacheCfgSec == null) {
                throw new System.InvalidOperationException(Resource.FrameworkCacheConfigSectionNotFoundException);
            }
            // The config file value overrides any earlier EnableCache or DisableCache call.
            IsCacheEnabled = frwCacheCfgSec.GeneralSettings.CacheEnabled;
            foreach (FrameworkCacheConfigEntry cacheConfigEntry in frwCacheCfgSec.FrameworkCacheConfigs) {
                m_FrameworkCacheConfigs.Add(new FrameworkCacheConfig(cacheConfigEntry));
            }
        }
        #endregion

        /// <summary>
        /// Lazy gives thread-safe creation on first access.
        /// </summary>
        private static readonly Lazy<FrameworkCacheConfigManager> _lazy = new Lazy<FrameworkCacheConfigManager>(() => new FrameworkCacheConfigManager());

        /// <summary>
        /// Instance corresponding to the singleton class
        /// </summary>
        public static FrameworkCacheConfigManager Instance {
            get { return _lazy.Value; }
        }

        /// <summary>
        /// Returns the configuration relevant to the given
        /// cache type
        /// </summary>
        public FrameworkCacheConfig GetConfiguration(FrameworkCacheTypes cacheType) {
            // If cache configurations are found then return the configuration                        
            if (m_FrameworkCacheConfigs != null) {
                // Return the configuration if it was found, otherwise null
                return m_FrameworkCacheConfigs.FirstOrDefault(x => x.Name.Equals(cacheType.ToString(), StringComparison.InvariantCultureIgnoreCase));                                          
            }
            return null;
        }

        /// <summary>
        /// Used to enable caching for the framework
        /// </summary>
        public void EnableCache() {
            IsCacheEnabled = true;
        }

        /// <summary>
        /// Used to disable caching for the framework
        /// </summary>
        public void DisableCache() {
            IsCacheEnabled = false;
        }

        /// <summary>
        /// Used to determine if caching is enabled for
        /// a particular file service
        /// </summary>
        public bool CheckIfCacheEnabledForService(SourceFile file, FrameworkCacheTypes cacheType) {
            // Only the References cache type is checked; every other type reports disabled.
            if(cacheType == FrameworkCacheTypes.FileReferencesCache)
                return CheckIfRefServiceCacheEnabledForFileType(file);
            return false;
        }        

        /// <summary>
        /// Used to determine if caching is enabled for the
        /// file type that is being dealt with
        /// </summary>
        private  bool CheckIfRefServiceCacheEnabledForFileType(SourceFile file) {

            IEnumerable<FileServiceConfiguration> enabledFSCs, disabledFSCs;
            FileOperationManager.Instance.CoreOperationManger.GetFileServiceConfigurations<AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceServiceConfiguration>(file, out enabledFSCs, out disabledFSCs);
            // True if any enabled reference service for this file has caching on.
            return enabledFSCs.Any(x => x.CacheEnabled.Value);
        }
    }
}
