using System.AddIn.Pipeline;
using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{

[GeneratedCode("PipelineBuilder", "1.0.0.0")]
public class IInitializationContextContractToViewAddInAdapter : JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IInitializationContext
{
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext _contract;
    private ContractHandle _handle;
    
    public IInitializationContextContractToViewAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext contract)
    {
        this._contract = contract;
        this._handle = new ContractHandle(contract);
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ILogger Logger
    {
        get
        {
            return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ILoggerAddInAdapter.ContractToViewAdapter(this._contract.Logger);
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ICustomConfiguration CustomConfiguration
    {
        get
        {
            return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ICustomConfigurationAddInAdapter.ContractToViewAdapter(this._contract.CustomConfiguration);
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IConfigurationService ConfigurationService
    {
        get
        {
            return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.IConfigurationServiceAddInAdapter.ContractToViewAdapter(this._contract.ConfigurationService);
        }
    }
    
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IInitializationContext GetSourceContract()
    {
        return this._contract;
    }
}

}
