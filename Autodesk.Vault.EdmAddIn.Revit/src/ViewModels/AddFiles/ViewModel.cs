/*
 * Builds a tree of local directories and files for the add-files dialog and tracks which nodes are
 * checked. Both public constructors find a root folder and pass it, with the file list, to the
 * private constructor. That constructor links each file under a directory node, creating the
 * intermediate nodes on demand. It then checks every file and directory and loads the
 * visualization defaults and the target vault folder. The checked sets are observable collections
 * whose changes are re-raised as this model's own events, and property setters raise
 * PropertyChanged. VaultPath maps any directory node to its destination by joining the target
 * folder with the node's path below the root.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Folder = Connectivity.Services.Document.Folder;

namespace Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles
{
    /// <summary>
    /// The add-files dialog's model: the local files (or a folder's tree) to add, which of them are
    /// checked, the vault folder they go to (their mapped folder at first), the comment and the
    /// visualization option (the user's preferences at first).
    /// </summary>
    public class ViewModel : INotifyPropertyChanged
    {
        private readonly ObservableCollection<Directory> m_selectedDirectories = new ObservableCollection<Directory>();
        private readonly ObservableCollection<File> m_selectedFiles = new ObservableCollection<File>();
        private readonly List<File> m_files = new List<File>();
        private Folder m_targetLocationInVault;
        private string m_comments = string.Empty;
        private DwfGenerateOption m_visualizationAttachmentStatus;
        private bool m_createVisualizationFileForAll;

        /// <summary> The files, under the folder that holds them all. </summary>
        public ViewModel(List<string> filePaths)
            : this(CommonFolder(filePaths), filePaths)
        {
        }

        /// <summary> The folder with all its files and subfolders. </summary>
        public ViewModel(string folderPath)
            : this(folderPath, System.IO.Directory.GetFiles(folderPath, "*", SearchOption.AllDirectories).ToList())
        {
        }

        /// <summary>
        /// Both lists of nodes are filled here; m_files keeps every file, while m_selectedFiles
        /// starts equal to it and shrinks as the user unchecks files.
        /// </summary>
        private ViewModel(string rootPath, List<string> filePaths)
        {
            RootDirectory = new Directory(new DirectoryInfo(rootPath), null);
            foreach (string filePath in filePaths)
            {
                // DirectoryOf resolves the file's folder to a single shared node, so files in the
                // same folder end up in one Directory's Files list.
                File file = new File(new FileInfo(filePath), DirectoryOf(Path.GetDirectoryName(Path.GetFullPath(filePath))));
                m_files.Add(file);
                m_selectedFiles.Add(file);
            }
            // This runs after the loop because the loop creates the subdirectory nodes; the
            // visitor then walks the finished tree and checks every directory.
            RootDirectory.Accept(new SelectAll(m_selectedDirectories));
            var preferences = ClassFactory.Resolve<IAppPreferences>();
            m_visualizationAttachmentStatus = preferences.VisualizationAttachmentStatus;
            m_createVisualizationFileForAll = preferences.CreateVisualizationFileForAll;
            // A path just inside the root is passed so the lookup resolves for the root's
            // contents. The result may be null, which VaultPath treats as "$".
            m_targetLocationInVault = ClassFactory.Resolve<IVaultFolder>().GetVaultFolderByLocalFilePath(Path.Combine(rootPath, "_"));
            // The handlers substitute this model as the sender, so listeners subscribe to the
            // model rather than the private collections.
            m_selectedFiles.CollectionChanged += (s, e) => SelectedFilesCollectionChanged?.Invoke(this, e);
            m_selectedDirectories.CollectionChanged += (s, e) => SelectedDirectoriesCollectionChanged?.Invoke(this, e);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event NotifyCollectionChangedEventHandler SelectedFilesCollectionChanged;
        public event NotifyCollectionChangedEventHandler SelectedDirectoriesCollectionChanged;

        public Directory RootDirectory { get; private set; }
        public int NumFiles { get { return m_files.Count; } }
        public int NumSelectedFiles { get { return m_selectedFiles.Count; } }
        public IEnumerable<File> SelectedFiles { get { return m_selectedFiles; } }

        /// <summary> The vault folder the root directory goes to; null when none is set or found. </summary>
        public Folder TargetLocationInVault
        {
            get { return m_targetLocationInVault; }
            set { m_targetLocationInVault = value; OnPropertyChanged("TargetLocationInVault"); }
        }

        public string Comments
        {
            get { return m_comments; }
            set { m_comments = value; OnPropertyChanged("Comments"); }
        }

        public DwfGenerateOption VisualizationAttachmentStatus
        {
            get { return m_visualizationAttachmentStatus; }
            set { m_visualizationAttachmentStatus = value; OnPropertyChanged("VisualizationAttachmentStatus"); }
        }

        public bool CreateVisualizationFileForAll
        {
            get { return m_createVisualizationFileForAll; }
            set { m_createVisualizationFileForAll = value; OnPropertyChanged("CreateVisualizationFileForAll"); }
        }

        /// <summary> The vault path a directory goes to: the target folder and the directory's path below the root. </summary>
        public string VaultPath(Directory directory)
        {
            // For example, a target of "$/Projects/" and a relative path of "Sub/Deep" give
            // "$/Projects/Sub/Deep". The root itself yields the target unchanged.
            string target = TargetLocationInVault == null ? "$" : TargetLocationInVault.FullName;
            string relative = RelativePath(directory);
            return relative.Length == 0 ? target : target.TrimEnd('/') + "/" + relative;
        }

        /// <summary> The directory's path below the root, with '/' between names ("" for the root). </summary>
        public string RelativePath(Directory directory)
        {
            // The path is built by recursion up the Parent chain. The root gives "", a child "A"
            // gives "/A" trimmed to "A", and its child "B" gives "A/B".
            return directory.Parent == null ? string.Empty : (RelativePath(directory.Parent) + "/" + directory.DirectoryInfo.Name).TrimStart('/');
        }

        public bool IsSelected(Directory directory)
        {
            return m_selectedDirectories.Contains(directory);
        }

        public bool IsSelected(File file)
        {
            return m_selectedFiles.Contains(file);
        }

        public void SetSelectedState(File file, bool selected)
        {
            // The Contains check keeps a file from being added twice. Removing a file that is not
            // checked leaves the collection unchanged.
            if (selected && !m_selectedFiles.Contains(file))
                m_selectedFiles.Add(file);
            else if (!selected)
                m_selectedFiles.Remove(file);
        }

        /// <summary> Checks or unchecks the directory, and with recurse everything below it. </summary>
        public void SetSelectedState(Directory directory, bool selected, bool recurse)
        {
            // The directory's own state changes whether or not recurse is set; only its
            // descendants depend on recurse.
            if (selected && !m_selectedDirectories.Contains(directory))
                m_selectedDirectories.Add(directory);
            else if (!selected)
                m_selectedDirectories.Remove(directory);
            if (!recurse)
                return;
            // Children inherit the same state, and each checked file is added or removed
            // individually, raising one collection event per change.
            foreach (Directory child in directory.Directories)
                SetSelectedState(child, selected, true);
            foreach (File file in directory.Files)
                SetSelectedState(file, selected);
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private Directory DirectoryOf(string path)
        {
            // Matching ignores case and trailing separators, so "C:\a\" and "c:\A" both resolve to
            // the root.
            if (string.Equals(path.TrimEnd(Path.DirectorySeparatorChar), RootDirectory.DirectoryInfo.FullName.TrimEnd(Path.DirectorySeparatorChar), System.StringComparison.OrdinalIgnoreCase))
                return RootDirectory;
            // The recursion walks upward until it reaches the root. It relies on every path lying
            // under the root, which CommonFolder and the folder scan provide.
            Directory parent = DirectoryOf(Path.GetDirectoryName(path));
            Directory directory = parent.Directories.FirstOrDefault(d => string.Equals(d.DirectoryInfo.Name, Path.GetFileName(path), System.StringComparison.OrdinalIgnoreCase));
            // A new node adds itself to the parent's Directories in its constructor, so the
            // FirstOrDefault lookup finds it on the next call for the same folder.
            return directory ?? new Directory(new DirectoryInfo(path), parent);
        }

        private static string CommonFolder(List<string> filePaths)
        {
            string common = Path.GetDirectoryName(Path.GetFullPath(filePaths[0]));
            // The loop climbs one level at a time until every path starts with the candidate plus
            // a separator. For example, C:\a\b\x.rvt and C:\a\c\y.rvt start at C:\a\b and settle
            // on C:\a.
            while (!filePaths.All(p => Path.GetFullPath(p).StartsWith(common.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, System.StringComparison.OrdinalIgnoreCase)))
                common = Path.GetDirectoryName(common);
            return common;
        }

        /// <summary>
        /// This visitor collects every directory and ignores files. Because Accept visits
        /// depth-first, parents are added before their children.
        /// </summary>
        private class SelectAll : IDirectoryVisitor
        {
            private readonly ICollection<Directory> m_directories;

            public SelectAll(ICollection<Directory> directories)
            {
                m_directories = directories;
            }

            public void Visit(Directory directory)
            {
                m_directories.Add(directory);
            }

            public void Visit(File file)
            {
            }
        }
    }

    /// <summary> A local folder of the add-files tree. </summary>
    public class Directory : IDirectoryVisitorElement
    {
        /// <summary>
        /// Passing a parent links the node into that parent's Directories. A null parent marks the
        /// root.
        /// </summary>
        public Directory(DirectoryInfo directoryInfo, Directory parent)
        {
            DirectoryInfo = directoryInfo;
            Parent = parent;
            parent?.Directories.Add(this);
        }

        public DirectoryInfo DirectoryInfo { get; private set; }
        public Directory Parent { get; private set; }
        public List<Directory> Directories { get; } = new List<Directory>();
        public List<File> Files { get; } = new List<File>();

        /// <summary> Visits the directory, then its files and subdirectories (parents come before children). </summary>
        public void Accept(IDirectoryVisitor visitor)
        {
            // Files are visited before subdirectories, and each directory is visited before
            // anything below it.
            visitor.Visit(this);
            foreach (File file in Files)
                file.Accept(visitor);
            foreach (Directory directory in Directories)
                directory.Accept(visitor);
        }
    }

    /// <summary> A local file of the add-files tree. </summary>
    public class File : IDirectoryVisitorElement
    {
        /// <summary>
        /// As with Directory, construction alone registers the file in its parent's Files list.
        /// </summary>
        public File(FileInfo fileInfo, Directory parent)
        {
            FileInfo = fileInfo;
            Parent = parent;
            parent?.Files.Add(this);
        }

        public FileInfo FileInfo { get; private set; }
        public Directory Parent { get; private set; }

        public void Accept(IDirectoryVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
