/*
 * Entry point that the System.AddIn pipeline discovers through its attributes, tagged with the
 * provider id as UniqueId qualification data. Each instance owns one reference provider and one
 * property provider for its whole life and exposes them through the service properties, while a
 * fresh configuration object is built on each request.
 */
using System.AddIn;
using System.AddIn.Pipeline;

using Autodesk.Common.Globalize;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.Common.Utils;

namespace JALVIREX.AddIns.FileOperationProviders.SolidWorks
{
    [AddIn(Identity.DisplayName
        , Version = Identity.Version
        , Description = Identity.DescriptionProvider
        , Publisher = Identity.Publisher)]
    [QualificationData("UniqueId", Identity.ProviderIdString)]
    public class SolidWorksProvider : FileOperationProviderBase, IFileOperationProvider
    {
        /// <summary>
        /// Created once and returned on every access, so state kept between calls, such as the
        /// cached thumbnail, survives across the framework's calls.
        /// </summary>
        private readonly FileReferenceProvider _fileReferenceProvider = new FileReferenceProvider();
        private readonly FilePropertyProvider _filePropertyProvider = new FilePropertyProvider();

        #region IFileOperationsProvider Members

        public SolidWorksProvider()
        {
            AssemblyCultureSingleton.Initialize(null, null);
        }

        public override IFileReferenceService FileReferenceService
        {
            get
            {
                return _fileReferenceProvider;
            }
        }

        public override IFilePropertyService FilePropertyService
        {
            get
            {
                return _filePropertyProvider;
            }
        }

        public override IFileOperationProviderConfiguration GetProviderConfiguration()
        {
            // Each call returns a new object, but all of them share the static Configuration, so
            // settings are not duplicated.
            return new SolidWorksProviderConfiguration();
        }
        #endregion

        internal class AssemblyCultureSingleton : AppDomainCultureSingletonBase<AssemblyCultureSingleton> { }
    }
}
