using System;
 
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections;
using System.Collections.Generic;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties {
    using System.AddIn;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFilePropertyServiceContractToViewAddInAdapter : JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.IFilePropertyService {
        
        private IFilePropertyService _contract;
        
        private ContractHandle _handle;

        static IFilePropertyServiceContractToViewAddInAdapter() {
        }
        
        public IFilePropertyServiceContractToViewAddInAdapter(IFilePropertyService contract) {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
        }
        
        public bool SupportsUpdate {
            get {
                return this._contract.SupportsUpdate;
            }
        }
        
        public void Initialize(ProviderViews.FileProperties.IFilePropertyServiceCustomConfiguration customConfig) {
            this._contract.Initialize(IFilePropertyServiceCustomConfigurationAddInAdapter.ViewToContractAdapter(customConfig));
        }
        
        public ProviderViews.FileProperties.IFilePropertyServiceCustomConfiguration GetCustomConfiguration() {
            return IFilePropertyServiceCustomConfigurationAddInAdapter.ContractToViewAdapter(this._contract.GetCustomConfiguration());
        }
        
        public void UpdateCustomConfiguration(ProviderViews.FileProperties.IFilePropertyServiceCustomConfiguration customConfig) {
            this._contract.UpdateCustomConfiguration(IFilePropertyServiceCustomConfigurationAddInAdapter.ViewToContractAdapter(customConfig));
        }
        
        public ProviderViews.FileProperties.GetFilePropertiesResult GetFileProperties(ProviderViews.SourceFile file, IDictionary<string, string> properties) {
            return GetFilePropertiesResultAddInAdapter.ContractToViewAdapter(this._contract.GetFileProperties(SourceFileAddInAdapter.ViewToContractAdapter(file), properties));
        }
        
        public ProviderViews.FileProperties.UpdateFilePropertiesResult UpdateFileProperties(ProviderViews.SourceFile file, ProviderViews.FileProperties.FilePropertyIn[] fileProperties, IDictionary<string, string> properties) {
            return UpdateFilePropertiesResultAddInAdapter.ContractToViewAdapter(this._contract.UpdateFileProperties(SourceFileAddInAdapter.ViewToContractAdapter(file), FilePropertyInArrayAddInAdapter.ViewToContractAdapter(fileProperties), properties));
        }
        
        public ProviderViews.FileProperties.FilePropertyDefinitionResult GetFilePropertyDefinition(string propId, string propSetId, ProviderViews.FileProperties.DataTypeEnum dataType) {
            return FilePropertyDefinitionResultAddInAdapter.ContractToViewAdapter(this._contract.GetFilePropertyDefinition(propId, propSetId, DataTypeEnumAddInAdapter.ViewToContractAdapter(dataType)));
        }
        
        public ProviderViews.FileProperties.FilePropertyDefinitionResult CreateCustomPropertyDefinition(string displayName, ProviderViews.FileProperties.DataTypeEnum dataType) {
            return FilePropertyDefinitionResultAddInAdapter.ContractToViewAdapter(this._contract.CreateCustomPropertyDefinition(displayName, DataTypeEnumAddInAdapter.ViewToContractAdapter(dataType)));
        }
        
        public void SetProperties(ProviderViews.ProviderProperty[] properties, IList<string> values) {
            ((IFileService)(this._contract)).SetProperties(ProviderPropertyArrayAddInAdapter.ViewToContractAdapter(properties), CollectionAdapters.ToIListContract(values));
        }
        
        public void UpdateProperties(ProviderViews.ProviderProperty[] properties, IList<string> values) {
            ((IFileService)(this._contract)).UpdateProperties(ProviderPropertyArrayAddInAdapter.ViewToContractAdapter(properties), CollectionAdapters.ToIListContract(values));
        }
        
        internal IFilePropertyService GetSourceContract() {
            return this._contract;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFilePropertyServiceCustomConfigurationAddInAdapter {
        
        internal static ProviderViews.FileProperties.IFilePropertyServiceCustomConfiguration ContractToViewAdapter(IFilePropertyServiceCustomConfiguration contract) {
            if ((contract == null)) {
                return null;
            }
            if (((System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                        && contract.GetType().Equals(typeof(IFilePropertyServiceCustomConfigurationViewToContractAddInAdapter)))) {
                return ((IFilePropertyServiceCustomConfigurationViewToContractAddInAdapter)(contract)).GetSourceView();
            }
            return new IFilePropertyServiceCustomConfigurationContractToViewAddInAdapter(contract);
        }
        
        internal static IFilePropertyServiceCustomConfiguration ViewToContractAdapter(ProviderViews.FileProperties.IFilePropertyServiceCustomConfiguration view) {
            if ((view == null)) {
                return null;
            }
            if (view.GetType().Equals(typeof(IFilePropertyServiceCustomConfigurationContractToViewAddInAdapter))) {
                return ((IFilePropertyServiceCustomConfigurationContractToViewAddInAdapter)(view)).GetSourceContract();
            }
            return new IFilePropertyServiceCustomConfigurationViewToContractAddInAdapter(view);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFilePropertyServiceCustomConfigurationContractToViewAddInAdapter : JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.IFilePropertyServiceCustomConfiguration {
        
        private IFilePropertyServiceCustomConfiguration _contract;
        
        private ContractHandle _handle;

        static IFilePropertyServiceCustomConfigurationContractToViewAddInAdapter() {
        }
        
        public IFilePropertyServiceCustomConfigurationContractToViewAddInAdapter(IFilePropertyServiceCustomConfiguration contract) {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
        }
        
        public ProviderViews.FileProperties.BlockPropertyCfg BlockPropertyConfiguration {
            get {
                return BlockPropertyCfgAddInAdapter.ContractToViewAdapter(this._contract.BlockPropertyConfiguration);
            }
            set {
                this._contract.BlockPropertyConfiguration = BlockPropertyCfgAddInAdapter.ViewToContractAdapter(value);
            }
        }
        
        public string ProviderCustomConfigurationFilePath {
            get {
                return ((ICustomConfiguration)(this._contract)).ProviderCustomConfigurationFilePath;
            }
        }
        
        internal IFilePropertyServiceCustomConfiguration GetSourceContract() {
            return this._contract;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFilePropertyServiceCustomConfigurationViewToContractAddInAdapter : ContractBase, IFilePropertyServiceCustomConfiguration, ICustomConfiguration {
        
        private ProviderViews.FileProperties.IFilePropertyServiceCustomConfiguration _view;
        
        public IFilePropertyServiceCustomConfigurationViewToContractAddInAdapter(ProviderViews.FileProperties.IFilePropertyServiceCustomConfiguration view) {
            this._view = view;
        }
        
        public BlockPropertyCfg BlockPropertyConfiguration {
            get {
                try {
                    return BlockPropertyCfgAddInAdapter.ViewToContractAdapter(this._view.BlockPropertyConfiguration);
                }
                catch (Exception e) {
                    throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
                }
            }
            set {
                try {
                    this._view.BlockPropertyConfiguration = BlockPropertyCfgAddInAdapter.ContractToViewAdapter(value);
                }
                catch (Exception e) {
                    throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
                }
            }
        }
        
        public string ProviderCustomConfigurationFilePath {
            get {
                try {
                    return this._view.ProviderCustomConfigurationFilePath;
                }
                catch (Exception e) {
                    throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
                }
            }
        }
        
        internal ProviderViews.FileProperties.IFilePropertyServiceCustomConfiguration GetSourceView() {
            return this._view;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFilePropertyServiceViewToContractAddInAdapter : ContractBase, IFilePropertyService, IFileService {
        
        private ProviderViews.FileProperties.IFilePropertyService _view;
        
        public IFilePropertyServiceViewToContractAddInAdapter(ProviderViews.FileProperties.IFilePropertyService view) {
            this._view = view;
        }
        
        public bool SupportsUpdate {
            get {
                try {
                    return this._view.SupportsUpdate;
                }
                catch (Exception e) {
                    throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
                }
            }
        }
        
        public virtual void Initialize(IFilePropertyServiceCustomConfiguration customConfig) {
            try {
                this._view.Initialize(IFilePropertyServiceCustomConfigurationAddInAdapter.ContractToViewAdapter(customConfig));
            }
            catch (Exception e) {
                throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
            }
        }
        
        public virtual IFilePropertyServiceCustomConfiguration GetCustomConfiguration() {
            try {
                return IFilePropertyServiceCustomConfigurationAddInAdapter.ViewToContractAdapter(this._view.GetCustomConfiguration());
            }
            catch (Exception e) {
                throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
            }
        }
        
        public virtual void UpdateCustomConfiguration(IFilePropertyServiceCustomConfiguration customConfig) {
            try {
                this._view.UpdateCustomConfiguration(IFilePropertyServiceCustomConfigurationAddInAdapter.ContractToViewAdapter(customConfig));
            }
            catch (Exception e) {
                throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
            }
        }
        
        public virtual GetFilePropertiesResult GetFileProperties(SourceFile file, IDictionary<string, string> properties) {
            try {
                return GetFilePropertiesResultAddInAdapter.ViewToContractAdapter(this._view.GetFileProperties(SourceFileAddInAdapter.ContractToViewAdapter(file), properties));
            }
            catch (Exception e) {
                throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
            }
        }
        
        public virtual UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FilePropertyIn[] fileProperties, IDictionary<string, string> properties) {
            try {
                return UpdateFilePropertiesResultAddInAdapter.ViewToContractAdapter(this._view.UpdateFileProperties(SourceFileAddInAdapter.ContractToViewAdapter(file), FilePropertyInArrayAddInAdapter.ContractToViewAdapter(fileProperties), properties));
            }
            catch (Exception e) {
                throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
            }
        }
        
        public virtual FilePropertyDefinitionResult GetFilePropertyDefinition(string propId, string propSetId, DataTypeEnum dataType) {
            try {
                return FilePropertyDefinitionResultAddInAdapter.ViewToContractAdapter(this._view.GetFilePropertyDefinition(propId, propSetId, DataTypeEnumAddInAdapter.ContractToViewAdapter(dataType)));
            }
            catch (Exception e) {
                throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
            }
        }
        
        public virtual FilePropertyDefinitionResult CreateCustomPropertyDefinition(string displayName, DataTypeEnum dataType) {
            try {
                return FilePropertyDefinitionResultAddInAdapter.ViewToContractAdapter(this._view.CreateCustomPropertyDefinition(displayName, DataTypeEnumAddInAdapter.ContractToViewAdapter(dataType)));
            }
            catch (Exception e) {
                throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
            }
        }
        
        public virtual void SetProperties(ProviderProperty[] properties, IListContract<string> values) {
            try {
                this._view.SetProperties(ProviderPropertyArrayAddInAdapter.ContractToViewAdapter(properties), CollectionAdapters.ToIList(values));
            }
            catch (Exception e) {
                throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
            }
        }
        
        public virtual void UpdateProperties(ProviderProperty[] properties, IListContract<string> values) {
            try {
                this._view.UpdateProperties(ProviderPropertyArrayAddInAdapter.ContractToViewAdapter(properties), CollectionAdapters.ToIList(values));
            }
            catch (Exception e) {
                throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
            }
        }
        
        internal ProviderViews.FileProperties.IFilePropertyService GetSourceView() {
            return this._view;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ReadWriteEnumAddInAdapter {
        
        internal static ProviderViews.FileProperties.ReadWriteEnum ContractToViewAdapter(ReadWriteEnum contract) {
            return ((ProviderViews.FileProperties.ReadWriteEnum)(contract));
        }
        
        internal static ReadWriteEnum ViewToContractAdapter(ProviderViews.FileProperties.ReadWriteEnum view) {
            return ((ReadWriteEnum)(view));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ReadWriteEnumArrayAddInAdapter {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.ReadWriteEnum[] ContractToViewAdapter(ReadWriteEnum[] contract) {
            if ((contract == null)) {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.ReadWriteEnum[] list = new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.ReadWriteEnum[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1)) {
                list[i] = ReadWriteEnumAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return list;
        }
        
        public static ReadWriteEnum[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.ReadWriteEnum[] view) {
            if ((view == null)) {
                return null;
            }
            ReadWriteEnum[] list = new ReadWriteEnum[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1)) {
                list[i] = ReadWriteEnumAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return list;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdatedFilePropertyAddInAdapter {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdatedFileProperty ContractToViewAdapter(UpdatedFileProperty contract) {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdatedFileProperty(FilePropertyAddInAdapter.ContractToViewAdapter(contract.Property), FileStateAddInAdapter.ContractToViewAdapter(contract.Status), contract.@Description, contract.@Exception);
        }
        
        public static UpdatedFileProperty ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdatedFileProperty view) {
            return new UpdatedFileProperty(FilePropertyAddInAdapter.ViewToContractAdapter(view.Property), FileStateAddInAdapter.ViewToContractAdapter(view.Status), view.@Description, view.@Exception);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdatedFilePropertyArrayAddInAdapter {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdatedFileProperty[] ContractToViewAdapter(UpdatedFileProperty[] contract) {
            if ((contract == null)) {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdatedFileProperty[] list = new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdatedFileProperty[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1)) {
                list[i] = UpdatedFilePropertyAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return list;
        }
        
        public static UpdatedFileProperty[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdatedFileProperty[] view) {
            if ((view == null)) {
                return null;
            }
            UpdatedFileProperty[] list = new UpdatedFileProperty[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1)) {
                list[i] = UpdatedFilePropertyAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return list;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdateFilePropertiesResultAddInAdapter {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdateFilePropertiesResult ContractToViewAdapter(UpdateFilePropertiesResult contract) {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdateFilePropertiesResult(UpdatedFilePropertyArrayAddInAdapter.ContractToViewAdapter(contract.UpdatedFileProperties), ProviderPropertyResultArrayAddInAdapter.ContractToViewAdapter(contract.ProviderPropertyResults), ProcessedStatusAddInAdapter.ContractToViewAdapter(contract.@ProcessedStatus), contract.@Exception);
        }
        
        public static UpdateFilePropertiesResult ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdateFilePropertiesResult view) {
            return new UpdateFilePropertiesResult(UpdatedFilePropertyArrayAddInAdapter.ViewToContractAdapter(view.UpdatedFileProperties), ProviderPropertyResultArrayAddInAdapter.ViewToContractAdapter(view.ProviderPropertyResults), ProcessedStatusAddInAdapter.ViewToContractAdapter(view.@ProcessedStatus), view.@Exception);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdateFilePropertiesResultArrayAddInAdapter {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdateFilePropertiesResult[] ContractToViewAdapter(UpdateFilePropertiesResult[] contract) {
            if ((contract == null)) {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdateFilePropertiesResult[] list = new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdateFilePropertiesResult[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1)) {
                list[i] = UpdateFilePropertiesResultAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return list;
        }
        
        public static UpdateFilePropertiesResult[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdateFilePropertiesResult[] view) {
            if ((view == null)) {
                return null;
            }
            UpdateFilePropertiesResult[] list = new UpdateFilePropertiesResult[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1)) {
                list[i] = UpdateFilePropertiesResultAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return list;
        }
    }
}
