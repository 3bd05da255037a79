using System.AddIn.Pipeline;
using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{

[GeneratedCode("PipelineBuilder", "1.0.0.0")]
public class IFileOperationProviderContractToViewAddInAdapter : JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IFileOperationProvider
{
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProvider _contract;
    private ContractHandle _handle;
    
    public IFileOperationProviderContractToViewAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProvider contract)
    {
        this._contract = contract;
        this._handle = new ContractHandle(contract);
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.IFileReferenceService FileReferenceService
    {
        get
        {
            return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References.IFileReferenceServiceAddInAdapter.ContractToViewAdapter(this._contract.FileReferenceService);
        }
    }
    
    public JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.IFilePropertyService FilePropertyService
    {
        get
        {
            return JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties.IFilePropertyServiceAddInAdapter.ContractToViewAdapter(this._contract.FilePropertyService);
        }
    }
    
    public void Initialize(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.IInitializationContext initContext)
    {
        _contract.Initialize(IInitializationContextAddInAdapter.ViewToContractAdapter(initContext));
    }
    
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileOperationProvider GetSourceContract()
    {
        return this._contract;
    }
}

}
