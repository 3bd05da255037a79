using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using System.CodeDom.Compiler;
using cnt = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using view = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class FileStateArrayAddInAdapter
    {
        public static view.FileState[] ContractToViewAdapter(cnt.FileState[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileState[] result = new global::JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileState[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                result[i] = FileStateAddInAdapter.ContractToViewAdapter(contract[i]);
            }
            return result;
        }

        public static cnt.FileState[] ViewToContractAdapter(view.FileState[] view)
        {
            if ((view == null))
            {
                return null;
            }
            cnt.FileState[] result = new cnt.FileState[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                result[i] = FileStateAddInAdapter.ViewToContractAdapter(view[i]);
            }
            return result;
        }
    }
}
