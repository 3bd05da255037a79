namespace Connectivity.Explorer.Document
{
    /// <summary> The property set of folders: the server's folder property definitions, values shown as they are. </summary>
    public class FolderPropertyProvider : EntityClassPropertyProvider
    {
        public FolderPropertyProvider(string name)
            : base(name, typeof(DocFolder), "FLDR")
        {
        }
    }
}
