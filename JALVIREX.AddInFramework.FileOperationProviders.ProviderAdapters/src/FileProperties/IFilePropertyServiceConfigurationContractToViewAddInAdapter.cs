using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFilePropertyServiceConfigurationContractToViewAddInAdapter : JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.IFilePropertyServiceConfiguration
    {
        
        private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration _contract;
        
        private System.AddIn.Pipeline.ContractHandle _handle;
        
        public IFilePropertyServiceConfigurationContractToViewAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration contract)
        {
            this._contract = contract;
            this._handle = new System.AddIn.Pipeline.ContractHandle(contract);
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.BoolCfg SupportCustomConfiguration
        {
            get
            {
                return BoolCfgAddInAdapter.ContractToViewAdapter(this._contract.SupportCustomConfiguration);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatusCfg Enabled
        {
            get
            {
                return EnabledStatusCfgAddInAdapter.ContractToViewAdapter(_contract.Enabled);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.BoolCfg CacheEnabled
        {
            get
            {
                return BoolCfgAddInAdapter.ContractToViewAdapter(_contract.CacheEnabled);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.BoolCfg ThreadSafe
        {
            get
            {
                return BoolCfgAddInAdapter.ContractToViewAdapter(_contract.ThreadSafe);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.StringsCfg SupportedExtensions
        {
            get
            {
                return StringsCfgAddInAdapter.ContractToViewAdapter(_contract.SupportedExtensions);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.StringsCfg UnsupportedExtensions
        {
            get
            {
                return StringsCfgAddInAdapter.ContractToViewAdapter(_contract.UnsupportedExtensions);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IntegerCfg Priority
        {
            get
            {
                return IntegerCfgAddInAdapter.ContractToViewAdapter(_contract.Priority);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty[] Properties()
        {
            return ProviderPropertyArrayAddInAdapter.ContractToViewAdapter(_contract.Properties());
        }
        
        internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration GetSourceContract()
        {
            return this._contract;
        }
    }
}
