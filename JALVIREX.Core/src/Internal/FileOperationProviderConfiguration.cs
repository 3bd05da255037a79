/*
 * Builds the core's own snapshot of a provider's configuration from the add-in host view in a
 * single constructor pass. Identity, display and about-box values are copied straight across,
 * while the tunable settings are each wrapped in a Cfg object built from the host value. Most
 * setters are private, so only the constructor fills them. Properties and the two service
 * configurations have internal setters, so other core code can replace or attach them later.
 */
using System;
using System.Collections.Generic;
using HostViews = JALVIREX.AddInFramework.FileOperationProviders.HostViews;

namespace JALVIREX.Core.Internal
{
    /// <summary>
    /// The core's copy of a provider's configuration, read once from the add-in's
    /// <see cref="HostViews.IFileOperationProviderConfiguration"/> and then merged with the saved settings.
    /// </summary>
    internal class FileOperationProviderConfiguration
    {
        public FileOperationProviderConfiguration(HostViews.IFileOperationProviderConfiguration cfg)
        {
            Id = cfg.UniqueId;
            DisplayName = cfg.DisplayName;
            Icon = cfg.Icon;
            Enabled = new EnabledStatusCfg(cfg.Enabled);
            Instances = new IntegerCfg(cfg.Instances);
            Processes = new ProcessesTypeCfg(cfg.Processes);
            LoadOnDemand = new BoolCfg(cfg.LoadOnDemand);
            UnloadAfterMinutesofInactivity = new IntegerCfg(cfg.UnloadAfterMinutesOfInactivity);
            ShowAboutInfo = new BoolCfg(cfg.ShowAboutInfo);
            Version = cfg.Version;
            BrandLogo = cfg.BrandLogo;
            ReleaseInfo = cfg.ReleaseInfo;
            Copyright = cfg.Copyright;
            LicenseInfoSource = cfg.LicenseInfoSource;
            Credits = cfg.Credits;
            // Properties() is a method call on the host view, made once here, and its result is
            // turned into core ProviderProperty objects by ToCoreProviderPropertyArray.
            Properties = cfg.Properties().ToCoreProviderPropertyArray();
        }

        public Guid Id { get; private set; }
        public string DisplayName { get; private set; }
        public byte[] Icon { get; private set; }
        public EnabledStatusCfg Enabled { get; private set; }
        public IntegerCfg Instances { get; private set; }
        public ProcessesTypeCfg Processes { get; private set; }
        public BoolCfg LoadOnDemand { get; private set; }
        public IntegerCfg UnloadAfterMinutesofInactivity { get; private set; }
        public BoolCfg ShowAboutInfo { get; private set; }
        public string Version { get; private set; }
        public byte[] BrandLogo { get; private set; }
        public string ReleaseInfo { get; private set; }
        public string Copyright { get; private set; }
        public string LicenseInfoSource { get; private set; }
        public string Credits { get; private set; }
        public IEnumerable<ProviderProperty> Properties { get; internal set; }
        /// <summary>
        /// The constructor never sets this or FilePropertyServiceCfg, so both stay null until other
        /// core code assigns them.
        /// </summary>
        public FileReferenceServiceConfiguration FileReferenceServiceCfg { get; internal set; }
        public FilePropertyServiceConfiguration FilePropertyServiceCfg { get; internal set; }
    }
}
