using Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.Document
{
    /// <summary> The vault itself, as the root node of the folder tree (the root folder "$"). </summary>
    public class Vault : DocFolder
    {
        public Vault(Folder rootFolder)
            : base(rootFolder)
        {
        }
    }
}
