// Stand-in for the native file-reference-manager library (FRMx): the manager object that 140's
// C++/CLI glue creates, keeps by pointer and deletes. It holds the active project (the default
// project is kept in FileReferenceManager/DefaultProject.txt under the user's application data
// folder), reports its own software version and the version a document was saved with, and opens
// documents (see FRMxDocumentFile).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

public unsafe struct FRMxFileReferenceManager
{
    // The version this stand-in reports as its own: 28.0, shown as 2024.
    public const int Major = 28;
    public const int Minor = 0;
    public const int ServicePack = 0;
    public const string DisplayVersion = "2024";

    private IntPtr m_state;

    private class State
    {
        public string Project;
        public FRMxProject Loaded;
    }

    private State Data
    {
        get { return (State)GCHandle.FromIntPtr(m_state).Target; }
    }

    private static string DefaultProjectSetting
    {
        get
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "FileReferenceManager", "DefaultProject.txt");
        }
    }

    public static FRMxFileReferenceManager* Create()
    {
        FRMxFileReferenceManager* mgr = (FRMxFileReferenceManager*)Marshal.AllocHGlobal(sizeof(FRMxFileReferenceManager));
        State state = new State();
        mgr->m_state = GCHandle.ToIntPtr(GCHandle.Alloc(state));
        // A new manager starts with the default project, when one was set and still loads.
        if (System.IO.File.Exists(DefaultProjectSetting))
        {
            string project = System.IO.File.ReadAllText(DefaultProjectSetting).Trim();
            try
            {
                state.Loaded = FRMxProject.Load(project);
                state.Project = project;
            }
            catch (Exception)
            {
            }
        }
        return mgr;
    }

    public static void Delete(FRMxFileReferenceManager* mgr)
    {
        GCHandle.FromIntPtr(mgr->m_state).Free();
        Marshal.FreeHGlobal((IntPtr)mgr);
    }

    public string GetProject()
    {
        return Data.Project;
    }

    public void SetProject(string projectFullFileName, bool setAsDefault)
    {
        string project = Path.GetFullPath(projectFullFileName);
        Data.Loaded = FRMxProject.Load(project);
        Data.Project = project;
        if (setAsDefault)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(DefaultProjectSetting));
            System.IO.File.WriteAllText(DefaultProjectSetting, project);
        }
    }

    public string GetWorkspace()
    {
        return Data.Loaded == null ? null : Data.Loaded.Workspace;
    }

    public List<KeyValuePair<string, string>> GetLibraries()
    {
        return Data.Loaded == null ? new List<KeyValuePair<string, string>>() : Data.Loaded.Libraries;
    }

    public string GetInstallLocation()
    {
        return Path.GetDirectoryName(typeof(FRMxFileReferenceManager).Assembly.Location);
    }

    /// <summary>A drawing is the host's own when it is one of its documents.</summary>
    public bool IsInventorDWG(string fullFileName)
    {
        return FRMxDocumentFile.Load(fullFileName) != null;
    }

    /// <summary>The major version a document was saved with, or -1 when it is no document.</summary>
    public int GetSoftwareVersionSaved(string fullFileName)
    {
        FRMxDocumentFile doc = FRMxDocumentFile.Load(fullFileName);
        return doc == null ? -1 : doc.SoftwareVersion;
    }

    /// <summary>Null when the file is no document.</summary>
    public FRMxDocument* OpenDocument(string fullFileName)
    {
        FRMxDocumentFile doc = FRMxDocumentFile.Load(fullFileName);
        if (doc == null)
            return null;
        // References are searched for in the project's workspace and libraries.
        List<string> searchFolders = new List<string>();
        if (!string.IsNullOrEmpty(GetWorkspace()))
            searchFolders.Add(GetWorkspace());
        searchFolders.AddRange(GetLibraries().Select(l => l.Value));
        return FRMxDocument.Create(doc, searchFolders);
    }
}
