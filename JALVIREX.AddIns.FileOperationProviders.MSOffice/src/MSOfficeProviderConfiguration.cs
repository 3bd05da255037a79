using System;
using System.AddIn;
using System.IO;
using Autodesk.Common.ExtensionMethods;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.Common.Utils;

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice
{
    [AddIn(Identity.DisplayName, Version = Identity.Version, Description = Identity.DescriptionProviderCfg, Publisher = Identity.Publisher)]
    public class MSOfficeProviderConfiguration : ProviderConfigurationBase, IFileOperationProviderConfiguration
    {
        #region IFileOperationProviderConfiguration members
        public override string DisplayName
        {
            get { return Identity.ProviderName; }
        }

        /// <summary>
        /// Stays null if loading the icon resource failed, so Icon may return null.
        /// </summary>
        private static readonly byte[] _icon;

        public override byte[] Icon
        {
            get { return _icon; }
        }

        public override Guid UniqueId
        {
            get { return Identity.ProviderId; }
        }

        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration
        {
            get { return null; }
        }

        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration
        {
            get
            {
                return new FilePropertyServiceConfig();
            }
        }

        #endregion

        #region Configuration 

        /// <summary>
        /// Its static initializer runs before the static constructor body, so it exists even when
        /// icon loading fails.
        /// </summary>
        internal static readonly ProviderConfiguration Configuration = new ProviderConfiguration();

        static MSOfficeProviderConfiguration()
        {
            try
            {
                // Any exception from converting the resource is swallowed, leaving _icon null
                // instead of failing type initialization.
                _icon = Resource.file.ToByteArray();
            }
            catch
            {
            }
        }

        protected override ProviderConfiguration GetProviderConfiguration()
        {
            return Configuration;
        }

        #endregion

        public override string ReleaseInfo
        {
            get { return Identity.ReleaseInfo; }
        }

        public override string Copyright
        {
            get { return Identity.CopyrightInfo; }
        }

        public override string LicenseInfoSource
        {
            get { return Identity.LicenseInfoSource; }
        }

        public override string Credits
        {
            // Resolved against the directory of the executing assembly each time it is read.
            get { return Path.Combine(PathExtension.GetExecutingAssemblyDirectory(), Identity.Credits); }
        }
    }
}
