using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FilePropertyAddInAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty contract)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty(contract.PropId, contract.PropSetId, DataTypeEnumAddInAdapter.ContractToViewAdapter(contract.PropertyDataType), contract.Value, contract.Name, contract.DisplayName, ReadWriteEnumAddInAdapter.ContractToViewAdapter(contract.ReadWrite), contract.CanRemove, contract.CanCreateNew, ClassificationEnumAddInAdapter.ContractToViewAdapter(contract.Classification), contract.GlobalKey, contract.Tag, contract.ProviderId, contract.IsDefined, contract.Exception);
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty view)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty(view.PropId, view.PropSetId, DataTypeEnumAddInAdapter.ViewToContractAdapter(view.PropertyDataType), view.Value, view.Name, view.DisplayName, ReadWriteEnumAddInAdapter.ViewToContractAdapter(view.ReadWrite), view.CanRemove, view.CanCreateNew, ClassificationEnumAddInAdapter.ViewToContractAdapter(view.Classification), view.GlobalKey, view.Tag, view.ProviderId, view.IsDefined, view.Exception);
        }
    }
}
