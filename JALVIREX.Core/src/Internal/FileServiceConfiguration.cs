using System;
using System.Collections.Generic;
using System.Linq;
using HostViews = JALVIREX.AddInFramework.FileOperationProviders.HostViews;

namespace JALVIREX.Core.Internal
{
    /// <summary>
    /// The core's copy of a provider service's configuration (references or properties), taken from
    /// the add-in at load and then merged with the saved settings.
    /// </summary>
    internal abstract class FileServiceConfiguration
    {
        /// <summary>The id of the provider that offers the service.</summary>
        public Guid Id { get; private set; }

        public string Name { get; private set; }

        public EnabledStatusCfg Enabled { get; internal set; }

        public BoolCfg CacheEnabled { get; internal set; }

        public BoolCfg ThreadSafe { get; internal set; }

        public StringsCfg SupportedExtensions { get; internal set; }

        public StringsCfg UnsupportedExtensions { get; internal set; }

        public IntegerCfg Priority { get; internal set; }

        public IEnumerable<ProviderProperty> Properties { get; internal set; }

        public abstract Type FileServiceConfigurationType { get; }

        internal abstract FileOperationProviderServiceId ServiceId { get; }

        internal abstract FileOperationProviderConfiguration ParentFileOperationProviderCfg { get; }

        /// <summary>
        /// Whether the service takes files with this extension ("dwg", ".dwg" and "*.dwg" are the
        /// same, in any case): listed as supported (or "*" is) and not listed as unsupported.
        /// </summary>
        public bool IsSupportedExtension(string extension)
        {
            var ext = Normalize(extension);
            var supported = SupportedExtensions?.Value ?? new List<string>();
            var unsupported = UnsupportedExtensions?.Value ?? new List<string>();
            return (supported.Any(e => Normalize(e) == ext || Normalize(e) == string.Empty) || supported.Contains("*"))
                && !unsupported.Any(e => Normalize(e) == ext);
        }

        private static string Normalize(string extension)
        {
            return (extension ?? string.Empty).TrimStart('*').TrimStart('.').Trim().ToUpperInvariant();
        }

        protected void Initialize(Guid id, string name, HostViews.EnabledStatusCfg enabled, HostViews.BoolCfg cacheEnabled, HostViews.BoolCfg threadSafe,
            HostViews.StringsCfg supportedExtensions, HostViews.StringsCfg unsupportedExtensions, HostViews.IntegerCfg priority, HostViews.ProviderProperty[] properties)
        {
            Id = id;
            Name = name;
            Enabled = new EnabledStatusCfg(enabled);
            CacheEnabled = new BoolCfg(cacheEnabled);
            ThreadSafe = new BoolCfg(threadSafe);
            SupportedExtensions = new StringsCfg(supportedExtensions);
            UnsupportedExtensions = new StringsCfg(unsupportedExtensions);
            Priority = new IntegerCfg(priority);
            Properties = properties.ToCoreProviderPropertyArray();
        }
    }
}
