using System;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary> Renames a vault folder without asking (the rename handlers rename a factory's member folder this way). </summary>
    public static class SimpleRenameFolderCommand
    {
        /// <summary> Gives the folder the new name; false when the server refuses. With quiet false a refusal is shown. </summary>
        public static bool DoRename(Folder folder, string newName, bool quiet)
        {
            try
            {
                folder.UpdateFolderName(newName);
                return true;
            }
            catch (Exception ex)
            {
                if (!quiet)
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                return false;
            }
        }
    }
}
