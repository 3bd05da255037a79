using System.AddIn.Pipeline;
using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{

[GeneratedCode("PipelineBuilder", "1.0.0.0")]
public class IFileServiceConfigurationContractToViewAddInAdapter : JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileServiceConfiguration
{
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileServiceConfiguration _contract;
    private ContractHandle _handle;
    
    public IFileServiceConfigurationContractToViewAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileServiceConfiguration contract)
    {
        this._contract = contract;
        this._handle = new ContractHandle(contract);
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.EnabledStatusCfg Enabled
    {
        get
        {
            return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.EnabledStatusCfgAddInAdapter.ContractToViewAdapter(this._contract.Enabled);
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.BoolCfg CacheEnabled
    {
        get
        {
            return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.BoolCfgAddInAdapter.ContractToViewAdapter(this._contract.CacheEnabled);
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.BoolCfg ThreadSafe
    {
        get
        {
            return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.BoolCfgAddInAdapter.ContractToViewAdapter(this._contract.ThreadSafe);
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.StringsCfg SupportedExtensions
    {
        get
        {
            return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.StringsCfgAddInAdapter.ContractToViewAdapter(this._contract.SupportedExtensions);
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.StringsCfg UnsupportedExtensions
    {
        get
        {
            return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.StringsCfgAddInAdapter.ContractToViewAdapter(this._contract.UnsupportedExtensions);
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IntegerCfg Priority
    {
        get
        {
            return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.IntegerCfgAddInAdapter.ContractToViewAdapter(this._contract.Priority);
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty[] Properties()
    {
        return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProviderPropertyArrayAddInAdapter.ContractToViewAdapter(this._contract.Properties());
    }
    
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileServiceConfiguration GetSourceContract()
    {
        return this._contract;
    }
}

}
