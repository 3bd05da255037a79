using Connectivity.Explorer.Framework;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Explorer.Document
{
    /// <summary> One version of a file in the explorer (history, uses and where-used lists). </summary>
    public partial class FileVersionExplorerObject : IExplorerObject
    {
        public FileVersionExplorerObject(FileVersion fileVersion)
        {
            FileVersion = fileVersion;
        }

        public FileVersion FileVersion { get; private set; }

        public string Name
        {
            get { return FileVersion.Name; }
        }

        public object ContainedObject
        {
            get { return FileVersion; }
        }

        /// <summary> A version does not change once checked in, so there is nothing to reread. </summary>
        public void RefreshState()
        {
        }

        public override bool Equals(object obj)
        {
            FileVersionExplorerObject other = obj as FileVersionExplorerObject;
            return other != null && other.FileVersion.Id == FileVersion.Id;
        }

        public override int GetHashCode()
        {
            return FileVersion.Id.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
