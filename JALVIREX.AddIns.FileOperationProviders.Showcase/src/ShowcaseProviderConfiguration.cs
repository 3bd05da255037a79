/*
 * Describes the provider to the host: display name, icon, unique id and the available service
 * configurations. A single static ProviderConfiguration is shared by every instance of this class
 * and by FileReferenceServiceConfig. FileReferenceServiceConfig returns that object's
 * ReferenceService section, so both read the same settings. The icon bytes are loaded once in the
 * static constructor. No property service configuration is offered.
 */
using System;
using System.AddIn;
using Autodesk.Common.ExtensionMethods;
using JALVIREX.AddIns.FileOperationProviders.Showcase;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;

namespace JALVIREX.AddIns.FileOperationProviders.Showcase
{
    /// <summary>
    /// Configuration for 
    /// <see cref="Identity.DisplayName">Showcase® plugin for JALVIREX</see>
    /// </summary>
    [AddIn(Identity.ProviderName, Version = Identity.Version, Description = Identity.DescriptionProviderCfg, Publisher = Identity.Publisher)]
    public class ShowcaseProviderConfiguration : ProviderConfigurationBase, IFileOperationProviderConfiguration
    {
        /// <summary>
        /// Shared static state. FileReferenceServiceConfig reads its ReferenceService section.
        /// </summary>
        internal static readonly ProviderConfiguration Configuration = new ProviderConfiguration();

        private static readonly byte[] _icon;

        /// <summary>
        /// If the resource conversion throws, the exception is swallowed and _icon stays null. Icon
        /// then returns null instead of the type failing to initialize.
        /// </summary>
        static ShowcaseProviderConfiguration()
        {
            try
            {
                _icon = Resource.file.ToByteArray();
            }
            catch (Exception e)
            {
            }
        }

        public override string DisplayName
        {
            get { return Identity.DisplayName; }
        }

        public override byte[] Icon
        {
            get { return _icon; }
        }

        public override Guid UniqueId { get { return Identity.ProviderId; } }

        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration
        {
            // Builds a new wrapper on each read, but every wrapper returns the same static
            // section.
            get { return new FileReferenceServiceConfig(); }
        }

        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration
        {
            // Null means no property service, consistent with the provider's FilePropertyService
            // throwing.
            get { return null; }
        }

        protected override ProviderConfiguration GetProviderConfiguration()
        {
            return Configuration;
        }
    }

    public class FileReferenceServiceConfig : FileReferenceServiceConfigurationBase, IFileReferenceServiceConfiguration
    {
        /// <summary>
        /// Returns the section of the shared static configuration instead of building its own.
        /// </summary>
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils.FileReferenceServiceConfig GetFileReferenceServiceConfiguration()
        {
            return ShowcaseProviderConfiguration.Configuration.ReferenceService;
        }
    }
}
