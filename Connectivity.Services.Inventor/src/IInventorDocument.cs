/*
 * Describes a wrapped Inventor document: its references as wrappers, descriptors or names, its
 * properties and embedding document, and the calls that close it and release the underlying COM
 * object.
 */
namespace Connectivity.Services.Inventor
{
    using System.Collections.Generic;

    using global::Inventor;

    public interface IInventorDocument
    {
        /// <summary>
        /// Exposes the raw COM document, which becomes null once released in InventorDocument.
        /// </summary>
        object UnwrappedDocument { get; }


        IEnumerable<IInventorDocument> ReferencedDocuments { get; }
        List<RefFileDescriptor> RefFileDescriptors { get; }
        List<RefOLEFileDescriptor> RefOLEFileDescriptors { get; }
        List<string> RefFileFullNames { get; }
        List<string> RefOLEFileFullNames { get; }
        SoftwareVersion SoftwareVersionSaved { get; }
        PropertySets PropertySets { get; }

        DocumentTypeEnum DocumentType { get; }
        ComponentDefinition InventorComponentDefinition { get; }
        UnitsOfMeasure UnitsOfMeasure { get; }
        string DisplayName { get; }
        string InternalName { get; }

        /// <summary>
        /// In InventorDocument, other document types read an empty string and ignore writes.
        /// </summary>
        string RedirectionInfo { get; set; }

        string FullFileName { get; }

        string FullDocumentName { get; }

        bool IsEmbeddedDocument { get; }

        IInventorDocument EmbeddingDocument { get; }

        void GetReferenceInfo(out ReferenceInfo referenceInfo);

        string GetLogicalName(string fullFileName);

        void ReleaseComObject();

        void Close();
    }
}
