using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdateSupportAddInAdapter
    {
        internal static V.UpdateSupport ContractToViewAdapter(UpdateSupport contract)
        {
            return (V.UpdateSupport)(contract);
        }
        internal static UpdateSupport ViewToContractAdapter(V.UpdateSupport view)
        {
            return (UpdateSupport)(view);
        }
    }
}
