namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References
{
    using System.AddIn.Pipeline;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdatedFileReferenceArrayHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdatedFileReference[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdatedFileReference[] view = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdatedFileReference[contract.Length];
            for (int index = 0; (index < contract.Length); index = (index + 1))
            {
                view[index] = UpdatedFileReferenceHostAdapter.ContractToViewAdapter(contract[index]);
            }
            return view;
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.UpdatedFileReference[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference[] contract = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.UpdatedFileReference[view.Length];
            for (int index = 0; (index < view.Length); index = (index + 1))
            {
                contract[index] = UpdatedFileReferenceHostAdapter.ViewToContractAdapter(view[index]);
            }
            return contract;
        }
    }
}
