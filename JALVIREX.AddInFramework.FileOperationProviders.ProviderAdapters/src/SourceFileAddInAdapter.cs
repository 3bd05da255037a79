using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class SourceFileAddInAdapter
    {
        public static V.SourceFile ContractToViewAdapter(SourceFile contract)
        {
            return new V.SourceFile(contract.FileName);
        }
        public static SourceFile ViewToContractAdapter(V.SourceFile view)
        {
            return new SourceFile(view.FileName);
        }
    }
}
