// Stand-in for the host's COM API interop: what a document, open in the host or in the Apprentice
// server, tells its wrappers (069) about its kind, names, version, units and references.
using System.Collections;

namespace Inventor
{
    public partial interface ApprenticeServer
    {
        /// <summary>Whether opening a document also resolves the references of its references.</summary>
        bool IndirectReferences { get; set; }
    }

    public partial interface ApprenticeServerDocument
    {
        DocumentTypeEnum DocumentType { get; }
        ApprenticeServerDocuments AllReferencedDocuments { get; }
        UnitsOfMeasure UnitsOfMeasure { get; }
        SoftwareVersion SoftwareVersionSaved { get; }
        string DisplayName { get; }
        string FullDocumentName { get; }
        void Close();
    }

    public partial interface Document
    {
        DocumentTypeEnum DocumentType { get; }
        FileDescriptorsEnumerator ReferencedFileDescriptors { get; }
        IEnumerable ReferencedDocumentDescriptors { get; }
        DocumentsEnumerator ReferencedDocuments { get; }
        UnitsOfMeasure UnitsOfMeasure { get; }
        SoftwareVersion SoftwareVersionSaved { get; }
        PropertySets PropertySets { get; }
        string InternalName { get; }
        string DisplayName { get; }
        string FullDocumentName { get; }

        /// <summary>The host Application the document is open in.</summary>
        object Parent { get; }
    }

    public partial interface DocumentsEnumerator : IEnumerable
    {
        int Count { get; }
    }

    public partial interface File
    {
        FilesEnumerator AllReferencedFiles { get; }

        /// <summary>The host Application the file is open in.</summary>
        object Application { get; }

        /// <summary>The documents of the file (ApprenticeServerDocuments) that are open.</summary>
        object AvailableDocuments { get; }
    }

    public partial interface FileDescriptor
    {
        bool ReferenceDisabled { get; }

        /// <summary>The internal name of the referenced file.</summary>
        string ReferencedFileInternalName { get; }

        /// <summary>The referenced file when it is loaded; else null.</summary>
        File ReferencedFile { get; }
    }

    public partial interface ReferencedOLEFileDescriptor
    {
        OLEDocumentTypeEnum OLEDocumentType { get; }
        ReferenceStatusEnum ReferenceStatus { get; }
    }
}
