using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ProcessesTypeArrayAddInAdapter
    {
        public static V.ProcessesType[] ContractToViewAdapter(global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesType[] contract)
        {
            if (contract == null)
            {
                return null;
            }
            V.ProcessesType[] newArray = new V.ProcessesType[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessesTypeAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return newArray;
        }
        public static global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesType[] ViewToContractAdapter(V.ProcessesType[] view)
        {
            if (view == null)
            {
                return null;
            }
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesType[] newArray = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesType[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.ProcessesTypeAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return newArray;
        }
    }
}
