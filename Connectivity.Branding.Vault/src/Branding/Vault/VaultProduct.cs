namespace Connectivity.Branding.Vault
{
    /// <summary> The editions of the client. </summary>
    public enum VaultProduct
    {
        Basic,
        Workgroup,
        Professional,
    }
}
