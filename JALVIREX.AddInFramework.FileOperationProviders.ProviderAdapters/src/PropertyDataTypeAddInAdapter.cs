using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class PropertyDataTypeAddInAdapter
    {
        internal static V.PropertyDataType ContractToViewAdapter(PropertyDataType contract)
        {
            return (V.PropertyDataType)(contract);
        }
        internal static PropertyDataType ViewToContractAdapter(V.PropertyDataType view)
        {
            return (PropertyDataType)(view);
        }
    }
}
