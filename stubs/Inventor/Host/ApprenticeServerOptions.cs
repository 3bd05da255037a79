// Stand-in for the host's Apprentice server (see ApprenticeServer.cs): its project files, open
// options and saving. A project file is the file-reference-manager stand-in's (FRMxProject);
// activating one sets the active project, its workspace and libraries in FileLocations.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Inventor
{
    public partial class ApprenticeServerComponentClass
    {
        private static readonly HostDesignProjectManager s_projects = new HostDesignProjectManager(s_fileLocations);
        private readonly HostFileSaveAs m_fileSaveAs = new HostFileSaveAs();

        public DesignProjectManager DesignProjectManager
        {
            get { return s_projects; }
        }

        public FileManager FileManager
        {
            get { return new HostFileManager(); }
        }

        public TransientObjects TransientObjects
        {
            get { return new HostTransientObjects(); }
        }

        public FileSaveAs FileSaveAs
        {
            get { return m_fileSaveAs; }
        }

        public MultiUserModeEnum MultiUserMode { get; set; }

        /// <summary>The options change nothing here: the plain host resolves references when asked.</summary>
        public ApprenticeServerDocument OpenWithOptions(string FullFileName, NameValueMap Options)
        {
            return Open(FullFileName);
        }
    }

    public partial class HostSoftwareVersion
    {
        public string ServicePack { get { return string.Empty; } }
    }

    public partial class HostFileLocations
    {
        private string m_vaultServer = string.Empty, m_vaultName = string.Empty, m_vaultFolder = string.Empty, m_vaultReserved = string.Empty;

        public string ContentCenterPath { get; set; }

        public void _ApplyCurrentSettings()
        {
        }

        public void GetVaultData(out string VaultServer, out string VaultName, out string VaultFolder, out string Reserved)
        {
            VaultServer = m_vaultServer;
            VaultName = m_vaultName;
            VaultFolder = m_vaultFolder;
            Reserved = m_vaultReserved;
        }

        public void SetVaultData(string VaultServer, string VaultName, string VaultFolder, string Reserved)
        {
            m_vaultServer = VaultServer;
            m_vaultName = VaultName;
            m_vaultFolder = VaultFolder;
            m_vaultReserved = Reserved;
        }

        public void Libraries(out int NumberOfLibraries, ref string[] LibraryNames, ref string[] LibraryPaths)
        {
            NumberOfLibraries = m_libraries.Count;
            LibraryNames = m_libraries.Keys.ToArray();
            LibraryPaths = m_libraries.Values.ToArray();
        }

        public string _GetLibraryVault(string LibraryName)
        {
            string alias;
            return m_libraryVaults.TryGetValue(LibraryName, out alias) ? alias : string.Empty;
        }

        /// <summary>Makes a project file the active one: its workspace and libraries.</summary>
        internal void Load(string projectFile)
        {
            FRMxProject project = FRMxProject.Load(projectFile);
            FileLocationsFile = Path.GetFullPath(projectFile);
            if (!string.IsNullOrEmpty(project.Workspace))
                Workspace = project.Workspace;
            foreach (KeyValuePair<string, string> library in project.Libraries)
                AddLibrary(library.Key, library.Value);
        }
    }

    public partial class HostDesignProjectManager : DesignProjectManager, DesignProjects
    {
        private readonly HostFileLocations m_locations;
        private readonly List<HostDesignProject> m_projects = new List<HostDesignProject>();

        public HostDesignProjectManager(HostFileLocations locations)
        {
            m_locations = locations;
        }

        public DesignProject ActiveDesignProject
        {
            get { return m_projects.FirstOrDefault(p => p.FullFileName == m_locations.FileLocationsFile); }
        }

        public DesignProjects DesignProjects
        {
            get { return this; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_projects.ToList().GetEnumerator();
        }

        public DesignProject AddExisting(string FullFileName)
        {
            FRMxProject.Load(FullFileName);
            HostDesignProject project = new HostDesignProject(this, Path.GetFullPath(FullFileName));
            m_projects.Add(project);
            return project;
        }

        internal void Activate(HostDesignProject project)
        {
            m_locations.Load(project.FullFileName);
        }

        internal void Remove(HostDesignProject project)
        {
            m_projects.Remove(project);
            if (m_locations.FileLocationsFile == project.FullFileName)
                m_locations.FileLocationsFile = string.Empty;
        }
    }

    public partial class HostDesignProject : DesignProject
    {
        private readonly HostDesignProjectManager m_manager;

        public HostDesignProject(HostDesignProjectManager manager, string fullFileName)
        {
            m_manager = manager;
            FullFileName = fullFileName;
        }

        public string FullFileName { get; private set; }

        public void Activate(bool SetAsDefaultProject = true)
        {
            // SetAsDefaultProject is ignored here, so the project is only made active through
            // FileLocations; in the host, true also makes it the default project for later
            // sessions.
            m_manager.Activate(this);
        }

        public void Remove()
        {
            m_manager.Remove(this);
        }
    }

    public partial class HostFileManager : FileManager
    {
        /// <summary>The plain host writes no drawings of its own format.</summary>
        public bool IsInventorDWG(string FullFileName)
        {
            return false;
        }
    }

    public partial class HostTransientObjects : TransientObjects
    {
        public NameValueMap CreateNameValueMap()
        {
            return new HostNameValueMap();
        }
    }

    public partial class HostNameValueMap : NameValueMap
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public object get_Value(string Name)
        {
            object value;
            return m_values.TryGetValue(Name, out value) ? value : null;
        }

        public void set_Value(string Name, object value)
        {
            m_values[Name] = value;
        }
    }

    public partial class HostFileSaveAs : FileSaveAs
    {
        private readonly List<HostDocument> m_documents = new List<HostDocument>();

        /// <summary>Documents are saved where they are; saving under another name is not offered.</summary>
        public void AddFileToSave(object Document, string FullFileName)
        {
            m_documents.Add((HostDocument)Document);
        }

        public void ExecuteSave()
        {
            foreach (HostDocument document in m_documents)
                document.Save();
            m_documents.Clear();
        }
    }
}
