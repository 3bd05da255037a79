using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;

using V = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IntegerCfgAddInAdapter
    {
        public static V.IntegerCfg ContractToViewAdapter(IntegerCfg contract)
        {
            return new V.IntegerCfg(contract.Minimum, contract.Maximum, contract.Value, contract.ReadOnly, contract.Default);
        }
        public static IntegerCfg ViewToContractAdapter(V.IntegerCfg view)
        {
            return new IntegerCfg(view.Minimum, view.Maximum, view.Value, view.ReadOnly, view.Default);
        }
    }
}
