// Stand-in for the host program itself: what a document of the plain host (see HostDocument.cs)
// tells the Apprentice server about itself, and its redirections: a reference named by index in
// the document's redirection XML resolves to the redirection's new location while that file exists.
using System.Collections;
using System.Linq;
using System.Xml.Linq;

namespace Inventor
{
    public partial class HostDocument
    {
        public string DatabaseRevisionId
        {
            get { return m_file.DatabaseRevisionId; }
        }

        public bool NeedsMigrating
        {
            get { return false; }
        }

        /// <summary>The plain host's documents are no assembly or part members.</summary>
        public ComponentDefinition ComponentDefinition
        {
            get { return null; }
        }

        public ApprenticeServerDocuments ReferencedDocuments
        {
            get { return new HostDocumentList(); }
        }

        /// <summary>Not listed by the plain host (null).</summary>
        public ApprenticeServerDocuments AllReferencedFiles
        {
            get { return null; }
        }

        public IEnumerable ReferencedDocumentDescriptors
        {
            get { return new object[0]; }
        }

        /// <summary>The plain host's documents carry the host's standard property sets, with no properties.</summary>
        public PropertySets PropertySets
        {
            get { return new HostPropertySets(); }
        }

        /// <summary>Written to the file at once, as the host writes this stream in place.</summary>
        public string RedirectionInfo
        {
            get { return m_file.RedirectionInfo; }
            set
            {
                m_file.RedirectionInfo = value;
                m_file.Save();
            }
        }

        /// <summary>The new location of a reference that the redirections name, or null.</summary>
        internal string Redirected(FRMxReference reference)
        {
            if (string.IsNullOrEmpty(m_file.RedirectionInfo))
                return null;
            XElement list = XElement.Parse(m_file.RedirectionInfo).Element(reference.Foreign ? "DocumentRedirections" : "DatabaseRedirections");
            XElement redirection = list == null ? null
                : list.Elements("Redirection").FirstOrDefault(r => (int?)r.Attribute("Index") == reference.FileID);
            XElement newLoc = redirection == null ? null : redirection.Element("NewLoc");
            string path = newLoc == null ? null : (string)newLoc.Attribute("FullPath");
            return !string.IsNullOrEmpty(path) && System.IO.File.Exists(path) ? path : null;
        }
    }

    public partial class HostDocumentList : ApprenticeServerDocuments, DocumentsEnumerator, FilesEnumerator
    {
        private readonly object[] m_documents;

        public HostDocumentList(params object[] documents)
        {
            m_documents = documents;
        }

        public int Count
        {
            get { return m_documents.Length; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_documents.GetEnumerator();
        }
    }

    public partial class HostDescriptors
    {
        public int Count
        {
            get { return m_descriptors.Count; }
        }

        public ReferencedOLEFileDescriptor this[int Index]
        {
            get { return m_descriptors[Index - 1]; }
        }
    }

    public partial class HostFileDescriptor
    {
        public string ResolvedFullFileName
        {
            get { return m_doc.CurrentPath(m_reference); }
        }

        public ReferencedFileTypeEnum ReferencedFileType
        {
            get { return m_reference.Foreign ? ReferencedFileTypeEnum.kOLEContentReferencedFileType : ReferencedFileTypeEnum.kNativeReferencedFileType; }
        }

        public string LibraryName
        {
            get { return m_reference.Library ?? string.Empty; }
        }

        public string LogicalName
        {
            get { return m_reference.FileID + ":" + System.IO.Path.GetFileName(m_reference.Path); }
        }
    }
}
