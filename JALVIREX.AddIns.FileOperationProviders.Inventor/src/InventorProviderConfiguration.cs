/*
 * Describes the provider to the add-in host: its display name, icon and unique id, plus new
 * reference and property service configuration objects on each property access. The static
 * Configuration field is a single ProviderConfiguration read by both config classes and returned
 * by GetProviderConfiguration. The icon bytes are read from the resources once, in the static
 * constructor.
 */
using Autodesk.Common.ExtensionMethods;
using JALVIREX.AddIns.FileServices.Inventor;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using System;
using System.AddIn;

namespace JALVIREX.AddIns.FileOperationProviders.Inventor
{
    [AddIn(Identity.ProviderName, Version = Identity.Version, Description = Identity.DescriptionProviderCfg, Publisher = Identity.Publisher)]
    public class InventorProviderConfiguration : ProviderConfigurationBase, IFileOperationProviderConfiguration
    {
        private static readonly byte[] _icon;
        internal static readonly ProviderConfiguration Configuration = new ProviderConfiguration();

        public override string DisplayName => Identity.DisplayName;

        public override byte[] Icon => _icon;

        public override Guid UniqueId => Identity.ProviderId;

        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration => new FileReferenceServiceConfig();

        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration => new FilePropertyServiceConfig();

        static InventorProviderConfiguration()
        {
            try
            {
                // If reading the resource throws, the exception is swallowed and _icon stays null,
                // so Icon returns null instead of type initialization failing.
                _icon = Resource.file.ToByteArray();
            }
            catch
            {
                //it is intentionally not rethrowing an exception
            }
        }

        protected override ProviderConfiguration GetProviderConfiguration() => Configuration;
    }
}
