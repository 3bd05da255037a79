/*
 * Exposes the provider to the add-in pipeline. Its attributes supply the shared name, version,
 * publisher and unique id from Identity. The constructor initializes the per-assembly culture
 * singleton. Reference lookups go to a ReferenceService owned by each provider object. No property
 * service is provided, and every configuration request builds a new configuration object.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using JALVIREX.AddIns.FileOperationProviders.Showcase;
using Autodesk.Common.Globalize;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;
using System.IO;

namespace JALVIREX.AddIns.FileOperationProviders.Showcase
{
    /// <summary>
    /// Autodesk Showcase® plugin as File Operation Provider
    /// </summary>
    [AddIn(Identity.ProviderName, Version = Identity.Version, Description = Identity.DescriptionProvider, Publisher = Identity.Publisher)]
    [QualificationData("UniqueId", Identity.ProviderIdString)]
    public class ShowcaseProvider : FileOperationProviderBase, IFileOperationProvider
    {
        /// <summary>
        /// Each provider object has its own instance, separate from ReferenceService.Instance.
        /// </summary>
        private readonly ReferenceService _referenceService =
            new ReferenceService();

        public ShowcaseProvider()
        {
            // Runs each time a provider is constructed, before any of its services can be reached.
            AssemblyCultureSingleton.Initialize(null, null);
        }

        public override IFileReferenceService FileReferenceService
        {
            get { return _referenceService; }
        }

        /// <summary>
        /// Reading this property throws. The configuration likewise returns null for its property
        /// service configuration.
        /// </summary>
        public override IFilePropertyService FilePropertyService
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override IFileOperationProviderConfiguration GetProviderConfiguration()
        {
            return new ShowcaseProviderConfiguration();
        }

        /// <summary>
        /// Empty subclass whose behavior comes entirely from the generic base, which is
        /// parameterized with this type.
        /// </summary>
        internal class AssemblyCultureSingleton : AppDomainCultureSingletonBase<AssemblyCultureSingleton> { }
    }
}
