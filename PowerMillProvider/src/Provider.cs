/*
 * Entry point of the add-in. Its attributes register it using the Identity constants, and the
 * constructor initializes the assembly's culture singleton. Its members hand out a new reference
 * service on each access, no property service, and a new ProviderConfig.
 */
using System;
using System.AddIn;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using Autodesk.Common.Globalize;


namespace PowerMillProvider
{
    [AddIn("PowerMillProvider", Version = Identity.Version, Description = Identity.Description_Provider, Publisher = Identity.Publisher)]
    [System.AddIn.Pipeline.QualificationData("UniqueId", Identity.ProviderIdString)]
    public class Provider : FileOperationProviderBase, IFileOperationProvider
    {
        /// <summary>
        /// Supplies this assembly's type as the argument to the generic culture base class.
        /// </summary>
        internal class AssemblyCultureSingleton : AppDomainCultureSingletonBase<AssemblyCultureSingleton>
        { }

        public Provider()
        {
            AssemblyCultureSingleton.Initialize();
        }

        public override IFileReferenceService FileReferenceService
        {
            // A new FileReferenceProvider is created on each get, so callers never share its id
            // counters.
            get { return new FileReferenceProvider(); }
        }

        public override IFilePropertyService FilePropertyService
        {
            get { return null; }
        }

        public override IFileOperationProviderConfiguration GetProviderConfiguration()
        {
            return new ProviderConfig();
        }
    }
}
