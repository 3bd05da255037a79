/*
 * Core configuration record for a provider's file reference service, built from the add-in
 * framework view IFileReferenceServiceConfiguration. The constructor forwards every setting to the
 * base Initialize through a local overload that also copies FilteredExtensions. It then keeps the
 * parent provider configuration and a FileOperationProviderServiceId that identifies this service
 * configuration.
 */
using JALVIREX.AddInFramework.FileOperationProviders.HostViews.References;
using System;

namespace JALVIREX.Core.Internal
{
    internal class FileReferenceServiceConfiguration : FileServiceConfiguration
    {
        private FileOperationProviderServiceId _FileOperationProviderServiceId;
        private FileOperationProviderConfiguration _ParentFileOperationProviderCfg;

        /// <summary>
        /// Adds FilteredExtensions to the base initialization; the nine-argument call resolves to
        /// the base class Initialize.
        /// </summary>
        protected void Initialize(
                Guid id,
                String name,
                JALVIREX.AddInFramework.FileOperationProviders.HostViews.EnabledStatusCfg enabled,
                JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg cacheEnabled,
                JALVIREX.AddInFramework.FileOperationProviders.HostViews.BoolCfg threadSafe,
                JALVIREX.AddInFramework.FileOperationProviders.HostViews.StringsCfg supportedExtensions,
                JALVIREX.AddInFramework.FileOperationProviders.HostViews.StringsCfg unsupportedExtensions,
                JALVIREX.AddInFramework.FileOperationProviders.HostViews.StringsCfg filteredExtensions,
                JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg priority,
                JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] properties)
        {
            Initialize(id, name, enabled, cacheEnabled, threadSafe, supportedExtensions, unsupportedExtensions, priority, properties);

            // A new StringsCfg is built from the source's Value, ReadOnly and Default, so this
            // configuration does not share the view object. A null filteredExtensions throws here.
            this.FilteredExtensions = new StringsCfg(filteredExtensions.Value, filteredExtensions.ReadOnly, filteredExtensions.Default);
        }

        public FileReferenceServiceConfiguration(
                            FileOperationProviderConfiguration parentProviderCfg,
                            Guid id,
                            String name,
                            JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceServiceConfiguration iRefCfg)
        {
            // iRefCfg must be non-null because each member is read directly. Properties() is
            // called once, and its array goes to the base initializer.
            Initialize(
                    id,
                    name,
                    iRefCfg.Enabled,
                    iRefCfg.CacheEnabled,
                    iRefCfg.ThreadSafe,
                    iRefCfg.SupportedExtensions,
                    iRefCfg.UnsupportedExtensions,
                    iRefCfg.FilteredExtensions,
                    iRefCfg.Priority,
                    iRefCfg.Properties());

            _ParentFileOperationProviderCfg = parentProviderCfg;
            // Pairs this configuration's id with the IFileReferenceServiceConfiguration GUID.
            // FileOperationProvider uses the same pairing to look the configuration up when id is
            // the provider's configuration Id.
            _FileOperationProviderServiceId = new FileOperationProviderServiceId(id, FileServiceConfigurationType.GUID);
        }

        public StringsCfg FilteredExtensions
        {
            get;
            internal set;
        }

        public override Type FileServiceConfigurationType
        {
            get
            {
                return typeof(IFileReferenceServiceConfiguration);
            }
        }

        internal override FileOperationProviderServiceId ServiceId
        {
            get
            {
                return _FileOperationProviderServiceId;
            }
        }

        internal override FileOperationProviderConfiguration ParentFileOperationProviderCfg
        {
            get
            {
                return _ParentFileOperationProviderCfg;
            }
        }
    }
}
