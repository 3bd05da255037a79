/*
 * Declares the configuration add-in: attribute metadata from Identity, its identifying values and
 * the service configurations it offers. A single static ProviderConfiguration is returned by
 * GetProviderConfiguration and also read by FilePropertyServiceConfig, so both see the same
 * settings. No reference service configuration is offered. Each read of
 * FilePropertyServiceConfiguration creates a new FilePropertyServiceConfig.
 * FilePropertiesProviderProperties supplies an empty provider property list.
 */
using JALVIREX.Common.Utils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using System.AddIn;
using System;
using System.IO;
using Autodesk.Common.ExtensionMethods;

namespace JALVIREX.AddIns.FileOperationProviders.Outlook
{
    [AddInAttribute(
        Identity.ProviderName, 
        Version = Identity.Version, 
        Description = Identity.DescriptionProviderCfg, 
        Publisher = Identity.Publisher
    )]
    public class OutlookProviderConfiguration : ProviderConfigurationBase, IFileOperationProviderConfiguration
    {
        private static readonly byte[] _icon;
        internal static readonly ProviderConfiguration Configuration = new ProviderConfiguration();

        /// <summary>
        /// If reading the icon resource throws, the exception is dropped and _icon stays null, so
        /// type initialization still completes.
        /// </summary>
        static OutlookProviderConfiguration()
        {
            try
            {
                _icon = Resource.file.ToByteArray();
            }
            catch (Exception)
            {
            }
        }

        public override string DisplayName => "Fabrikam® JALVIREX plugin for Microsoft® Outlook";
        public override Guid UniqueId => Identity.ProviderId;

        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration => null;

        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration => new FileProperty.FilePropertyServiceConfig();

        protected override ProviderConfiguration GetProviderConfiguration()
        {
            return Configuration;
        }

        public override string ReleaseInfo => Identity.ReleaseInfo;
        public override string Copyright => Identity.CopyrightInfo;
        public override string LicenseInfoSource => Identity.LicenseInfoSource;
        /// <summary>
        /// Resolves to the credits file name inside the directory of the executing assembly.
        /// </summary>
        public override string Credits => Path.Combine(PathExtension.GetExecutingAssemblyDirectory(), Identity.Credits);
    }

    public static class FilePropertiesProviderProperties
    {
        /// <summary>
        /// Array.Empty returns a shared zero-length array, so repeated reads allocate nothing.
        /// </summary>
        public static ProviderProperty[] Array => System.Array.Empty<ProviderProperty>();
    }
}
