namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters
{
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.AddIn;


    using System.AddIn.Pipeline;

    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class ProcessedStatusArrayHostAdapter
    {
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessedStatus[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessedStatus[] contract)
        {
            if ((contract == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessedStatus[] viewCollection = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessedStatus[contract.Length];
            for (int i = 0; (i < contract.Length); i = (i + 1))
            {
                viewCollection[i] = ProcessedStatusHostAdapter.ContractToViewAdapter(contract[i]);
            }
            return viewCollection;
        }

        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessedStatus[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessedStatus[] view)
        {
            if ((view == null))
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessedStatus[] contractCollection = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessedStatus[view.Length];
            for (int i = 0; (i < view.Length); i = (i + 1))
            {
                contractCollection[i] = ProcessedStatusHostAdapter.ViewToContractAdapter(view[i]);
            }
            return contractCollection;
        }
    }
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class ProcessedStatusHostAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessedStatus ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessedStatus contract)
        {
            return (JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessedStatus)(contract);
        }

        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessedStatus ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProcessedStatus view)
        {
            return (JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProcessedStatus)(view);
        }
    }
}
