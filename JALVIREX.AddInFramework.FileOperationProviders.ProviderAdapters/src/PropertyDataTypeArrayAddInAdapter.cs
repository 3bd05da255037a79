using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class PropertyDataTypeArrayAddInAdapter
    {
        public static V.PropertyDataType[] ContractToViewAdapter(global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.PropertyDataType[] contract)
        {
            if (contract == null)
            {
                return null;
            }
            V.PropertyDataType[] newArray = new V.PropertyDataType[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.PropertyDataTypeAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return newArray;
        }
        public static global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.PropertyDataType[] ViewToContractAdapter(V.PropertyDataType[] view)
        {
            if (view == null)
            {
                return null;
            }
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.PropertyDataType[] newArray = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.PropertyDataType[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.PropertyDataTypeAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return newArray;
        }
    }
}
