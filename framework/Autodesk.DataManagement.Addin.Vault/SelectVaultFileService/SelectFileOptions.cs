namespace Autodesk.DataManagement.Addin.Vault.SelectVaultFileService
{
    /// <summary> How the vault file picker is asked: the action its files are picked for. </summary>
    public class SelectFileOptions
    {
        public enum Actions
        {
            OpenAllTypes
        }

        public Actions Action { get; set; }
    }
}
