namespace Common.Vault
{
    /// <summary>Whether the explorer running is the Office edition.</summary>
    public class VaultOffice
    {
        public bool IsOfficeClient()
        {
            return Connectivity.Explorer.Framework.ExplorerApp.IsVaultOffice;
        }
    }
}
