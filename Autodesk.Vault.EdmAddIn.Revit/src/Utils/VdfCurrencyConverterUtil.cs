namespace Autodesk.Vault.EdmAddIn.Revit.Utils
{
    /// <summary> Converts the add-in's vault objects to the client framework's. </summary>
    static class VdfCurrencyConverterUtil
    {
        public static Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder ConvertExplorerFolderToVdfFolder(global::Connectivity.Services.Document.Folder folder)
        {
            return (Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder)folder.ConvertToVdfIEntity(VaultConnectionMgr.Instance.VaultConnection);
        }
    }
}
