using System;
using System.Collections.Generic;
using System.IO;
using BulkUpload.Upload;

namespace BulkUpload.Model
{
    /// <summary>
    /// The wizard's data: the folders and files gathered from the source folder, the load engines
    /// that took each file, the dependency data the scan found, the folder mappings and the state
    /// the later steps (copy, redirect, upload) share.
    /// </summary>
    public class DataCenter
    {
        public enum PathType
        {
            enumTypeLocalPath,
            enumTypeMappedNetPath,
            enumTypeNetPath,
        }

        public const char Separator = '\\';

        /// <summary>
        /// A map whose SyncRoot guards the readers on other threads.
        /// </summary>
        public class SyncDictionary<TKey, TValue> : Dictionary<TKey, TValue>
        {
            private readonly object m_syncRoot = new object();

            public object SyncRoot
            {
                get { return m_syncRoot; }
            }
        }

        private readonly Dictionary<SourceFile, List<Type>> m_loadEngineTypes = new Dictionary<SourceFile, List<Type>>();
        private readonly Dictionary<string, SourceFile> m_fullPathToFile = new Dictionary<string, SourceFile>(StringComparer.OrdinalIgnoreCase);

        public DataCenter()
        {
            ProgressCallback = new ProgressCallback();
            RootFolders = new List<SourceFolder>();
            OriginalRootFolders = new List<SourceFolder>();
            AllFiles = new List<SourceFile>();
            CADDependentFiles = new List<SourceFile>();
            RootDependentFiles = new List<SourceFile>();
            ProcessedFiles = new HashSet<SourceFile>();
            FilesFoundByScan = new List<SourceFile>();
            FilesWithInvChildrenToRemove = new List<SourceFile>();
            FullFilePathToMissingFileFoundByScan = new Dictionary<string, SourceFile>();
            CADDependentFilesToDependencyData = new SyncDictionary<SourceFile, CADDependencyData>();
            FileToParentFiles = new SyncDictionary<SourceFile, List<SourceFile>>();
            BackUpForCircle = new Dictionary<SourceFile, Dictionary<SourceFile, List<ChildDependency>>>();
            CADMappings = new List<Mapping>();
            ConifyConflictFileList = new List<SourceFile>();
            ConifyConflictChildDependencyToDuplicateFile = new Dictionary<ChildDependency, SourceFile>();
        }

        public ProgressCallback ProgressCallback { get; private set; }

        public bool IsProgressStopped { get; set; }

        public long InventorVersion { get; set; }

        /// <summary>The folder the user picked on the gather step.</summary>
        public string SelectConePath { get; set; }

        public List<SourceFolder> RootFolders { get; private set; }

        /// <summary>The scanned folders, kept while the copy step's folder stands in RootFolders.</summary>
        public List<SourceFolder> OriginalRootFolders { get; private set; }

        /// <summary>The folder the copy step copied the files to; null until it has run.</summary>
        public RootFolder MappedFolder { get; set; }

        public List<SourceFile> AllFiles { get; private set; }

        /// <summary>Files some load engine took; they are scanned and uploaded.</summary>
        public List<SourceFile> CADDependentFiles { get; private set; }

        /// <summary>Files no other file of the scan refers to.</summary>
        public List<SourceFile> RootDependentFiles { get; private set; }

        public HashSet<SourceFile> ProcessedFiles { get; private set; }

        public List<SourceFile> FilesFoundByScan { get; private set; }

        public List<SourceFile> FilesWithInvChildrenToRemove { get; private set; }

        public Dictionary<string, SourceFile> FullFilePathToMissingFileFoundByScan { get; private set; }

        public SyncDictionary<SourceFile, CADDependencyData> CADDependentFilesToDependencyData { get; private set; }

        public SyncDictionary<SourceFile, List<SourceFile>> FileToParentFiles { get; private set; }

        public Dictionary<SourceFile, Dictionary<SourceFile, List<ChildDependency>>> BackUpForCircle { get; private set; }

        public List<Mapping> CADMappings { get; private set; }

        public Mapping SelectedFolderMapping { get; set; }

        public List<SourceFile> ConifyConflictFileList { get; private set; }

        public Dictionary<ChildDependency, SourceFile> ConifyConflictChildDependencyToDuplicateFile { get; private set; }

        /// <summary>The Inventor project file found among the gathered files, if any.</summary>
        public IPJFile ProjectFile { get; set; }

        public long InventorFilesCount
        {
            get { return CADDependentFiles.FindAll(f => f.IsInventorFile && !(f is IPJFile)).Count; }
        }

        public long AcadFilesCount
        {
            get { return CADDependentFiles.FindAll(f => !f.IsInventorFile && f.Type != SourceFile.DocumentType.EnumTypeUnknown).Count; }
        }

        public long FlatFilesCount
        {
            get { return CADDependentFiles.FindAll(f => f.Type == SourceFile.DocumentType.EnumTypeUnknown).Count; }
        }

        /// <summary>The mappings that hold files, so that the subset step shows them.</summary>
        public List<Mapping> CADMappingsIncludingFiles
        {
            get
            {
                return CADMappings.FindAll(m => AllFiles.Exists(f => SourceFolder.ContainsPath(m.PhysicalPath, f.FullPath)));
            }
        }

        public List<Mapping> MappedShareServerMappings
        {
            get { return CADMappings.FindAll(m => m.Type == Mapping.MappingType.MappedSharedServer); }
        }

        public static PathType GetPathType(string path)
        {
            if (path.StartsWith(@"\\"))
                return PathType.enumTypeNetPath;
            try
            {
                string root = Path.GetPathRoot(path);
                if (!string.IsNullOrEmpty(root) && root.Length > 1 && new DriveInfo(root).DriveType == DriveType.Network)
                    return PathType.enumTypeMappedNetPath;
            }
            catch (ArgumentException)
            {
            }
            return PathType.enumTypeLocalPath;
        }

        public CADDependencyData GetDependencyData(SourceFile file)
        {
            CADDependencyData data;
            lock (CADDependentFilesToDependencyData.SyncRoot)
                CADDependentFilesToDependencyData.TryGetValue(file, out data);
            return data;
        }

        public List<Type> GetLoadEngineTypes(SourceFile file)
        {
            List<Type> types;
            if (!m_loadEngineTypes.TryGetValue(file, out types))
            {
                types = new List<Type>();
                m_loadEngineTypes.Add(file, types);
            }
            return types;
        }

        /// <summary>
        /// Gathers every file under the folder as a new root folder; the load engines type and take
        /// the files. Returns null when the folder holds no file.
        /// </summary>
        public SourceFolder AddFolder(string folderPath)
        {
            // The folders and files below the root are named in the tool's form: the root's path
            // followed by backslash-separated names.
            string fullRoot = Path.GetFullPath(folderPath).TrimEnd('\\', '/');
            string rootPath = fullRoot.Replace('/', Separator) + Separator;
            string[] files = Directory.GetFiles(folderPath, "*", SearchOption.AllDirectories);
            if (files.Length == 0)
                return null;

            RootFolder root = new RootFolder(rootPath, GetPathType(folderPath));
            RootFolders.Add(root);
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string found in files)
            {
                string relative = Path.GetFullPath(found).Substring(fullRoot.Length).TrimStart('\\', '/');
                string path = rootPath + relative.Replace('/', Separator);
                bool created = false;
                SourceFile file = root.AddFileByPath(path, ref created);
                if (file != null && created)
                    Register(file);
            }
            return root;
        }

        /// <summary>
        /// The file at the path, added on first sight under the root folder holding it (or alone
        /// when none does).
        /// </summary>
        public SourceFile AddFile(string fullPath, ref bool created)
        {
            // A reference may name its file with forward slashes; the tool's paths use backslashes.
            fullPath = fullPath.Replace('/', Separator);
            SourceFile file;
            if (m_fullPathToFile.TryGetValue(fullPath, out file))
            {
                created = false;
                return file;
            }
            created = false;
            foreach (SourceFolder root in RootFolders)
            {
                file = root.AddFileByPath(fullPath, ref created);
                if (file != null)
                    break;
            }
            if (file == null)
            {
                if (!File.Exists(fullPath))
                    throw new FileNotFoundException(fullPath, fullPath);
                file = new SourceFile(fullPath);
                created = true;
            }
            if (created)
                Register(file);
            return file;
        }

        private void Register(SourceFile file)
        {
            m_fullPathToFile[file.FullPath] = file;
            AllFiles.Add(file);
            IPJFile projectFile = file as IPJFile;
            if (projectFile != null)
            {
                if (ProjectFile == null)
                    ProjectFile = projectFile;
                return;
            }
            LoadEngines.Instance.Accept(file);
            if (GetLoadEngineTypes(file).Count > 0)
                CADDependentFiles.Add(file);
        }

        public void RemoveFile(SourceFile file)
        {
            m_fullPathToFile.Remove(file.FullPath);
            AllFiles.Remove(file);
            CADDependentFiles.Remove(file);
            RootDependentFiles.Remove(file);
            ProcessedFiles.Remove(file);
            FilesFoundByScan.Remove(file);
            m_loadEngineTypes.Remove(file);
            lock (CADDependentFilesToDependencyData.SyncRoot)
                CADDependentFilesToDependencyData.Remove(file);
            FileToParentFiles.Remove(file);
            if (file.ParentFolder != null)
                file.ParentFolder.Files.Remove(file);
            if (ReferenceEquals(file, ProjectFile))
                ProjectFile = null;
        }

        /// <summary>Takes the folder, its sub-folders and their files out of the data.</summary>
        public void RemoveFolder(SourceFolder folder)
        {
            foreach (SourceFolder child in folder.Folders.ToArray())
                RemoveFolder(child);
            foreach (SourceFile file in folder.Files.ToArray())
                RemoveFile(file);
            if (folder.Parent != null)
                folder.Parent.Folders.Remove(folder);
            RootFolder root = folder as RootFolder;
            if (root != null)
                RootFolders.Remove(root);
        }

        public void ClearAllData()
        {
            m_fullPathToFile.Clear();
            m_loadEngineTypes.Clear();
            RootFolders.Clear();
            OriginalRootFolders.Clear();
            MappedFolder = null;
            AllFiles.Clear();
            CADDependentFiles.Clear();
            RootDependentFiles.Clear();
            ProcessedFiles.Clear();
            FilesFoundByScan.Clear();
            FilesWithInvChildrenToRemove.Clear();
            FullFilePathToMissingFileFoundByScan.Clear();
            lock (CADDependentFilesToDependencyData.SyncRoot)
                CADDependentFilesToDependencyData.Clear();
            FileToParentFiles.Clear();
            BackUpForCircle.Clear();
            CADMappings.Clear();
            SelectedFolderMapping = null;
            ConifyConflictFileList.Clear();
            ConifyConflictChildDependencyToDuplicateFile.Clear();
            ProjectFile = null;
            IsProgressStopped = false;
        }

        /// <summary>
        /// Picks the Inventor project of the gathered files: the one project file found among them,
        /// else the active project of the Inventor session (the tool's default project).
        /// </summary>
        public void DetermineInventorProject()
        {
            if (ProjectFile != null)
                return;
            string projectPath = BApp.BApplication.Instance.DefaultInventorActiveProject;
            if (!string.IsNullOrEmpty(projectPath) && File.Exists(projectPath))
            {
                IPJFile projectFile = new IPJFile(projectPath) { Type = SourceFile.DocumentType.EnumTypeInventorProject };
                projectFile.Load(projectPath);
                ProjectFile = projectFile;
            }
        }

        /// <summary>True when a drawing (not an Inventor file) of the scan refers to the file.</summary>
        public static bool IsFileReferencedByAcadFile(SourceFile file)
        {
            List<SourceFile> parents;
            if (!BApp.BApplication.Instance.DataCenter.FileToParentFiles.TryGetValue(file, out parents) || parents == null)
                return false;
            return parents.Exists(p => !p.IsInventorFile && p.Type != SourceFile.DocumentType.EnumTypeUnknown);
        }
    }
}
