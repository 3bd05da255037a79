/*
 * Entry point that the add-in pipeline finds through the AddIn and QualificationData attributes.
 * The constructor calls Initialize on the culture singleton base for the nested
 * AssemblyCultureSingleton type. Every read of FileReferenceService or FilePropertyService builds
 * a new provider instance. Every GetProviderConfiguration call builds a new ProviderConfig, yet
 * all of them share the static Configuration.
 */
using Autodesk.Common.Globalize;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using System;
using System.AddIn;
using System.AddIn.Pipeline;

namespace AliasFOP
{

    [AddIn(Identity.ProviderName, Version = Identity.Version, Description = Identity.Description_ProviderCfg, Publisher = Identity.Publisher)]
    [QualificationData("UniqueId", Identity.ProviderIdString)]
    public class Provider : FileOperationProviderBase, IFileOperationProvider
    {
        public Provider()
        {
            AppDomainCultureSingletonBase<AssemblyCultureSingleton>.Initialize();
        }

        public override IFileReferenceService FileReferenceService => new FileReferenceProvider();

        public override IFilePropertyService FilePropertyService => new FilePropertyProvider();

        public override IFileOperationProviderConfiguration GetProviderConfiguration()
        {
            return new ProviderConfig();
        }

        internal class AssemblyCultureSingleton : AppDomainCultureSingletonBase<AssemblyCultureSingleton>
        {

        }
    }
}
