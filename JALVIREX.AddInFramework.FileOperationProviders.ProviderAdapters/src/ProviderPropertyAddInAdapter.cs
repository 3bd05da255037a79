using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ProviderPropertyAddInAdapter
    {
        public static V.ProviderProperty ContractToViewAdapter(ProviderProperty contract)
        {
            return new V.ProviderProperty(contract.Name, contract.Id, JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.PropertyDataTypeAddInAdapter.ContractToViewAdapter(contract.DataType), contract.Description, contract.IsPublic, contract.ReadOnly, contract.DefaultValue, contract.ResultPropertyName, JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.PropertyDataTypeAddInAdapter.ContractToViewAdapter(contract.ResultDataType), contract.ResultIsGlobal);
        }
        public static ProviderProperty ViewToContractAdapter(V.ProviderProperty view)
        {
            return new ProviderProperty(view.Name, view.Id, JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.PropertyDataTypeAddInAdapter.ViewToContractAdapter(view.DataType), view.Description, view.IsPublic, view.ReadOnly, view.DefaultValue, view.ResultPropertyName, JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.PropertyDataTypeAddInAdapter.ViewToContractAdapter(view.ResultDataType), view.ResultIsGlobal);
        }
    }
}
