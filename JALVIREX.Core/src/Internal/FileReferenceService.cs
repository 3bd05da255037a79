/*
 * Adapts an add-in's IFileReferenceService to the core FileService model. It keeps the add-in
 * interface, which is null while the provider is unloaded, and the service configuration that
 * supplies ThreadSafe. It also keeps a key built from the provider Id and the
 * IFileReferenceServiceConfiguration GUID.
 */
using JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using JALVIREX.AddInFramework.FileOperationProviders.HostViews.References;
using System;
using System.Collections.Generic;

namespace JALVIREX.Core.Internal
{
    internal class FileReferenceService : FileService
    {
        private FileOperationProviderServiceId _operationProviderServiceId;
        private IFileReferenceService _serviceInterface;
        private FileServiceConfiguration _operationProviderCfg;

        public FileReferenceService(Guid? serviceId, IFileReferenceService iService, Guid operationProviderId, FileServiceConfiguration operationProviderCfg) : base(serviceId)
        {
            // FileOperationProvider.InitializeService uses the same pairing to fetch the
            // configuration, so this key equals that lookup key.
            _operationProviderServiceId = new FileOperationProviderServiceId(operationProviderId, typeof(IFileReferenceServiceConfiguration).GUID);

            _serviceInterface = iService;
            _operationProviderCfg = operationProviderCfg;
        }

        public override bool ThreadSafe
        {
            get
            {
                // Reads the value from the configuration object on each call.
                return _operationProviderCfg.ThreadSafe.Value;
            }
        }

        public override FileOperationProviderServiceId OperationProviderServiceId
        {
            get
            {
                return _operationProviderServiceId;
            }
        }

        public override Object ServiceInterface
        {
            get
            {
                return _serviceInterface;
            }
        }

        public override void SetProperties(List<ProviderProperty> props)
        {
            // With no loaded interface the call does nothing. Otherwise props is split into
            // parallel arrays of properties and values in the same order, as UpdateProperties
            // below also does.
            if (_serviceInterface != null)
            {
                _serviceInterface.SetProperties(props.ToProviderPropertyArray(), props.ToProviderPropertyValueArray());
            }
        }

        public override void UpdateProperties(List<ProviderProperty> props)
        {
            if (_serviceInterface != null)
            {
                _serviceInterface.UpdateProperties(props.ToProviderPropertyArray(), props.ToProviderPropertyValueArray());
            }
        }
    }
}
