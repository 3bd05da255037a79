namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    /// <summary>
    /// This class([CLASSNAME]) adapts between view and contract objects across the isolation boundary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdatedFilePropertyArrayHostAdapter
    {

        /// <summary>
        /// This method adapts a contract to a view.
        /// </summary>
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdatedFileProperty[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdatedFileProperty[] contract)
        {
            if (contract == null)
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdatedFileProperty[] retval = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdatedFileProperty[contract.Length];
            for (int i = 0; i < contract.Length; i++)
            {
                retval[i] = UpdatedFilePropertyHostAdapter.ContractToViewAdapter(contract[i]);
            }
            return retval;
        }

        /// <summary>
        /// This method adapts a view to a contract.
        /// </summary>
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdatedFileProperty[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdatedFileProperty[] view)
        {
            if (view == null)
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdatedFileProperty[] retval = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdatedFileProperty[view.Length];
            for (int i = 0; i < view.Length; i++)
            {
                retval[i] = UpdatedFilePropertyHostAdapter.ViewToContractAdapter(view[i]);
            }
            return retval;
        }
    }
}
