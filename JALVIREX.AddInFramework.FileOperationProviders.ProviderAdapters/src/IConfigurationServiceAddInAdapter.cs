using JALVIREX.AddInFramework.Common;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using System;
using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using System.Runtime.Remoting;
using cnt = JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using view = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IConfigurationServiceAddInAdapter
    {
        internal static view.IConfigurationService ContractToViewAdapter(cnt.IConfigurationService contract)
        {
            if ((object.ReferenceEquals(contract, null) == true))
            {
                return null;
            }
            if (((RemotingServices.IsObjectOutOfAppDomain(contract) == false)
                        && object.ReferenceEquals(contract.GetType(), typeof(IConfigurationServiceViewToContractAddInAdapter))))
            {
                return ((IConfigurationServiceViewToContractAddInAdapter)(contract)).GetSourceView();
            }
            else
            {
                return new IConfigurationServiceContractToViewAddInAdapter(contract);
            }
        }

        internal static cnt.IConfigurationService ViewToContractAdapter(view.IConfigurationService view)
        {
            if ((object.ReferenceEquals(view, null) == true))
            {
                return null;
            }
            if (object.ReferenceEquals(view.GetType(), typeof(IConfigurationServiceContractToViewAddInAdapter)))
            {
                return ((IConfigurationServiceContractToViewAddInAdapter)(view)).GetSourceContract();
            }
            else
            {
                return new IConfigurationServiceViewToContractAddInAdapter(view);
            }
        }
    }

    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IConfigurationServiceContractToViewAddInAdapter : view.IConfigurationService
    {
        private cnt.IConfigurationService _contract;
        private ContractHandle _handle;

        public IConfigurationServiceContractToViewAddInAdapter(cnt.IConfigurationService contract)
        {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
        }

        public view.References.IFileReferenceServiceConfiguration GetFileRefServiceConfiguration(System.Guid providerId)
        {
            return IFileReferenceServiceConfigurationAddInAdapter.ContractToViewAdapter(this._contract.GetFileRefServiceConfiguration(providerId));
        }

        internal cnt.IConfigurationService GetSourceContract()
        {
            return this._contract;
        }
    }

    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    [AddInAdapter()]
    public class IConfigurationServiceViewToContractAddInAdapter : ContractBase, cnt.IConfigurationService
    {
        private view.IConfigurationService _view;

        public IConfigurationServiceViewToContractAddInAdapter(view.IConfigurationService view)
        {
            this._view = view;
        }

        public virtual cnt.References.IFileReferenceServiceConfiguration GetFileRefServiceConfiguration(System.Guid providerId)
        {
            try
            {
                return IFileReferenceServiceConfigurationAddInAdapter.ViewToContractAdapter(this._view.GetFileRefServiceConfiguration(providerId));
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }

        internal view.IConfigurationService GetSourceView()
        {
            return this._view;
        }
    }
}
