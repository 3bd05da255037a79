/*
 * Entry point the add-in framework loads, identified by the constants in Identity. It wires in the
 * reference service and the configuration but offers no file property service.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Autodesk.Common.Globalize;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.SDK.Common;

namespace FenviTro
{
    [QualificationData("UniqueId", Identity.ProviderIdString)]
    [AddIn(Identity.ProviderName, Version = Identity.Version, Description = Identity.Description_ProviderCfg, Publisher = Identity.Publisher)]
    public class Provider : FileOperationProviderBase, IFileOperationProvider
    {
        public Provider()
        {
            // Initialize the globalization settings
            AssemblyCultureSingleton.Initialize();
        }

        /// <summary>
        /// Each access builds a new FileReferenceProvider; it keeps no state, so separate instances
        /// behave the same.
        /// </summary>
        public override IFileReferenceService FileReferenceService => new FileReferenceProvider();

        public override IFilePropertyService FilePropertyService => null;

        public override IFileOperationProviderConfiguration GetProviderConfiguration()
        {
            // Each call returns a fresh ProviderConfig, but every instance shares its static
            // Configuration.
            return new ProviderConfig();
        }

        internal class AssemblyCultureSingleton : AppDomainCultureSingletonBase<AssemblyCultureSingleton>
        {
        }
    }
}
