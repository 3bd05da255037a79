// Stand-in for the host program itself: a document open in the plain host (see HostApplication).
// Its own references are listed by File.ReferencedFileDescriptors, its foreign ones by
// ReferencedOLEFileDescriptors; a reference reads as the file it resolves to, else as stored.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Inventor
{
    public partial class HostDocument : _Document, ApprenticeServerDocument, File
    {
        private readonly HostApplication m_app;
        private readonly FRMxDocumentFile m_file;

        public HostDocument(HostApplication app, FRMxDocumentFile file)
        {
            m_app = app;
            m_file = file;
        }

        public File File
        {
            get { return this; }
        }

        public string FullFileName
        {
            get { return m_file.FullFileName; }
        }

        public bool ReservedForWriteByMe { get; set; }

        public void Save()
        {
            m_file.Save();
        }

        public void Close(bool SkipSave = false)
        {
            if (!SkipSave)
                Save();
            m_app.OpenDocuments.Remove(this);
        }

        private IEnumerable<FRMxReference> References(bool foreign)
        {
            return m_file.References.Where(r => r.Foreign == foreign);
        }

        internal string CurrentPath(FRMxReference reference)
        {
            return Redirected(reference) ?? m_file.Resolve(reference, null) ?? reference.Path;
        }

        public FileDescriptorsEnumerator ReferencedFileDescriptors
        {
            get { return new HostDescriptors(References(false).Select(r => new HostFileDescriptor(this, r))); }
        }

        public ReferencedOLEFileDescriptors ReferencedOLEFileDescriptors
        {
            get { return new HostDescriptors(References(true).Select(r => new HostFileDescriptor(this, r))); }
        }

        public void _GetReferenceInfo(out string DatabaseRevisionId, out string LastSavedLocation, out object Indices, out object OldPaths, out object CurrentPaths, bool SkipUnreferenced = true)
        {
            List<FRMxReference> references = References(false).ToList();
            DatabaseRevisionId = m_file.DatabaseRevisionId;
            LastSavedLocation = m_file.FullFileName;
            Indices = references.Select(r => r.FileID).ToArray();
            OldPaths = references.Select(r => r.Path).ToArray();
            CurrentPaths = references.Select(CurrentPath).ToArray();
        }

        public void _GetForeignFileReferenceInfo(out object Indices, out object CurrentPaths)
        {
            List<FRMxReference> references = References(true).ToList();
            Indices = references.Select(r => r.FileID).ToArray();
            CurrentPaths = references.Select(CurrentPath).ToArray();
        }
    }

    public partial class HostDescriptors : FileDescriptorsEnumerator, ReferencedOLEFileDescriptors
    {
        private readonly List<HostFileDescriptor> m_descriptors;

        public HostDescriptors(IEnumerable<HostFileDescriptor> descriptors)
        {
            m_descriptors = descriptors.ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return m_descriptors.GetEnumerator();
        }
    }

    public partial class HostFileDescriptor : FileDescriptor, ReferencedOLEFileDescriptor
    {
        private readonly HostDocument m_doc;
        private readonly FRMxReference m_reference;

        public HostFileDescriptor(HostDocument doc, FRMxReference reference)
        {
            m_doc = doc;
            m_reference = reference;
        }

        public string FullFileName
        {
            get { return m_doc.CurrentPath(m_reference); }
        }

        public FileDescriptor FileDescriptor
        {
            get { return this; }
        }

        /// <summary>The change is written when the document is saved.</summary>
        public void ReplaceReference(string FullFileName)
        {
            // The path is stored without any check. The host's ReplaceReference accepts only a
            // file with the same internal name (lineage) as the current reference and fails
            // otherwise.
            m_reference.Path = FullFileName;
        }
    }
}
