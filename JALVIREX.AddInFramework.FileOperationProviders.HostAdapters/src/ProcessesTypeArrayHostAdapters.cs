namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters
{
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.AddIn;


    using System.AddIn.Pipeline;

    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class ProcessesTypeArrayHostAdapter
    {
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessesType[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesType[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessesType[] viewCollection = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessesType[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                viewCollection[i] = ProcessesTypeHostAdapter.ContractToViewAdapter(contract[i]);
            }
            return viewCollection;
        }

        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesType[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessesType[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesType[] contractCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesType[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                contractCollection[i] = ProcessesTypeHostAdapter.ViewToContractAdapter(view[i]);
            }
            return contractCollection;
        }
    }
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class ProcessesTypeCfgArrayHostAdapter
    {
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessesTypeCfg[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesTypeCfg[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessesTypeCfg[] viewCollection = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessesTypeCfg[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                viewCollection[i] = ProcessesTypeCfgHostAdapter.ContractToViewAdapter(contract[i]);
            }
            return viewCollection;
        }

        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesTypeCfg[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessesTypeCfg[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesTypeCfg[] contractCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessesTypeCfg[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                contractCollection[i] = ProcessesTypeCfgHostAdapter.ViewToContractAdapter(view[i]);
            }
            return contractCollection;
        }
    }
}
