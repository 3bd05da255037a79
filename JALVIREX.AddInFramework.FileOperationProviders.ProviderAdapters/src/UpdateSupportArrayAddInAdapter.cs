using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdateSupportArrayAddInAdapter
    {
        public static V.UpdateSupport[] ContractToViewAdapter(global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.UpdateSupport[] contract)
        {
            if (contract == null)
            {
                return null;
            }
            V.UpdateSupport[] newArray = new V.UpdateSupport[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.UpdateSupportAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return newArray;
        }
        public static global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.UpdateSupport[] ViewToContractAdapter(V.UpdateSupport[] view)
        {
            if (view == null)
            {
                return null;
            }
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.UpdateSupport[] newArray = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.UpdateSupport[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                newArray[i] = JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.UpdateSupportAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return newArray;
        }
    }
}
