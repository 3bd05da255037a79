namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties
{
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    public class FilePropertyHostAdapter
    {
        
        public static JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FileProperty ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty contract)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FileProperty(contract.PropId, contract.PropSetId, JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.DataTypeEnumHostAdapter.ContractToViewAdapter(contract.PropertyDataType), contract.Value, contract.Name, contract.DisplayName, JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.ReadWriteEnumHostAdapter.ContractToViewAdapter(contract.ReadWrite), contract.CanRemove, contract.CanCreateNew, JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.ClassificationEnumHostAdapter.ContractToViewAdapter(contract.Classification), contract.GlobalKey, contract.Tag, contract.ProviderId, contract.IsDefined, contract.Exception);
        }
        
        public static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.FileProperty view)
        {
            return new JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.FileProperties.FileProperty(view.PropId, view.PropSetId, JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.DataTypeEnumHostAdapter.ViewToContractAdapter(view.PropertyDataType), view.Value, view.Name, view.DisplayName, JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.ReadWriteEnumHostAdapter.ViewToContractAdapter(view.ReadWrite), view.CanRemove, view.CanCreateNew, JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.FileProperties.ClassificationEnumHostAdapter.ViewToContractAdapter(view.Classification), view.GlobalKey, view.Tag, view.ProviderId, view.IsDefined, view.Exception);
        }
    }
}
