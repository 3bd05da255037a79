using System.CodeDom.Compiler;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.FileProperties
{
    [GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFilePropertyServiceAddInAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.IFilePropertyService ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyService contract)
        {
            if ((contract == null))
            {
                return null;
            }
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract))
            {
                if (contract.GetType().Equals(typeof(IFilePropertyServiceViewToContractAddInAdapter)))
                {
                    return ((IFilePropertyServiceViewToContractAddInAdapter)(contract)).GetSourceView();
                }
            }
            return new IFilePropertyServiceContractToViewAddInAdapter(contract);
        }
        
        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.IFilePropertyService ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.IFilePropertyService view)
        {
            if ((view == null))
            {
                return null;
            }
            if (view.GetType().Equals(typeof(IFilePropertyServiceContractToViewAddInAdapter)))
            {
                return ((IFilePropertyServiceContractToViewAddInAdapter)(view)).GetSourceContract();
            }
            return new IFilePropertyServiceViewToContractAddInAdapter(view);
        }
    }
}
