/*
 * Describes the provider to the add-in host, drawing its text and id from Identity and its icon
 * from an embedded resource. One static ProviderConfiguration, built in the static constructor, is
 * shared by every instance and read by both service configuration classes, which are created anew
 * on each property access.
 */
using Autodesk.Common.ExtensionMethods;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.Common.Utils;
using System;
using System.AddIn;
using System.IO;

namespace JALVIREX.AddIns.FileOperationProviders.SolidWorks
{


    [AddIn(Identity.DisplayName
        , Version = Identity.Version
        , Description = Identity.DescriptionProviderCfg
        , Publisher = Identity.Publisher)]

    public class SolidWorksProviderConfiguration : ProviderConfigurationBase, IFileOperationProviderConfiguration
    {
        #region members

        /// <summary>
        /// Null when reading the resource failed, since the static constructor swallows that
        /// exception; Icon then returns null.
        /// </summary>
        private static readonly byte[] _icon;

        /// <summary>
        /// One instance per AppDomain, created before any member is used, and shared by
        /// GetProviderConfiguration and the two service configuration classes.
        /// </summary>
        internal readonly static ProviderConfiguration Configuration;
        #endregion

        #region Constructors
        static SolidWorksProviderConfiguration()
        {
            // Assigned before the try so a failing icon load cannot leave Configuration null.
            Configuration = new ProviderConfiguration();
            try
            {
                _icon = Resource.file.ToByteArray();
            }
            catch { }
        }
        #endregion

        #region Overriden Member Functions

        public override string DisplayName
        {
            get
            {
                return Identity.DisplayName;
            }
        }

        public override byte[] Icon
        {
            get
            {
                return _icon;
            }
        }

        public override Guid UniqueId
        {
            get
            {
                return Identity.ProviderId;
            }
        }

        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration
        {
            get
            {
                // A new object per access; the data it returns comes from the shared static
                // Configuration.
                return new FileReferenceServiceConfig();
            }
        }

        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration
        {
            get
            {
                return new FilePropertyServiceConfig();
            }
        }

        protected override ProviderConfiguration GetProviderConfiguration()
        {
            return Configuration;
        }

        #endregion

        #region IFileOperationsProviderConfiguration Members

        public override string ReleaseInfo
        {
            get
            {
                return Identity.ReleaseInfo;
            }
        }

        public override string Copyright
        {
            get
            {
                return Identity.CopyrightInfo;
            }
        }

        public override string LicenseInfoSource
        {
            get
            {
                return Identity.LicenseInfoSource;
            }
        }

        #endregion

        public override string Credits
        {
            get
            {
                // Resolved on each read against the folder of the running assembly, so the credits
                // file is expected next to the provider's binary.
                return Path.Combine(PathExtension.GetExecutingAssemblyDirectory(), Identity.Credits);
            }
        }

    }
}
