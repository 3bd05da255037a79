using JALVIREX.AddInFramework.Common;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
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
    public class IFileOperationProviderAddInAdapter
    {
        internal static view.IFileOperationProvider ContractToViewAdapter(cnt.IFileOperationProvider contract)
        {
            if ((object.ReferenceEquals(contract, null) == true))
            {
                return null;
            }
            if (((RemotingServices.IsObjectOutOfAppDomain(contract) == false)
                        && object.ReferenceEquals(contract.GetType(), typeof(IFileOperationProviderViewToContractAddInAdapter))))
            {
                return ((IFileOperationProviderViewToContractAddInAdapter)(contract)).GetSourceView();
            }
            else
            {
                return new IFileOperationProviderContractToViewAddInAdapter(contract);
            }
        }

        internal static cnt.IFileOperationProvider ViewToContractAdapter(view.IFileOperationProvider view)
        {
            if ((object.ReferenceEquals(view, null) == true))
            {
                return null;
            }
            if (object.ReferenceEquals(view.GetType(), typeof(IFileOperationProviderContractToViewAddInAdapter)))
            {
                return ((IFileOperationProviderContractToViewAddInAdapter)(view)).GetSourceContract();
            }
            else
            {
                return new IFileOperationProviderViewToContractAddInAdapter(view);
            }
        }
    }

    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IFileOperationProviderConfigurationAddInAdapter
    {
        internal static view.IFileOperationProviderConfiguration ContractToViewAdapter(cnt.IFileOperationProviderConfiguration contract)
        {
            if ((object.ReferenceEquals(contract, null) == true))
            {
                return null;
            }
            if (((RemotingServices.IsObjectOutOfAppDomain(contract) == false)
                        && object.ReferenceEquals(contract.GetType(), typeof(IFileOperationProviderConfigurationViewToContractAddInAdapter))))
            {
                return ((IFileOperationProviderConfigurationViewToContractAddInAdapter)(contract)).GetSourceView();
            }
            else
            {
                return new IFileOperationProviderConfigurationContractToViewAddInAdapter(contract);
            }
        }

        internal static cnt.IFileOperationProviderConfiguration ViewToContractAdapter(view.IFileOperationProviderConfiguration view)
        {
            if ((object.ReferenceEquals(view, null) == true))
            {
                return null;
            }
            if (object.ReferenceEquals(view.GetType(), typeof(IFileOperationProviderConfigurationContractToViewAddInAdapter)))
            {
                return ((IFileOperationProviderConfigurationContractToViewAddInAdapter)(view)).GetSourceContract();
            }
            else
            {
                return new IFileOperationProviderConfigurationViewToContractAddInAdapter(view);
            }
        }
    }

    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class IFileOperationProviderConfigurationContractToViewAddInAdapter : view.IFileOperationProviderConfiguration
    {
        private cnt.IFileOperationProviderConfiguration _contract;
        private ContractHandle _handle;

        public IFileOperationProviderConfigurationContractToViewAddInAdapter(cnt.IFileOperationProviderConfiguration contract)
        {
            this._contract = contract;
            this._handle = new ContractHandle(contract);
        }

        public System.Guid UniqueId
        {
            get
            {
                return this._contract.UniqueId;
            }
        }

        public string DisplayName
        {
            get
            {
                return this._contract.DisplayName;
            }
        }

        public byte[] Icon
        {
            get
            {
                return this._contract.Icon;
            }
        }

        public view.EnabledStatusCfg Enabled
        {
            get
            {
                return EnabledStatusCfgAddInAdapter.ContractToViewAdapter(this._contract.Enabled);
            }
        }

        public view.IntegerCfg Instances
        {
            get
            {
                return IntegerCfgAddInAdapter.ContractToViewAdapter(this._contract.Instances);
            }
        }

        public view.ProcessesTypeCfg Processes
        {
            get
            {
                return ProcessesTypeCfgAddInAdapter.ContractToViewAdapter(this._contract.Processes);
            }
        }

        public view.BoolCfg LoadOnDemand
        {
            get
            {
                return BoolCfgAddInAdapter.ContractToViewAdapter(this._contract.LoadOnDemand);
            }
        }

        public view.IntegerCfg UnloadAfterMinutesOfInactivity
        {
            get
            {
                return IntegerCfgAddInAdapter.ContractToViewAdapter(this._contract.UnloadAfterMinutesOfInactivity);
            }
        }

        public view.BoolCfg ShowAboutInfo
        {
            get
            {
                return BoolCfgAddInAdapter.ContractToViewAdapter(this._contract.ShowAboutInfo);
            }
        }

        public string Version
        {
            get
            {
                return _contract.Version;
            }
        }

        public byte[] BrandLogo
        {
            get
            {
                return _contract.BrandLogo;
            }
        }

        public string ReleaseInfo
        {
            get
            {
                return _contract.ReleaseInfo;
            }
        }

        public string Copyright
        {
            get
            {
                return _contract.Copyright;
            }
        }

        public string LicenseInfoSource
        {
            get
            {
                return _contract.LicenseInfoSource;
            }
        }

        public string Credits
        {
            get
            {
                return _contract.Credits;
            }
        }

        public view.References.IFileReferenceServiceConfiguration FileReferenceServiceConfiguration
        {
            get
            {
                return IFileReferenceServiceConfigurationAddInAdapter.ContractToViewAdapter(_contract.FileReferenceServiceConfiguration);
            }
        }

        public view.FileProperties.IFilePropertyServiceConfiguration FilePropertyServiceConfiguration
        {
            get
            {
                return FileProperties.IFilePropertyServiceConfigurationAddInAdapter.ContractToViewAdapter(_contract.FilePropertyServiceConfiguration);
            }
        }

        public view.ProviderProperty[] Properties()
        {
            return ProviderPropertyArrayAddInAdapter.ContractToViewAdapter(this._contract.Properties());
        }

        internal cnt.IFileOperationProviderConfiguration GetSourceContract()
        {
            return this._contract;
        }
    }
}
