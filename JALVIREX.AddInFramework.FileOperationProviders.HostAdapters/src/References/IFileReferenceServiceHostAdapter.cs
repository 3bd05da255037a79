namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References
{
    using System;
    using System.AddIn.Pipeline;
    using System.Runtime.Remoting;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class IFileReferenceServiceHostAdapter
    {
        
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceService ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService contract)
        {
            if ((contract == null))
            {
                return null;
            }
            else
            {
                if (((RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                            && (contract.GetType().Equals(typeof(IFileReferenceServiceViewToContractHostAdapter)) == true)))
                {
                    return ((JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References.IFileReferenceServiceViewToContractHostAdapter)(contract)).GetSourceView();
                }
                else
                {
                    return new IFileReferenceServiceContractToViewHostAdapter(contract);
                }
            }
        }
        
        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References.IFileReferenceService ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.References.IFileReferenceService view)
        {
            if ((view == null))
            {
                return null;
            }
            else
            {
                if ((view.GetType().Equals(typeof(IFileReferenceServiceContractToViewHostAdapter)) == true))
                {
                    return ((JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.References.IFileReferenceServiceContractToViewHostAdapter)(view)).GetSourceContract();
                }
                else
                {
                    return new IFileReferenceServiceViewToContractHostAdapter(view);
                }
            }
        }
    }
}
