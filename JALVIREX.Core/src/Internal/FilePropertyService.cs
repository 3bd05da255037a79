using System.Collections.Generic;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties;
using System;

namespace JALVIREX.Core.Internal
{
    /// <summary>
    /// Wraps a provider's property-service settings into the core configuration type.
    /// </summary>
    internal class FilePropertyServiceConfiguration : FileServiceConfiguration
    {
        private FileOperationProviderServiceId _fileOperationProviderServiceId;
        
        public FilePropertyServiceConfiguration(FileOperationProviderConfiguration parentProviderCfg, Guid id, string name, IFilePropertyServiceConfiguration iPropCfg)
        {
            // Every setting is copied from the add-in configuration at construction, so later
            // changes there are not seen.
            this.Initialize(id, name, iPropCfg.Enabled, iPropCfg.CacheEnabled, iPropCfg.ThreadSafe,
                iPropCfg.SupportedExtensions, iPropCfg.UnsupportedExtensions, iPropCfg.Priority,
                iPropCfg.Properties());

            // A new BoolCfg is built from the add-in's option values, so this object does not hold
            // a live reference to the add-in setting.
            this.SupportCustomConfiguration = new BoolCfg(iPropCfg.SupportCustomConfiguration.Options,
                iPropCfg.SupportCustomConfiguration.Value,
                iPropCfg.SupportCustomConfiguration.ReadOnly,
                iPropCfg.SupportCustomConfiguration.Default);

            _parentFileOperationProviderCfg = parentProviderCfg;
            // The service id pairs the provider id with the GUID of the configuration type. That
            // type is always IFilePropertyServiceConfiguration.
            _fileOperationProviderServiceId = new FileOperationProviderServiceId(id,
                FileServiceConfigurationType.GUID);
        }

        public BoolCfg SupportCustomConfiguration { get; internal set; }

        /// <summary>
        /// Returns the type of file service being configured.
        /// </summary>
        public override Type FileServiceConfigurationType
        {
            get
            {
                return typeof(IFilePropertyServiceConfiguration);
            }
        }

        /// <summary>
        /// Get the service Id of this file operation service.  Note this should be CoreAPI related, not the specific file service
        /// id defined by the MAF interface.
        /// </summary>
        internal override FileOperationProviderServiceId ServiceId
        {
            get
            {
                return _fileOperationProviderServiceId;
            }
        }

        private FileOperationProviderConfiguration _parentFileOperationProviderCfg;

        /// <summary>
        /// Returns the direct parent file operation provider, for let's say file properties, this would be the Pdf Operation Provider config object.
        /// </summary>
        internal override FileOperationProviderConfiguration ParentFileOperationProviderCfg
        {
            get { return _parentFileOperationProviderCfg; }
        }
    }

    /// <summary>
    /// This class stores information for the FilePropertySevice.
    /// </summary>
    internal class FilePropertyService : FileService
    {
        private FileOperationProviderServiceId _operationProviderServiceId;
        private IFilePropertyService _serviceInterface;
        private FileServiceConfiguration _operationProviderCfg;
        

        public FilePropertyService(Guid? serviceId, IFilePropertyService iService, Guid operationProviderId,
            FileServiceConfiguration operationProviderCfg)
            : base(serviceId)
        {
            // The composite id uses the same type GUID as FilePropertyServiceConfiguration, so the
            // two ids match for the same provider id.
            _operationProviderServiceId = new FileOperationProviderServiceId(operationProviderId,
                typeof(IFilePropertyServiceConfiguration).GUID);
            _serviceInterface = iService;
            _operationProviderCfg = operationProviderCfg;
        }

        #region Overridden Methods
        /// <summary>
        /// Specifies whether the service is threadsafe.  The threadsafety is configured
        /// by the particular FilePropertyService.  Let's say my PdfOperation provider has a FilePropertyOperationService
        /// which reads the file properties and this file property operation service is threadsafe.  The property
        /// operation services subsequently will be wrapped, but this flag indicates whether or not the internal files operation
        /// property will be called by multiple threads.
        /// </summary>
        public override bool ThreadSafe
        {
            get
            {
                // Value is read without a null check, so configuration must supply a thread-safety
                // value before this is read.
                return _operationProviderCfg.ThreadSafe.Value;
            }
        }

        /// <summary>
        /// Returns the identifier of the service, which is a composite identifier of the operation provider and subservice.
        /// </summary>
        public override FileOperationProviderServiceId OperationProviderServiceId
        {
            get
            {
                return _operationProviderServiceId;
            }
        }

        /// <summary>
        /// Returns this service's service interface as an Object.
        /// </summary>
        public override object ServiceInterface
        {
            get { return _serviceInterface; }
        }


        /// <summary>
        /// With no service interface the call is silently skipped. Names and values go as two
        /// parallel arrays, so both conversions must keep the list order.
        /// </summary>
        public override void SetProperties(List<ProviderProperty> props)
        {
            if (_serviceInterface != null)
                _serviceInterface.SetProperties(props.ToProviderPropertyArray(), props.ToProviderPropertyValueArray());
        }

        /// <summary>
        /// This follows the same rules as SetProperties: it is skipped without an interface and
        /// sends parallel name and value arrays.
        /// </summary>
        public override void UpdateProperties(List<ProviderProperty> props)
        {
            if (_serviceInterface != null)
                _serviceInterface.UpdateProperties(props.ToProviderPropertyArray(), props.ToProviderPropertyValueArray());
        }

        #endregion  
    }
}
