// Stand-in for the host program itself: the kind, names, version and units of a document of the
// plain host (see HostDocument.cs), read from its file name, and its property sets (the host's
// standard ones, empty). The plain host loads no referenced documents, so the lists of those are
// empty and a reference's loaded file is null.
using System.Collections;
using System.Linq;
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
        /// <summary>The standard sets: summary, document summary, design tracking and user-defined properties.</summary>
        private static readonly string[] s_standardSets =
        {
            "F29F85E0-4FF9-1068-AB91-08002B27B3D9", "D5CDD502-2E9C-101B-9397-08002B2CF9AE", "32853F0F-3444-11d1-9E93-0060B03C1CA6", "D5CDD505-2E9C-101B-9397-08002B2CF9AE",
        };

        /// <summary>A standard set by its id (with or without braces); another set is not there.</summary>
        public PropertySet this[object Index]
        {
            get
            {
                object set;
                if (!PropertySetExists(Index as string, out set))
                    throw new System.ArgumentException("No property set " + Index + ".");
                return (PropertySet)set;
            }
        }

        public bool PropertySetExists(string Name, out object PropertySet)
        {
            string id = s_standardSets.FirstOrDefault(s => string.Equals(s, (Name ?? string.Empty).Trim('{', '}'), System.StringComparison.OrdinalIgnoreCase));
            PropertySet = id == null ? null : new HostPropertySet("{" + id + "}");
            return id != null;
        }

        public IEnumerator GetEnumerator()
        {
            return s_standardSets.Select(s => new HostPropertySet("{" + s + "}")).GetEnumerator();
        }
    }

    /// <summary>A property set of a plain host's document: it holds no properties.</summary>
    public partial class HostPropertySet : PropertySet
    {
        public HostPropertySet(string internalName)
        {
            InternalName = internalName;
        }

        public string InternalName { get; private set; }

        public int Count
        {
            get { return 0; }
        }

        public Property this[object Index]
        {
            get { throw new System.ArgumentException("No property " + Index + "."); }
        }

        public Property get_ItemByPropId(int PropId)
        {
            throw new System.ArgumentException("No property " + PropId + ".");
        }

        public void GetPropertyInfo(out int[] PropIds, out string[] PropNames, out object[] PropValues)
        {
            PropIds = new int[0];
            PropNames = new string[0];
            PropValues = new object[0];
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
