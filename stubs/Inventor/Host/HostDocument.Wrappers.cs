// Stand-in for the host program itself: the kind, names, version and units of a document of the
// plain host (see HostDocument.cs), read from its file name. The plain host loads no referenced
// documents, so the lists of those are empty and a reference's loaded file is null.
using System.Collections;
using System.IO;

namespace Inventor
{
    public partial class HostDocument
    {
        public DocumentTypeEnum DocumentType
        {
            get
            {
                switch (Path.GetExtension(FullFileName).ToLowerInvariant())
                {
                    case ".ipt": return DocumentTypeEnum.kPartDocumentObject;
                    case ".iam": return DocumentTypeEnum.kAssemblyDocumentObject;
                    case ".idw":
                    case ".dwg": return DocumentTypeEnum.kDrawingDocumentObject;
                    case ".ipn": return DocumentTypeEnum.kPresentationDocumentObject;
                    default: return DocumentTypeEnum.kUnknownDocumentObject;
                }
            }
        }

        public ApprenticeServerDocuments AllReferencedDocuments
        {
            get { return new HostDocumentList(); }
        }

        DocumentsEnumerator Document.ReferencedDocuments
        {
            get { return new HostDocumentList(); }
        }

        FilesEnumerator File.AllReferencedFiles
        {
            get { return new HostDocumentList(); }
        }

        public object AvailableDocuments
        {
            get { return new HostDocumentList(this); }
        }

        /// <summary>The plain host keeps no units of measure (null).</summary>
        public UnitsOfMeasure UnitsOfMeasure
        {
            get { return null; }
        }

        public SoftwareVersion SoftwareVersionSaved
        {
            get { return new HostSoftwareVersion(); }
        }

        public string DisplayName
        {
            get { return Path.GetFileName(FullFileName); }
        }

        public string FullDocumentName
        {
            get { return FullFileName; }
        }

        public object Parent
        {
            get { return m_app; }
        }

        public object Application
        {
            get { return m_app; }
        }

        /// <summary>An Apprentice document closes without writing.</summary>
        void ApprenticeServerDocument.Close()
        {
            Close(true);
        }
    }

    public partial class HostPropertySets : PropertySets
    {
        public PropertySet this[object Index]
        {
            get { throw new System.ArgumentException("No property set " + Index + "."); }
        }

        public bool PropertySetExists(string Name, out object PropertySet)
        {
            PropertySet = null;
            return false;
        }

        public IEnumerator GetEnumerator()
        {
            return new object[0].GetEnumerator();
        }
    }

    public partial class HostFileDescriptor
    {
        public bool ReferenceDisabled
        {
            get { return false; }
        }

        /// <summary>The plain host reads no internal names of unopened files (empty).</summary>
        public string ReferencedFileInternalName
        {
            get { return string.Empty; }
        }

        public File ReferencedFile
        {
            get { return null; }
        }

        public OLEDocumentTypeEnum OLEDocumentType
        {
            get { return OLEDocumentTypeEnum.kOLEDocumentLinkObject; }
        }

        public ReferenceStatusEnum ReferenceStatus
        {
            get { return System.IO.File.Exists(FullFileName) ? ReferenceStatusEnum.kReferenceStatusGood : ReferenceStatusEnum.kFileMissingError; }
        }
    }

    public partial class ApprenticeServerComponentClass
    {
        public bool IndirectReferences { get; set; }
    }
}
