/*
 * Declares building a VaultFolderTree from a FileReferenceTree, then looking up a vault Folder by
 * path within such a tree.
 */
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    public interface IVaultFolderTreeManager
    {
        VaultFolderTree CreateVaultFolderTree(FileReferenceTree fileReferenceTree);
        global::Connectivity.Services.Document.Folder GetVaultFolder(string vaultPath, VaultFolderTree vault);
    }
}
