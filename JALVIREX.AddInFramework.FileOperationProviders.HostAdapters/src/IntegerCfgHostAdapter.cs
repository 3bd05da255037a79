namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters
{
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.AddIn;


    using System.AddIn.Pipeline;

    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IntegerCfgArrayHostAdapter
    {
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg[] viewCollection = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                viewCollection[i] = IntegerCfgHostAdapter.ContractToViewAdapter(contract[i]);
            }
            return viewCollection;
        }

        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg[] contractCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                contractCollection[i] = IntegerCfgHostAdapter.ViewToContractAdapter(view[i]);
            }
            return contractCollection;
        }
    }
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IntegerCfgHostAdapter
    {
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg contract)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg(contract.Minimum, contract.Maximum, contract.Value, contract.ReadOnly, contract.Default);
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IntegerCfg view)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IntegerCfg(view.Minimum, view.Maximum, view.Value, view.ReadOnly, view.Default);
        }
    }
}
