using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References;
using P = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References;
using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FileReferenceAddInAdapter
    {
        public static V.FileReference ContractToViewAdapter(P.FileReference contract)
        {
            return new V.FileReference(contract.RefId, contract.Path, contract.StoredPath, JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.UpdateSupportAddInAdapter.ContractToViewAdapter(contract.UpdateSupportType), contract.Metadata);
        }
        public static P.FileReference ViewToContractAdapter(V.FileReference view)
        {
            return new P.FileReference(view.RefId, view.Path, view.StoredPath, JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.UpdateSupportAddInAdapter.ViewToContractAdapter(view.UpdateSupportType), view.Metadata);
        }
    }
}
