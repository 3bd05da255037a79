using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using System.CodeDom.Compiler;
using cnt = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using view = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class FileStateAddInAdapter
    {
        internal static view.FileState ContractToViewAdapter(cnt.FileState contract)
        {
            return ((global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileState)(contract));
        }

        internal static cnt.FileState ViewToContractAdapter(view.FileState view)
        {
            return ((global::JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileState)(view));
        }
    }
}
