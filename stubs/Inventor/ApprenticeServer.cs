// Stand-in for the host's Apprentice server (ApprenticeServerComponent): the host's document
// reader that runs without the host's window. It opens the stand-in host's documents, reports the
// version of the host it stands in for, and keeps the active project file and its folder
// locations (the real server keeps them in the user's registry; here they live for the process).
using System.Collections.Generic;
using System.IO;

namespace Inventor
{
    public partial interface SoftwareVersion
    {
        int Major { get; }
        int Minor { get; }
        bool NotProduction { get; }
        bool BetaVersion { get; }
        bool Is64BitVersion { get; }
        string DisplayVersion { get; }
    }

    public partial interface FileLocations
    {
        /// <summary>The active project file.</summary>
        string FileLocationsFile { get; set; }

        /// <summary>The active project's workspace folder.</summary>
        string Workspace { get; set; }

        void AddLibrary(string name, string path);
        void RemoveLibrary(string name);
        void _SetLibraryVault(string oldAlias, string newAlias);
    }

    public partial interface ApprenticeServer
    {
        string InstallPath { get; }
        SoftwareVersion SoftwareVersion { get; }
        FileLocations FileLocations { get; }
        ApprenticeServerDocument Open(string FullFileName);
        void Close();
    }

    public partial interface ApprenticeServerComponent : ApprenticeServer
    {
    }

    public partial class ApprenticeServerComponentClass : ApprenticeServerComponent
    {
        private static readonly HostFileLocations s_fileLocations = new HostFileLocations();
        private HostApplication m_host;

        public string InstallPath
        {
            get { return Path.GetDirectoryName(typeof(ApprenticeServerComponentClass).Assembly.Location); }
        }

        public SoftwareVersion SoftwareVersion
        {
            get { return new HostSoftwareVersion(); }
        }

        public FileLocations FileLocations
        {
            get { return s_fileLocations; }
        }

        public ApprenticeServerDocument Open(string FullFileName)
        {
            if (m_host == null)
                m_host = new HostApplication { SilentOperation = true };
            return (ApprenticeServerDocument)m_host.Documents.Open(FullFileName, false);
        }

        public void Close()
        {
            m_host = null;
        }
    }

    /// <summary>The version of the host the stand-in stands in for: a 64-bit production release.</summary>
    public partial class HostSoftwareVersion : SoftwareVersion
    {
        public int Major { get { return 26; } }
        public int Minor { get { return 0; } }
        public bool NotProduction { get { return false; } }
        public bool BetaVersion { get { return false; } }
        public bool Is64BitVersion { get { return true; } }
        public string DisplayVersion { get { return "26.0"; } }
    }

    public partial class HostFileLocations : FileLocations
    {
        private readonly Dictionary<string, string> m_libraries = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_libraryVaults = new Dictionary<string, string>();
        private string m_file = string.Empty;
        private string m_workspace = string.Empty;

        public string FileLocationsFile
        {
            get { return m_file; }
            set
            {
                m_file = value ?? string.Empty;
                m_workspace = m_file.Length == 0 ? string.Empty : Path.GetDirectoryName(m_file);
                m_libraries.Clear();
                m_libraryVaults.Clear();
                // The project's own workspace and libraries become the active ones.
                if (m_file.Length > 0 && System.IO.File.Exists(m_file))
                {
                    FRMxProject project = FRMxProject.Load(m_file);
                    if (!string.IsNullOrEmpty(project.Workspace))
                        m_workspace = project.Workspace;
                    foreach (KeyValuePair<string, string> library in project.Libraries)
                        m_libraries[library.Key] = library.Value;
                }
            }
        }

        public string Workspace
        {
            get { return m_workspace; }
            set { m_workspace = value; }
        }

        public void AddLibrary(string name, string path)
        {
            m_libraries[name] = path;
        }

        public void RemoveLibrary(string name)
        {
            m_libraries.Remove(name);
        }

        public void _SetLibraryVault(string oldAlias, string newAlias)
        {
            m_libraryVaults[oldAlias] = newAlias;
        }
    }
}
