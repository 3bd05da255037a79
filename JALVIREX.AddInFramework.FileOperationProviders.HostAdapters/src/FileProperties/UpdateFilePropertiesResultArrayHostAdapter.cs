namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    /// <summary>
    /// This class([CLASSNAME]) adapts between view and contract objects across the isolation boundary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class UpdateFilePropertiesResultArrayHostAdapter
    {

        /// <summary>
        /// This method adapts a contract to a view.
        /// </summary>
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdateFilePropertiesResult[] ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdateFilePropertiesResult[] contract)
        {
            if (contract == null)
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdateFilePropertiesResult[] retval = new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdateFilePropertiesResult[contract.Length];
            for (int i = 0; i < contract.Length; i++)
            {
                retval[i] = UpdateFilePropertiesResultHostAdapter.ContractToViewAdapter(contract[i]);
            }
            return retval;
        }

        /// <summary>
        /// This method adapts a view to a contract.
        /// </summary>
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdateFilePropertiesResult[] ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.UpdateFilePropertiesResult[] view)
        {
            if (view == null)
            {
                return null;
            }
            JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdateFilePropertiesResult[] retval = new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.UpdateFilePropertiesResult[view.Length];
            for (int i = 0; i < view.Length; i++)
            {
                retval[i] = UpdateFilePropertiesResultHostAdapter.ViewToContractAdapter(view[i]);
            }
            return retval;
        }
    }
}
