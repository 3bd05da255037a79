namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters
{
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.AddIn;


    using System.AddIn.Pipeline;

    [HostAdapter]
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IFileServiceContractToViewHostAdapter : JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileService
    {
        JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService _contract;
        System.AddIn.Pipeline.ContractHandle _handle;
        static IFileServiceContractToViewHostAdapter() 
        {
        }

        public IFileServiceContractToViewHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService contract)
        {
            _contract = contract;
            _handle = new System.AddIn.Pipeline.ContractHandle((System.AddIn.Contract.IContract) contract);
        }

        public void SetProperties(JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] properties, IList<string> values)
        {
            _contract.SetProperties(ProviderPropertyArrayHostAdapter.ViewToContractAdapter(properties), CollectionAdapters.ToIListContract<System.String>(values));
        }

        public void UpdateProperties(JALVIREX.AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] properties, IList<string> values)
        {
            _contract.UpdateProperties(ProviderPropertyArrayHostAdapter.ViewToContractAdapter(properties), CollectionAdapters.ToIListContract<System.String>(values));
        }

        internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService GetSourceContract()
        {
            return this._contract;
        }
    }
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IFileServiceHostAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileService ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService contract)
        {
            if ((contract == null))
            {
                return null;
            }
            if (((System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                        && contract.GetType().Equals(typeof(IFileServiceViewToContractHostAdapter))))
            {
                return ((IFileServiceViewToContractHostAdapter)contract).GetSourceView();
            }
            return new IFileServiceContractToViewHostAdapter(contract);
        }

        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileService view)
        {
            if ((view == null))
            {
                return null;
            }
            if (view.GetType().Equals(typeof(IFileServiceContractToViewHostAdapter)))
            {
                return ((IFileServiceContractToViewHostAdapter)view).GetSourceContract();
            }
            return new IFileServiceViewToContractHostAdapter(view);
        }
    }
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IFileServiceViewToContractHostAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.IFileService
    {
        JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileService _view;

        public IFileServiceViewToContractHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileService view)
        {
            _view = view;
        }

        public virtual void SetProperties(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] properties, System.AddIn.Contract.IListContract<string> values)
        {
            _view.SetProperties(ProviderPropertyArrayHostAdapter.ContractToViewAdapter(properties), CollectionAdapters.ToIList<System.String>(values));
        }

        public virtual void UpdateProperties(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ProviderProperty[] properties, System.AddIn.Contract.IListContract<string> values)
        {
            _view.UpdateProperties(ProviderPropertyArrayHostAdapter.ContractToViewAdapter(properties), CollectionAdapters.ToIList<System.String>(values));
        }

        internal JALVIREX.AddInFramework.FileOperationProviders.HostViews.IFileService GetSourceView()
        {
            return this._view;
        }
    }
}
