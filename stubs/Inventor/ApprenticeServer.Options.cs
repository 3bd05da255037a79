// Stand-in for the host's COM API interop: what the Apprentice server (see ApprenticeServer.cs)
// offers beside opening documents: projects, open options, saving, project-file settings.
using System.Collections;

namespace Inventor
{
    public partial interface ApprenticeServer
    {
        DesignProjectManager DesignProjectManager { get; }
        FileManager FileManager { get; }
        TransientObjects TransientObjects { get; }
        FileSaveAs FileSaveAs { get; }
        MultiUserModeEnum MultiUserMode { get; set; }

        /// <summary>Opens a document with options (a NameValueMap of TransientObjects).</summary>
        ApprenticeServerDocument OpenWithOptions(string FullFileName, NameValueMap Options);
    }

    public partial interface SoftwareVersion
    {
        string ServicePack { get; }
    }

    public partial interface FileLocations
    {
        /// <summary>Makes settings changed through this object take effect.</summary>
        void _ApplyCurrentSettings();
        void GetVaultData(out string VaultServer, out string VaultName, out string VaultFolder, out string Reserved);
        void SetVaultData(string VaultServer, string VaultName, string VaultFolder, string Reserved);

        /// <summary>The libraries of the active project, by name and folder.</summary>
        void Libraries(out int NumberOfLibraries, ref string[] LibraryNames, ref string[] LibraryPaths);
        string _GetLibraryVault(string LibraryName);
        string ContentCenterPath { get; set; }
    }

    /// <summary>The project files the host knows, one of them active.</summary>
    public partial interface DesignProjectManager
    {
        DesignProject ActiveDesignProject { get; }
        DesignProjects DesignProjects { get; }
    }

    public partial interface DesignProjects : IEnumerable
    {
        DesignProject AddExisting(string FullFileName);
    }

    public partial interface DesignProject
    {
        string FullFileName { get; }
        void Activate(bool SetAsDefaultProject = true);
        void Remove();
    }

    public partial interface FileManager
    {
        bool IsInventorDWG(string FullFileName);
    }

    public partial interface TransientObjects
    {
        NameValueMap CreateNameValueMap();
    }

    /// <summary>Named values (open options and the like).</summary>
    public partial interface NameValueMap
    {
        object get_Value(string Name);
        void set_Value(string Name, object value);
    }

    /// <summary>Saves documents added to it, all at once.</summary>
    public partial interface FileSaveAs
    {
        void AddFileToSave(object Document, string FullFileName);
        void ExecuteSave();
    }

    public enum MultiUserModeEnum
    {
        kSingleUserMode = 0
    }
}
