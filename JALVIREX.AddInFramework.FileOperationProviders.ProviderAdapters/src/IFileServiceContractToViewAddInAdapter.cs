using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{

[GeneratedCode("PipelineBuilder", "1.0.0.0")]
public class IFileServiceContractToViewAddInAdapter : JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileService
{
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService _contract;
    private ContractHandle _handle;
    
    public IFileServiceContractToViewAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService contract)
    {
        this._contract = contract;
        this._handle = new ContractHandle(contract);
    }
    
    public void SetProperties(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty[] properties, IList<string> values)
    {
        _contract.SetProperties(ProviderPropertyArrayAddInAdapter.ViewToContractAdapter(properties), CollectionAdapters.ToIListContract<string>(values));
    }
    
    public void UpdateProperties(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty[] properties, IList<string> values)
    {
        _contract.UpdateProperties(ProviderPropertyArrayAddInAdapter.ViewToContractAdapter(properties), CollectionAdapters.ToIListContract<string>(values));
    }
    
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService GetSourceContract()
    {
        return this._contract;
    }
}

}
