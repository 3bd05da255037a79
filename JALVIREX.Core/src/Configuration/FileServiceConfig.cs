/*
 * Base for the converted service configurations and holds the settings every file service kind
 * shares. The setters are internal, so only this assembly fills them in, as FileRefServiceConfig's
 * constructor does.
 */
using JALVIREX.AddInFramework.FileOperationProviders.HostViews;

namespace JALVIREX.Core.Configuration
{
    internal abstract class FileServiceConfig
    {
        protected FileServiceConfig()
        {
        }

        #region Properties

        public EnabledStatusCfg Enabled { get; internal set; }

        public BoolCfg ThreadSafe { get; internal set; }

        public BoolCfg CacheEnabled { get; internal set; }

        public StringsCfg SupportedExtensions { get; internal set; }

        public StringsCfg UnsupportedExtensions { get; internal set; }

        public IntegerCfg Priority { get; internal set; }

        #endregion Properties
    }
}
