namespace Autodesk.DataManagement.Addin.Vault.SelectVaultFileService
{
    /// <summary> What the vault file picker gives back. </summary>
    public class SelectFileResult
    {
    }
}
