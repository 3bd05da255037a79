using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFilePropertyServiceConfigurationViewToContractAddInAdapter : System.AddIn.Pipeline.ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration
    {
        
        private JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.IFilePropertyServiceConfiguration _view;
        
        public IFilePropertyServiceConfigurationViewToContractAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.IFilePropertyServiceConfiguration view)
        {
            this._view = view;
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg SupportCustomConfiguration
        {
            get
            {
                try
                {
                    return BoolCfgAddInAdapter.ViewToContractAdapter(_view.SupportCustomConfiguration);
                }
                catch (System.Exception e)
                {
                    throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
                }
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.EnabledStatusCfg Enabled
        {
            get
            {
                try
                {
                    return EnabledStatusCfgAddInAdapter.ViewToContractAdapter(_view.Enabled);
                }
                catch (System.Exception e)
                {
                    throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
                }
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg CacheEnabled
        {
            get
            {
                try
                {
                    return BoolCfgAddInAdapter.ViewToContractAdapter(_view.CacheEnabled);
                }
                catch (System.Exception e)
                {
                    throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
                }
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.BoolCfg ThreadSafe
        {
            get
            {
                try
                {
                    return BoolCfgAddInAdapter.ViewToContractAdapter(_view.ThreadSafe);
                }
                catch (System.Exception e)
                {
                    throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
                }
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg SupportedExtensions
        {
            get
            {
                try
                {
                    return StringsCfgAddInAdapter.ViewToContractAdapter(_view.SupportedExtensions);
                }
                catch (System.Exception e)
                {
                    throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
                }
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.StringsCfg UnsupportedExtensions
        {
            get
            {
                try
                {
                    return StringsCfgAddInAdapter.ViewToContractAdapter(_view.UnsupportedExtensions);
                }
                catch (System.Exception e)
                {
                    throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
                }
            }
        }
        
        public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg Priority
        {
            get
            {
                try
                {
                    return IntegerCfgAddInAdapter.ViewToContractAdapter(_view.Priority);
                }
                catch (System.Exception e)
                {
                    throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
                }
            }
        }
        
        public virtual JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] Properties()
        {
            try
            {
                return ProviderPropertyArrayAddInAdapter.ViewToContractAdapter(_view.Properties());
            }
            catch (System.Exception e)
            {
                throw new JALVIREX.AddInFramework.Common.PipelineException("Pipeline Exception", e);
            }
        }
        
        internal JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.IFilePropertyServiceConfiguration GetSourceView()
        {
            return this._view;
        }
    }
}
