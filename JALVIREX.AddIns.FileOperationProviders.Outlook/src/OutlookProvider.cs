/*
 * Provider add-in that the host finds by its attributes, including UniqueId qualification data,
 * which is the same id the configuration reports through Identity. Construction calls
 * AssemblyCultureSingleton.Initialize. The add-in exposes one FilePropertyProvider per instance
 * and no reference service, and it returns a new OutlookProviderConfiguration on each
 * GetProviderConfiguration call.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using Autodesk.Common.Globalize;
using JALVIREX.AddIns.FileOperationProviders.Outlook.FileProperty;

namespace JALVIREX.AddIns.FileOperationProviders.Outlook
{
    [AddInAttribute (
        Identity.ProviderName, 
        Version = Identity.Version, 
        Description = Identity.DescriptionProvider, 
        Publisher = Identity.Publisher
    )]
    [QualificationDataAttribute("UniqueId", Identity.ProviderIdString)]
    public class OutlookProvider : FileOperationProviderBase, IFileOperationProvider
    {
        /// <summary>
        /// Created once per OutlookProvider, so FilePropertyService returns the same object each
        /// time.
        /// </summary>
        private readonly JALVIREX.AddIns.FileOperationProviders.Outlook.FileProperty.FilePropertyProvider _filePropertyProvider = new FileProperty.FilePropertyProvider();

        public OutlookProvider()
        {
            AssemblyCultureSingleton.Initialize();
        }

        public override IFileReferenceService FileReferenceService
        {
            get { return null; }
        }

        public override IFilePropertyService FilePropertyService
        {
            get { return _filePropertyProvider; }
        }

        public override IFileOperationProviderConfiguration GetProviderConfiguration()
        {
            return new OutlookProviderConfiguration();
        }

        /// <summary>
        /// Empty subclass whose behaviour comes from the generic base, with itself as the type
        /// argument.
        /// </summary>
        internal class AssemblyCultureSingleton : AppDomainCultureSingletonBase<AssemblyCultureSingleton>
        {
            public AssemblyCultureSingleton()
            {
            }
        }
    }
}
