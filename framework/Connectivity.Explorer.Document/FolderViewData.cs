using System.Collections.Generic;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// What a file's detail tabs share: the file selected in the folder view and its versions,
    /// by version number.
    /// </summary>
    public class FolderViewData
    {
        /// <summary> The file selected in the main window. </summary>
        public File CurrentSelectedFile { get; set; }

        /// <summary> The file's versions by version number. </summary>
        public SortedList<int, FileVersionExplorerObject> GetFileVersions(File file)
        {
            SortedList<int, FileVersionExplorerObject> versions = new SortedList<int, FileVersionExplorerObject>();
            if (file == null)
                return versions;
            foreach (FileVersion version in file.GetVersions())
                versions[version.VersionNumber] = new FileVersionExplorerObject(version);
            return versions;
        }

        /// <summary> The highest version number of the list; -1 when it is empty. </summary>
        public int GetLatestVersionNumberFromList(SortedList<int, FileVersionExplorerObject> fileVersions)
        {
            return fileVersions == null || fileVersions.Count == 0 ? -1 : fileVersions.Keys[fileVersions.Count - 1];
        }
    }

    /// <summary> A detail tab of a file: the shared folder-view data and whether the file is hidden from the user. </summary>
    public interface IFileTabControl
    {
        FolderViewData FolderViewData { get; }

        bool FileCloaked { get; }
    }

    /// <summary> A detail tab of a custom object that tells whether it holds objects hidden from the user. </summary>
    public interface ICustomEntityCloakedControl
    {
        bool HasCloakedEntities { get; }
    }
}
