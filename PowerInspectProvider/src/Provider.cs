/*
 * Entry point that the add-in pipeline finds through its AddIn attribute and UniqueId
 * qualification. On construction it initializes a culture singleton, then hands out the reference
 * service and the configuration; it offers no property service.
 */
using System.AddIn;
using System.AddIn.Pipeline;
using Autodesk.Common.Globalize;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;

namespace PowerInspectProvider
{
    [AddIn("PowerInspectProvider", Publisher = Identity.Publisher, Version = Identity.Version, Description = Identity.Description_Provider)]
    [QualificationData("UniqueId", Identity.ProviderIdString)]
    public class Provider : FileOperationProviderBase, IFileOperationProvider
    {
        internal class AssemblyCultureSingleton : AppDomainCultureSingletonBase<AssemblyCultureSingleton> {}

        #region ctor
        public Provider()
        {
            // Placed in the constructor so it runs before any service or configuration is
            // requested.
            AssemblyCultureSingleton.Initialize();
        }
        #endregion

        #region IFileOperationProvider

        /// <summary>
        /// A new FileReferenceProvider is built on each read. It has no instance fields, so
        /// separate instances behave the same.
        /// </summary>
        public override IFileReferenceService FileReferenceService => new FileReferenceProvider();
        /// <summary>
        /// Null signals that file properties are not handled; only references are.
        /// </summary>
        public override IFilePropertyService FilePropertyService => null;

        public override IFileOperationProviderConfiguration GetProviderConfiguration()
        {
            return new ProviderConfig();
        }

        #endregion

    }
}
