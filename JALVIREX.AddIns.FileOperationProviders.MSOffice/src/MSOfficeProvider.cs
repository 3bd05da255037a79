/*
 * Serves as the add-in entry point, registered through System.AddIn attributes built from Identity
 * constants and tagged with the provider ID as qualification data. Constructing it initializes the
 * assembly culture singleton. It offers no file reference service and one FilePropertyProvider per
 * provider instance for property work. Each GetProviderConfiguration call builds a new
 * configuration object.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using Autodesk.Common.Globalize;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

#pragma warning disable 1591

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice
{
    [AddIn(Identity.DisplayName, Version = Identity.Version, Description = Identity.DescriptionProvider, Publisher = Identity.Publisher)]
    [QualificationData("UniqueId", Identity.ProviderIdString)]
    public class MSOfficeProvider : FileOperationProviderBase, IFileOperationProvider
    {
        internal class AssemblyCultureSingleton: AppDomainCultureSingletonBase<AssemblyCultureSingleton> { };

        public MSOfficeProvider()
        {
            AssemblyCultureSingleton.Initialize();
        }

        public override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceService FileReferenceService
        {
            get { return null; }
        }

        private readonly FilePropertyProvider _filePropertyProvider = new FilePropertyProvider();
        public override IFilePropertyService FilePropertyService
        {
            get { return _filePropertyProvider; }
        }

        public override IFileOperationProviderConfiguration GetProviderConfiguration()
        {
            return new MSOfficeProviderConfiguration();
        }
    }
}
