using System;
using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using JALVIREX.AddInFramework.Common;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{

[GeneratedCode("PipelineBuilder", "1.0.0.0")]
[AddInAdapter()]
public class IInitializationContextViewToContractAddInAdapter : System.AddIn.Pipeline.ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext
{
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IInitializationContext _view;
    
    public IInitializationContextViewToContractAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IInitializationContext view)
    {
        this._view = view;
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ILogger Logger
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ILoggerAddInAdapter.ViewToContractAdapter(_view.Logger);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ICustomConfiguration CustomConfiguration
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ICustomConfigurationAddInAdapter.ViewToContractAdapter(_view.CustomConfiguration);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IConfigurationService ConfigurationService
    {
        get
        {
            try
            {
                return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.IConfigurationServiceAddInAdapter.ViewToContractAdapter(_view.ConfigurationService);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
    }
    
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IInitializationContext GetSourceView()
    {
        return this._view;
    }
}

}
