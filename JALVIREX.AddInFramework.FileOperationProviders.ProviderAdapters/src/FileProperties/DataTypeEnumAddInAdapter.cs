using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class DataTypeEnumAddInAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.DataTypeEnum ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.DataTypeEnum contract)
        {
            return ((JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.DataTypeEnum)(contract));
        }

        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.DataTypeEnum ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.DataTypeEnum view)
        {
            return ((JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.DataTypeEnum)(view));
        }
    }
}
