using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class ClassificationEnumAddInAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.ClassificationEnum ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum contract)
        {
            return ((JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.ClassificationEnum)(contract));
        }

        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.ClassificationEnum view)
        {
            return ((JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.ClassificationEnum)(view));
        }
    }
}
