using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary> A file version of a gathered hierarchy with its full vault path. </summary>
    public class EnhancedHierarchyItem
    {
        public EnhancedHierarchyItem(string fullName, FileVersion fileVersion)
        {
            FullName = fullName;
            FileVersion = fileVersion;
        }

        public string FullName { get; private set; }

        public FileVersion FileVersion { get; private set; }

        public File File
        {
            get { return FileVersion.File; }
        }
    }
}
