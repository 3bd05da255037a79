using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    /// <summary>
    /// This class([CLASSNAME]) adapts between view and contract objects across the isolation boundary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdateFilePropertiesResultHostAdapter
    {

        /// <summary>
        /// This method adapts a contract to a view.
        /// </summary>
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdateFilePropertiesResult ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdateFilePropertiesResult contract)
        {
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdateFilePropertiesResult retval = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdateFilePropertiesResult(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.UpdatedFilePropertyArrayHostAdapter.ContractToViewAdapter(contract.UpdatedFileProperties), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyResultArrayHostAdapter.ContractToViewAdapter(contract.ProviderPropertyResults), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProcessedStatusHostAdapter.ContractToViewAdapter(contract.ProcessedStatus), contract.Exception);
            return retval;
        }

        /// <summary>
        /// This method adapts a view to a contract.
        /// </summary>
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdateFilePropertiesResult ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdateFilePropertiesResult view)
        {
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdateFilePropertiesResult retval = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdateFilePropertiesResult(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.UpdatedFilePropertyArrayHostAdapter.ViewToContractAdapter(view.UpdatedFileProperties), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProviderPropertyResultArrayHostAdapter.ViewToContractAdapter(view.ProviderPropertyResults), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.ProcessedStatusHostAdapter.ViewToContractAdapter(view.ProcessedStatus), view.Exception);
            return retval;
        }
    }
}
