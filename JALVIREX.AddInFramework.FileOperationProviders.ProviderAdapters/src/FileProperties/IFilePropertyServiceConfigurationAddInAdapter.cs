using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFilePropertyServiceConfigurationAddInAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.IFilePropertyServiceConfiguration ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration contract)
        {
            if ((contract == null))
            {
                return null;
            }
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract))
            {
                if (contract.GetType().Equals(typeof(IFilePropertyServiceConfigurationViewToContractAddInAdapter)))
                {
                    return ((IFilePropertyServiceConfigurationViewToContractAddInAdapter)(contract)).GetSourceView();
                }
            }
            return new IFilePropertyServiceConfigurationContractToViewAddInAdapter(contract);
        }
        
        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyServiceConfiguration ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.IFilePropertyServiceConfiguration view)
        {
            if ((view == null))
            {
                return null;
            }
            if (view.GetType().Equals(typeof(IFilePropertyServiceConfigurationContractToViewAddInAdapter)))
            {
                return ((IFilePropertyServiceConfigurationContractToViewAddInAdapter)(view)).GetSourceContract();
            }
            return new IFilePropertyServiceConfigurationViewToContractAddInAdapter(view);
        }
    }
}
