using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Results
{
    /// <summary> What the vault folder picker hands back: the folder chosen. </summary>
    public class SelectVaultFolderResults
    {
        public SelectVaultFolderResults(Folder selectedFolder)
        {
            SelectedFolder = selectedFolder;
        }

        public Folder SelectedFolder { get; private set; }
    }
}
