using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> A file (its latest version) in the explorer. </summary>
    public partial class FileExplorerObject : IExplorerObject
    {
        public FileExplorerObject(File file)
        {
            File = file;
        }

        public File File { get; private set; }

        public string Name
        {
            get { return File.Name; }
        }

        public object ContainedObject
        {
            get { return File; }
        }

        public void RefreshState()
        {
            File = VaultUtils.DocumentService.GetLatestFileByMasterId(File.MasterId);
        }

        public override bool Equals(object obj)
        {
            FileExplorerObject other = obj as FileExplorerObject;
            return other != null && other.File.Id == File.Id;
        }

        public override int GetHashCode()
        {
            return File.Id.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
