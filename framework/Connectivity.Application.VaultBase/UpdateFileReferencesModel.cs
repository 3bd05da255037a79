using Autodesk.DataManagement.Client.Framework.Vault.Settings;

namespace Connectivity.Application.VaultBase
{
    /// <summary>
    /// A reference update asked of a connection's file manager on its own (see
    /// FileManagerReferenceExtensions): where each referenced file now lies (the acquisition's
    /// reference settings), whether recorded paths are rewritten even when unchanged, and whether
    /// the updated files' local vault status is refreshed.
    /// </summary>
    public class UpdateFileReferencesModel : AcquireFilesSettings.UpdateReferencesSettings
    {
        public bool ForceUpdateOfTargetFilePaths { get; set; }
        public bool UpdateVaultStatus { get; set; }
    }
}
