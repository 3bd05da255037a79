// Stand-in for the native file-reference-manager library (FRMx): an open document that 140's
// C++/CLI glue keeps by pointer and deletes. It lists the document's references with the file
// each resolves to, and keeps the redirection stream: setting the stream repoints the references
// it names (DatabaseRedirections for the host's own references, DocumentRedirections for foreign
// ones, matched by Index) and saves the document.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

public unsafe struct FRMxDocument
{
    private IntPtr m_state;

    private class State
    {
        public FRMxDocumentFile File;
        public List<string> SearchFolders;
    }

    private State Data
    {
        get { return (State)GCHandle.FromIntPtr(m_state).Target; }
    }

    public static FRMxDocument* Create(FRMxDocumentFile file, List<string> searchFolders)
    {
        FRMxDocument* doc = (FRMxDocument*)Marshal.AllocHGlobal(sizeof(FRMxDocument));
        doc->m_state = GCHandle.ToIntPtr(GCHandle.Alloc(new State { File = file, SearchFolders = searchFolders }));
        return doc;
    }

    public static void Delete(FRMxDocument* doc)
    {
        GCHandle.FromIntPtr(doc->m_state).Free();
        Marshal.FreeHGlobal((IntPtr)doc);
    }

    public string GetFullFileName()
    {
        return Data.File.FullFileName;
    }

    public string GetDatabaseRevisionId()
    {
        return Data.File.DatabaseRevisionId;
    }

    public List<FRMxReference> GetReferences()
    {
        return Data.File.References;
    }

    /// <summary>The file the reference resolves to, or null when it cannot be found.</summary>
    public string Resolve(FRMxReference reference)
    {
        return Data.File.Resolve(reference, Data.SearchFolders);
    }

    public string GetRedirectionInfo()
    {
        return Data.File.RedirectionInfo;
    }

    public void SetRedirectionInfo(string redirectionInfo)
    {
        FRMxDocumentFile file = Data.File;
        if (!string.IsNullOrEmpty(redirectionInfo))
        {
            XElement root = XDocument.Parse(redirectionInfo).Root;
            Apply(file, root.Element("DatabaseRedirections"), false);
            Apply(file, root.Element("DocumentRedirections"), true);
        }
        file.RedirectionInfo = redirectionInfo;
        file.Save();
    }

    private static void Apply(FRMxDocumentFile file, XElement redirections, bool foreign)
    {
        if (redirections == null)
            return;
        foreach (XElement redirection in redirections.Elements("Redirection"))
        {
            int index = (int)redirection.Attribute("Index");
            XElement newLoc = redirection.Element("NewLoc");
            string newPath = newLoc == null ? null : (string)newLoc.Attribute("FullPath");
            FRMxReference reference = file.References.FirstOrDefault(r => r.FileID == index && r.Foreign == foreign);
            // An entry whose new location is the stored one redirects nothing.
            if (reference == null || string.IsNullOrEmpty(newPath) || string.Equals(newPath, reference.Path, StringComparison.OrdinalIgnoreCase))
                continue;
            reference.Path = newPath;
            reference.Library = (string)newLoc.Attribute("LibraryName");
        }
    }
}
