namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References
{
    using System.AddIn.Pipeline;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFileReferenceServiceConfigurationViewToContractHostAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceServiceConfiguration
    {
        
        private JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceServiceConfiguration _view;
        
        public IFileReferenceServiceConfigurationViewToContractHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceServiceConfiguration view)
        {
            this._view = view;
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg FilteredExtensions
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.StringsCfgHostAdapter.ViewToContractAdapter(this._view.FilteredExtensions);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg Enabled
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.EnabledStatusCfgHostAdapter.ViewToContractAdapter(this._view.Enabled);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg CacheEnabled
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.BoolCfgHostAdapter.ViewToContractAdapter(this._view.CacheEnabled);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg ThreadSafe
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.BoolCfgHostAdapter.ViewToContractAdapter(this._view.ThreadSafe);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg SupportedExtensions
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.StringsCfgHostAdapter.ViewToContractAdapter(this._view.SupportedExtensions);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg UnsupportedExtensions
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.StringsCfgHostAdapter.ViewToContractAdapter(this._view.UnsupportedExtensions);
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg Priority
        {
            get
            {
                return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.IntegerCfgHostAdapter.ViewToContractAdapter(this._view.Priority);
            }
        }

        public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] Properties()
        {
            return JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyArrayHostAdapter.ViewToContractAdapter(this._view.Properties());
        }
        
        internal JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceServiceConfiguration GetSourceView()
        {
            return this._view;
        }
    }
}
