namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References
{
    using System;
    using System.AddIn.Pipeline;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdatedFileReferenceHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdatedFileReference ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference contract)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdatedFileReference(FileReferenceHostAdapter.ContractToViewAdapter(contract.Reference), FileStateHostAdapter.ContractToViewAdapter(contract.Status), contract.Description, contract.Exception);
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdatedFileReference view)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference(FileReferenceHostAdapter.ViewToContractAdapter(view.Reference), FileStateHostAdapter.ViewToContractAdapter(view.Status), view.Description, view.Exception);
        }
    }
}
