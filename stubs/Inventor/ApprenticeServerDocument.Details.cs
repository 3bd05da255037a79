// Stand-in for the host's COM API interop: what an Apprentice document tells about itself and its
// references, and its redirection information (where moved references now are).
using System.Collections;

namespace Inventor
{
    public partial interface ApprenticeServerDocument
    {
        File File { get; }
        string FullFileName { get; }
        bool NeedsMigrating { get; }

        /// <summary>An AssemblyComponentDefinition or a PartComponentDefinition; null for other documents.</summary>
        ComponentDefinition ComponentDefinition { get; }
        ApprenticeServerDocuments ReferencedDocuments { get; }
        ApprenticeServerDocuments AllReferencedFiles { get; }
        IEnumerable ReferencedDocumentDescriptors { get; }
        PropertySets PropertySets { get; }
        FileDescriptorsEnumerator ReferencedFileDescriptors { get; }
        ReferencedOLEFileDescriptors ReferencedOLEFileDescriptors { get; }

        /// <summary>The redirections XML stored in the file; setting it writes the file.</summary>
        string RedirectionInfo { get; set; }
    }

    public partial interface ApprenticeServerDocuments : IEnumerable
    {
        int Count { get; }
    }

    public partial interface DocumentDescriptor
    {
        ReferencedFileDescriptor ReferencedFileDescriptor { get; }
    }

    public partial interface ReferencedFileDescriptor : FileDescriptor
    {
        DocumentTypeEnum DocumentType { get; }
        string FullFileName { get; }
        string RelativeFileName { get; }
    }

    public enum DocumentTypeEnum
    {
        kForeignModelDocumentObject,
        kUnknownDocumentObject,
        kPartDocumentObject,
        kAssemblyDocumentObject,
        kDrawingDocumentObject,
        kPresentationDocumentObject,
        kUnknownDocumentType = kUnknownDocumentObject,
        kDrawingDocumentType = kDrawingDocumentObject,
        kPresentationDocumentType = kPresentationDocumentObject
    }

    public partial interface PropertySet : IEnumerable
    {
    }

    public partial interface Property
    {
        string Name { get; }
    }

    public partial interface AssemblyComponentDefinition
    {
        bool IsiAssemblyMember { get; }
        iAssemblyMember iAssemblyMember { get; }
    }

    public partial interface iAssemblyMember
    {
        void BreakLinkToFactory();
    }

    public partial interface PartComponentDefinition
    {
        bool IsiPartMember { get; }
        iPartMember iPartMember { get; }
    }

    public partial interface iPartMember
    {
        void BreakLinkToFactory();
    }

    public partial interface File
    {
        string DatabaseRevisionId { get; }
        string FullFileName { get; }
    }

    public partial interface FileDescriptorsEnumerator
    {
        int Count { get; }
    }

    public partial interface FileDescriptor
    {
        /// <summary>The file the reference resolves to.</summary>
        string ResolvedFullFileName { get; }
        ReferencedFileTypeEnum ReferencedFileType { get; }

        /// <summary>The project library the reference is in; empty when none.</summary>
        string LibraryName { get; }
    }

    public enum ReferencedFileTypeEnum
    {
        kNativeReferencedFileType,
        kOLEContentReferencedFileType,
        kInSituOLEContentReferencedFileType
    }

    public partial interface ReferencedOLEFileDescriptors
    {
        int Count { get; }

        /// <summary>1-based, as the host's collections are.</summary>
        ReferencedOLEFileDescriptor this[int Index] { get; }
    }

    public partial interface ReferencedOLEFileDescriptor
    {
        /// <summary>"index:name" of the reference.</summary>
        string LogicalName { get; }
    }
}
