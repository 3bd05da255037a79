using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    /// <summary>
    /// This class([CLASSNAME]) adapts between view and contract objects across the isolation boundary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdatedFilePropertyHostAdapter
    {

        /// <summary>
        /// This method adapts a contract to a view.
        /// </summary>
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdatedFileProperty ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdatedFileProperty contract)
        {
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdatedFileProperty retval = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdatedFileProperty(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.FilePropertyHostAdapter.ContractToViewAdapter(contract.Property), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileStateHostAdapter.ContractToViewAdapter(contract.Status), contract.Description, contract.Exception);
            return retval;
        }

        /// <summary>
        /// This method adapts a view to a contract.
        /// </summary>
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdatedFileProperty ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdatedFileProperty view)
        {
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdatedFileProperty retval = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdatedFileProperty(JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.FilePropertyHostAdapter.ViewToContractAdapter(view.Property), JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileStateHostAdapter.ViewToContractAdapter(view.Status), view.Description, view.Exception);
            return retval;
        }
    }
}
