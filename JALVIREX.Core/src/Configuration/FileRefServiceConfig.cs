/*
 * Converts a ReferencesCfg read from configuration into the add-in framework's
 * IFileReferenceServiceConfiguration view. The constructor maps each setting through the
 * MAFCurrencyConverters extensions into the shared properties of FileServiceConfig and adds
 * FilteredExtensions. It keeps the provider properties in a private list that Properties() hands
 * out.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MAFCore = JALVIREX.AddInFramework.FileOperationProviders.HostViews.References;
using JALVIREXCore = JALVIREX.Core;
using JALVIREXConfig = JALVIREX.Core.Configuration;
using JALVIREX.Core.Configuration.Currencies;

namespace JALVIREX.Core.Configuration
{
    internal class FileRefServiceConfig : FileServiceConfig, MAFCore.IFileReferenceServiceConfiguration
    {
        List<JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty> m_Properties;

        public FileRefServiceConfig(ReferencesCfg refCfg)
        {
            // The nested settings (Enabled, CacheEnabled and the rest) must be non-null too,
            // because they are read directly.
            if (refCfg == null) throw new ArgumentNullException("refCfg");
            Enabled = new AddInFramework.FileOperationProviders.HostViews.EnabledStatusCfg
                                                    (refCfg.Enabled.Options.ToMAFStatus(),
                                                    refCfg.Enabled.Value.ToMAFStatus(),
                                                    refCfg.Enabled.ReadOnly,
                                                    refCfg.Enabled.Default.ToMAFStatus());

            CacheEnabled = refCfg.CacheEnabled.ToMAFCfg();
            ThreadSafe = refCfg.ThreadSafe.ToMAFCfg();
            SupportedExtensions = refCfg.SupportedExtensions.ToMAFCfg();
            UnsupportedExtensions = refCfg.UnsupportedExtensions.ToMAFCfg();
            Priority = refCfg.Priority.ToMAFCfg();
            FilteredExtensions = refCfg.FilteredExtensions.ToMAFCfg();

            // When the configuration has no properties the list is empty, so Properties() returns
            // an empty array rather than null.
            if (refCfg.Properties == null)
                m_Properties = new List<AddInFramework.FileOperationProviders.HostViews.ProviderProperty>();
            else
                m_Properties = refCfg.Properties.ToMAFProviderProperty();
        }

        #region Properties

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.StringsCfg FilteredExtensions
        {
            get;
            internal set;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns a new array on each call, so a caller that changes it leaves the stored list
        /// unchanged.
        /// </summary>
        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] Properties()
        {
            return m_Properties.ToArray();
        }

        #endregion Methods
    }
}
