namespace Connectivity.Explorer.Document
{
    /// <summary> The property set of files: the server's file property definitions, values shown as they are. </summary>
    public class FileObjectTypePropertyProvider : EntityClassPropertyProvider
    {
        public FileObjectTypePropertyProvider(string name)
            : base(name, typeof(FileExplorerObject), "FILE")
        {
        }
    }
}
