using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FilePropertyInAddInAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyIn ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn contract)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyIn(contract.PropId, contract.PropSetId, DataTypeEnumAddInAdapter.ContractToViewAdapter(contract.PropertyDataType), contract.Value);
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyIn view)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FilePropertyIn(view.PropId, view.PropSetId, DataTypeEnumAddInAdapter.ViewToContractAdapter(view.PropertyDataType), view.Value);
        }
    }
}
