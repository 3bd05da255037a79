using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ProviderPropertyResultAddInAdapter
    {
        public static V.ProviderPropertyResult ContractToViewAdapter(ProviderPropertyResult contract)
        {
            return new V.ProviderPropertyResult(contract.Name, contract.Value, contract.IsGlobal, contract.Status, contract.StatusMessage);
        }
        public static ProviderPropertyResult ViewToContractAdapter(V.ProviderPropertyResult view)
        {
            return new ProviderPropertyResult(view.Name, view.Value, view.IsGlobal, view.Status, view.StatusMessage);
        }
    }
}
