/*
 * Wraps an Inventor Document COM object and exposes its references, properties and embedding
 * document through IInventorDocument. Reference lists load lazily on first property access and are
 * cached in fields; the descriptor lists and the full-name lists each come as a pair filled by one
 * loader, which takes one path for files saved with major version 10 and another for any other or
 * unknown version. WrapDocument is the one place where related documents become wrappers. COM
 * objects fetched while loading are released as they are consumed, and Close closes referenced
 * documents before the document itself and then releases it.
 */
namespace Connectivity.Services.Inventor.Inventor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    using global::Inventor;

    public class InventorDocument : IInventorDocument
    {
        /// <summary>
        /// The wrapped COM document; ReleaseComObject sets it to null, after which the
        /// null-conditional properties return null or defaults.
        /// </summary>
        protected Document m_inventorDocument;
        /// <summary>
        /// Cache for ReferencedDocuments; null until first read, and Close leaves it as an empty
        /// list rather than null.
        /// </summary>
        protected List<IInventorDocument> m_referencedDocuments;
        /// <summary>
        /// Cache for EmbeddingDocument, filled only when a non-null embedding document is found.
        /// </summary>
        protected IInventorDocument m_embeddingDocument;

        /// <summary>
        /// Null means not yet loaded; GetReferencedFileDescriptors fills this and the OLE
        /// descriptor list together, so both getters test this field.
        /// </summary>
        private List<RefFileDescriptor> m_refFileDescriptors;
        private List<RefOLEFileDescriptor> m_refOLEFileDescriptors;
        /// <summary>
        /// Null means not yet loaded; GetReferencedFileFullNames fills this and the OLE name list
        /// together.
        /// </summary>
        private List<string> m_refFileFullNames;
        private List<string> m_refOLEFileFullNames;

        public InventorDocument(Document inventorDocument)
        {
            this.m_inventorDocument = inventorDocument;
        }

        /// <summary>
        /// Used for referenced and embedding documents; overriding it lets a subclass return its
        /// own wrapper type. The base version wraps even a null document, giving a wrapper whose
        /// properties read as null.
        /// </summary>
        protected virtual IInventorDocument WrapDocument(Document inventorDocument)
        {
            return new InventorDocument(inventorDocument);
        }

        private void GetReferencedFileDescriptors()
        {
            // Lists are replaced, not appended to, and stay empty but non-null when nothing is
            // found.
            this.m_refFileDescriptors = new List<RefFileDescriptor>();
            this.m_refOLEFileDescriptors = new List<RefOLEFileDescriptor>();

            PartComponentDefinition partComponentDefinition = null;
            AssemblyComponentDefinition assemblyComponentDefinition = null;
            if (DocumentTypeEnum.kPartDocumentObject == this.m_inventorDocument?.DocumentType)
            {
                partComponentDefinition = (this.m_inventorDocument as PartDocument)?.ComponentDefinition;
            }
            else if (DocumentTypeEnum.kAssemblyDocumentObject == this.m_inventorDocument?.DocumentType)
            {
                assemblyComponentDefinition = (this.m_inventorDocument as AssemblyDocument)
                    ?.ComponentDefinition;
            }

            FilesEnumerator filesEnumerator =
                (this.m_inventorDocument as global::Inventor.ApprenticeServerDocument)?.File?.AllReferencedFiles;
            filesEnumerator =
                (this.m_inventorDocument as global::Inventor.ApprenticeServerDocument)?.File?.AllReferencedFiles;
            // Example: a file saved with major version 10 takes the first branch; one saved with
            // 11 or later, or a null SoftwareVersionSaved as after release, takes the second.
            if (this.SoftwareVersionSaved?.Major == 10)
            {
                this.GetR10ReferencedFileDescriptors();
            }
            else
            {
                this.GetR11AndAboveReferencedFileDescriptors();
            }

            // Each fetched COM object is released only if one was obtained; document types that
            // yield none leave it null.
            if (partComponentDefinition != null)
            {
                Marshal.ReleaseComObject(partComponentDefinition);
            }
            if (assemblyComponentDefinition != null)
            {
                Marshal.ReleaseComObject(assemblyComponentDefinition);
            }
            if (filesEnumerator != null)
            {
                Marshal.ReleaseComObject(filesEnumerator);
            }
        }

        /// <summary>
        /// Loads both full-name lists, splitting names into regular and OLE lists; the version
        /// choice mirrors GetReferencedFileDescriptors.
        /// </summary>
        private void GetReferencedFileFullNames()
        {
            this.m_refFileFullNames = new List<string>();
            this.m_refOLEFileFullNames = new List<string>();
            ComponentDefinition componentDefinition = null;

            // Drawing and presentation documents skip the component definition, which
            // InventorComponentDefinition supplies only for parts and assemblies.
            if (DocumentTypeEnum.kDrawingDocumentObject != this.m_inventorDocument?.DocumentType
                && DocumentTypeEnum.kPresentationDocumentObject != this.m_inventorDocument?.DocumentType)
            {
                componentDefinition = this.InventorComponentDefinition;
            }

            ApprenticeServerDocuments apprenticeServerDocuments =
                (this.m_inventorDocument as global::Inventor.ApprenticeServerDocument)?.AllReferencedFiles;
            apprenticeServerDocuments =
                (this.m_inventorDocument as global::Inventor.ApprenticeServerDocument)?.AllReferencedFiles;
            if (this.SoftwareVersionSaved?.Major == 10)
            {
                this.GetR10ReferencedFileFullNames();
            }
            else
            {
                this.GetR11AndAboveReferencedFileFullNames();
            }

            // The COM objects fetched above are released after the names are collected.
            if (componentDefinition != null)
            {
                Marshal.ReleaseComObject(componentDefinition);
            }
            if (apprenticeServerDocuments != null)
            {
                Marshal.ReleaseComObject(apprenticeServerDocuments);
            }
        }

        /// <summary>
        /// Appends only Excel worksheet OLE references, keeping full name, logical name and status;
        /// every enumerated descriptor is released whether kept or not. Relies on
        /// m_refOLEFileDescriptors having been created by GetReferencedFileDescriptors.
        /// </summary>
        private void GetReferencedOLEFileDescriptor()
        {
            var refOLEFileDescriptors = this.m_inventorDocument?.ReferencedOLEFileDescriptors;
            if (refOLEFileDescriptors == null)
            {
                return;
            }

            foreach (ReferencedOLEFileDescriptor refOLEFileDescriptor in refOLEFileDescriptors)
            {
                if (OLEDocumentTypeEnum.kMicrosoftExcelWorksheetOLEDocumentObject == refOLEFileDescriptor.OLEDocumentType)
                {
                    RefOLEFileDescriptor refFileDescriptor = new RefOLEFileDescriptor(
                        refOLEFileDescriptor.FullFileName,
                        refOLEFileDescriptor.LogicalName,
                        refOLEFileDescriptor.ReferenceStatus);
                    this.m_refOLEFileDescriptors.Add(refFileDescriptor);
                }

                Marshal.ReleaseComObject(refOLEFileDescriptor);
            }
        }

        /// <summary>
        /// Builds one RefFileDescriptor per ReferencedFileDescriptor with its reported full name
        /// and status and a wrapped referenced document, then adds the OLE descriptors. No
        /// duplicate names are removed on this path.
        /// </summary>
        private void GetR10ReferencedFileDescriptors()
        {
            var fileDescriptors = this.m_inventorDocument?.ReferencedFileDescriptors;
            if (fileDescriptors == null)
            {
                return;
            }

            foreach (ReferencedFileDescriptor fileDescriptor in fileDescriptors)
            {
                // A referenced object that is not a Document becomes null here and is still
                // wrapped.
                Document ReferencedDocument = fileDescriptor.ReferencedDocument as Document;
                IInventorDocument wrappedReferencedDocument = this.WrapDocument(ReferencedDocument);
                RefFileDescriptor refFileDesc = new RefFileDescriptor(fileDescriptor.FullFileName, fileDescriptor.ReferenceStatus, wrappedReferencedDocument);
                this.m_refFileDescriptors.Add(refFileDesc);
                Marshal.ReleaseComObject(fileDescriptor);
            }

            this.GetReferencedOLEFileDescriptor();
        }

        /// <summary>
        /// Builds descriptors from DocumentDescriptors, deriving status from whether the resolved
        /// file exists on disk and keeping only the first descriptor per resolved full name. If the
        /// document exposes no DocumentDescriptors, the method returns before any OLE descriptors
        /// are added.
        /// </summary>
        private void GetR11AndAboveReferencedFileDescriptors()
        {
            var documentDescriptors = this.m_inventorDocument?.ReferencedDocumentDescriptors;
            if (documentDescriptors == null)
            {
                return;
            }

            // List.Contains compares strings ordinally and case-sensitively, so paths differing
            // only in case are both kept.
            List<string> fileNameList = new List<string>();
            foreach (DocumentDescriptor documentDescriptor in documentDescriptors)
            {
                FileDescriptor referencedFileDescriptor = documentDescriptor.ReferencedFileDescriptor;
                ReferenceStatusEnum referenceStatus = ReferenceStatusEnum.kReferenceStatusGood;

                // Status starts Good and becomes Missing only when the resolved path is not an
                // existing file; an empty or null path also counts as missing.
                if (!System.IO.File.Exists(referencedFileDescriptor.ResolvedFullFileName))
                {
                    referenceStatus = ReferenceStatusEnum.kReferenceStatusMissing;
                }

                // Suppressed or disabled references with no loaded document are recorded without a
                // wrapper and skip the rest of the loop; if a document is loaded they fall through
                // to the normal path.
                if (documentDescriptor.ReferenceSuppressed || documentDescriptor.ReferenceDisabled)
                {
                    if (documentDescriptor.ReferencedDocument == null)
                    {
                        // With a resolved name the status is forced to Good even if the file is
                        // absent. Example: a suppressed reference resolved to a deleted path is
                        // recorded as Good, while one with an empty name gets the Missing status
                        // computed above.
                        if (!string.IsNullOrEmpty(referencedFileDescriptor.ResolvedFullFileName))
                        {
                            var refFileDesc = new RefFileDescriptor(referencedFileDescriptor.ResolvedFullFileName, ReferenceStatusEnum.kReferenceStatusGood, null);
                            if (!fileNameList.Contains(refFileDesc.FullFileName))
                            {
                                fileNameList.Add(refFileDesc.FullFileName);
                                this.m_refFileDescriptors.Add(refFileDesc);
                            }

                        }
                        else
                        {
                            var refFileDesc = new RefFileDescriptor(referencedFileDescriptor.ResolvedFullFileName, referenceStatus, null);
                            if (!fileNameList.Contains(refFileDesc.FullFileName))
                            {
                                fileNameList.Add(refFileDesc.FullFileName);
                                this.m_refFileDescriptors.Add(refFileDesc);
                            }
                        }

                        // Both descriptors are released before continue, because the releases at
                        // the end of the loop are skipped.
                        Marshal.ReleaseComObject(referencedFileDescriptor);
                        Marshal.ReleaseComObject(documentDescriptor);
                        continue;
                    }
                }

                Document referencedDocument = null;

                // Missing references are not asked for their document, so the wrapper below wraps
                // null.
                if (ReferenceStatusEnum.kReferenceStatusMissing != referenceStatus)
                {
                    referencedDocument = documentDescriptor.ReferencedDocument as Document;
                }

                IInventorDocument wrappedReferencedDocument = this.WrapDocument(referencedDocument);
                RefFileDescriptor refFileDescriptor = new RefFileDescriptor(
                    referencedFileDescriptor.ResolvedFullFileName, referenceStatus, wrappedReferencedDocument);
                // A duplicate resolved name is dropped, together with the wrapper just created for
                // it.
                if (!fileNameList.Contains(refFileDescriptor.FullFileName))
                {
                    fileNameList.Add(refFileDescriptor.FullFileName);
                    this.m_refFileDescriptors.Add(refFileDescriptor);
                }

                Marshal.ReleaseComObject(referencedFileDescriptor);
                Marshal.ReleaseComObject(documentDescriptor);
            }

            this.GetReferencedOLEFileDescriptor();
        }

        /// <summary>
        /// Collects full names from ReferencedFileDescriptors, then every OLE descriptor's name
        /// whatever its OLE type, whereas the descriptor path keeps only Excel worksheets.
        /// </summary>
        private void GetR10ReferencedFileFullNames()
        {
            var fileDescriptors = this.m_inventorDocument?.ReferencedFileDescriptors;
            if (fileDescriptors == null)
            {
                return;
            }

            foreach (ReferencedFileDescriptor fileDescriptor in fileDescriptors)
            {            
                this.m_refFileFullNames.Add(fileDescriptor.FullFileName);
                Marshal.ReleaseComObject(fileDescriptor);
            }

            // With no OLE descriptors the regular names are kept and the OLE list stays empty.
            var refOLEFileDescriptors = this.m_inventorDocument?.ReferencedOLEFileDescriptors;
            if (refOLEFileDescriptors == null)
            {
                return;
            }

            ReferencedOLEFileDescriptor refOLEFileDesc = null;
            foreach (ReferencedOLEFileDescriptor refOLEFileDescriptor in refOLEFileDescriptors)
            {
                refOLEFileDesc = refOLEFileDescriptor;
                this.m_refOLEFileFullNames.Add(refOLEFileDesc.FullFileName);
            }

            if (refOLEFileDesc != null)
            {
                Marshal.ReleaseComObject(refOLEFileDesc);
            }
        }

        /// <summary>
        /// Splits the file's ReferencedFileDescriptors by type: Microsoft Excel files go to the OLE
        /// name list, all others to the regular list. Names are added as reported, without removing
        /// duplicates. A document without a File leaves both lists empty.
        /// </summary>
        private void GetR11AndAboveReferencedFileFullNames()
        {
            File file = this.m_inventorDocument?.File;
            if (file == null)
            {
                return;
            }

            foreach (FileDescriptor fileDescriptor in file.ReferencedFileDescriptors)
            {
                if ((int)FileTypeEnum.kMicrosoftExcel != (int)fileDescriptor.ReferencedFileType)
                {
                    this.m_refFileFullNames.Add(fileDescriptor.FullFileName);
                }
                else
                {
                    this.m_refOLEFileFullNames.Add(fileDescriptor.FullFileName);
                }

                Marshal.ReleaseComObject(fileDescriptor);
            }
        }

        /// <summary>
        /// Returns the first entry of the referenced file's AvailableDocuments, or null when there
        /// is none. The collection is reached through dynamic, so its members are resolved at run
        /// time.
        /// </summary>
        private static Document GetReferencedDocument(FileDescriptor referencedFileDescriptor)
        {
            Document referencedDocument = null;
            // Get the available documents, which we do not need to open
            dynamic availableDocuments = referencedFileDescriptor.ReferencedFile.AvailableDocuments;
            System.Collections.IEnumerator enumerator = availableDocuments.GetEnumerator();
            if (enumerator.MoveNext())
            {
                referencedDocument = (Document)enumerator.Current;
            }

            return referencedDocument;
        }

        /// <summary>
        /// The last argument passed is true. The document is released after this call, so the
        /// wrapper should not be used afterwards. A wrapper whose document is not an apprentice
        /// document, or was released, yields an empty ReferenceInfo.
        /// </summary>
        public void GetReferenceInfo(out ReferenceInfo referenceInfo)
        {
            var appServerDocument = (UnwrappedDocument as global::Inventor.ApprenticeServerDocument);
            // Assigned before the early return so the out parameter is always set, empty when the
            // document is not an Apprentice server document.
            referenceInfo = new ReferenceInfo();
            if (appServerDocument == null)
            {
                return;
            }

            appServerDocument._GetReferenceInfo(out var name, out var ttoDate, out var excludeFromUpdate,
                                  out var excludeFromUpdateTTO, out var excludeFromUpdateDocument, true);

            referenceInfo = new ReferenceInfo(name, excludeFromUpdate, excludeFromUpdateTTO, excludeFromUpdateDocument);

            if (appServerDocument != null)
            {
                Marshal.ReleaseComObject(appServerDocument);
            }
        }

        /// <summary>
        /// The <code>ReferencedOLEFileDescriptors</code> are used and the <code>LogicalName</code>
        /// of the descriptor with the given file name is found and returned.
        /// </summary>
        /// <param name="fullFileName">the file name to search for</param>
        public string GetLogicalName(string fullFileName)
        {
            // Null is returned when the document has no OLE descriptors and an empty string when
            // none matches; matching ignores case under the invariant culture and stops at the
            // first hit.
            string logicalName = string.Empty;

            ReferencedOLEFileDescriptors descriptors = m_inventorDocument?.ReferencedOLEFileDescriptors;
            if (descriptors == null)
            {
                return null;
            }

            foreach (ReferencedOLEFileDescriptor descriptor in descriptors)
            {
                if (fullFileName.Equals(descriptor.FullFileName, StringComparison.InvariantCultureIgnoreCase))
                {
                    logicalName = descriptor.LogicalName;
                    break;
                }
            }

            return logicalName;
        }

        /// <summary>
        /// Closing recurses: each referenced wrapper runs this same method, so a whole reference
        /// tree is closed depth-first before its root. Reading ReferencedDocuments here builds the
        /// wrappers if they were never read.
        /// </summary>
        public void Close()
        {
            // The referenced documents should be explicitedly closed before closing the document.
            // If all references are suppressed this is not needed, but in other cases it is.
            if (this.ReferencedDocuments != null)
            {
                foreach (IInventorDocument inventorDocument in this.ReferencedDocuments)
                {
                    inventorDocument.Close();
                }

                // Clearing leaves an empty list rather than null, so later reads of
                // ReferencedDocuments return nothing instead of rebuilding.
                this.m_referencedDocuments?.Clear();
            }

            this.Document.Close(false);

            // The COM reference is released only after the document itself has been closed.
            ReleaseComObject();
        }

        public void ReleaseComObject()
        {
            // Nulling the field makes a second call do nothing and turns the null-conditional
            // properties into null results.
            if (this.m_inventorDocument != null)
            {
                Marshal.ReleaseComObject(this.m_inventorDocument);
                this.m_inventorDocument = null;
            }
        }

        #region Public Properties

        public Document Document => this.m_inventorDocument;

        /// <summary>
        /// Built once and cached; a null COM collection, as after release, caches an empty list.
        /// Each COM document is cast to Document and passed through WrapDocument, and null wrappers
        /// from overrides are filtered out.
        /// </summary>
        public virtual IEnumerable<IInventorDocument> ReferencedDocuments
        {
            get
            {
                this.m_referencedDocuments =
                    this.m_referencedDocuments ??
                    (this.m_inventorDocument?.ReferencedDocuments == null
                         ? Enumerable.Empty<IInventorDocument>().ToList()
                         : this.m_inventorDocument.ReferencedDocuments
                               .Cast<Document>()
                               .Select(document => this.WrapDocument(document))
                               .ToList()
                               .Where(document => document != null)
                               .ToList());

                // AsReadOnly wraps the cached list itself, so a later Clear in Close shows through
                // a view obtained earlier.
                return this.m_referencedDocuments.AsReadOnly();
            }
        }

        public List<RefFileDescriptor> RefFileDescriptors
        {
            get
            {
                if (this.m_refFileDescriptors == null)
                {
                    this.GetReferencedFileDescriptors();
                }

                // Returns the cached list itself, so changes made by a caller stay in the cache.
                return this.m_refFileDescriptors;
            }
        }

        public List<RefOLEFileDescriptor> RefOLEFileDescriptors
        {
            get
            {
                // Tests the non-OLE list because one loader fills both, so reading either property
                // first loads both.
                if (this.m_refFileDescriptors == null)
                {
                    this.GetReferencedFileDescriptors();
                }

                return this.m_refOLEFileDescriptors;
            }
        }

        public List<string> RefFileFullNames
        {
            get
            {
                if (this.m_refFileFullNames == null)
                {
                    this.GetReferencedFileFullNames();
                }

                return this.m_refFileFullNames;
            }
        }

        public UnitsOfMeasure UnitsOfMeasure => this.m_inventorDocument?.UnitsOfMeasure;

        public List<string> RefOLEFileFullNames
        {
            get
            {
                // Tests the regular name list because one loader fills both name lists.
                if (this.m_refFileFullNames == null)
                {
                    this.GetReferencedFileFullNames();
                }

                return this.m_refOLEFileFullNames;
            }
        }

        /// <summary>
        /// Null for a released document, which sends the reference loaders down the version
        /// 11-and-above path.
        /// </summary>
        public SoftwareVersion SoftwareVersionSaved => this.m_inventorDocument?.SoftwareVersionSaved;

        public object UnwrappedDocument => this.m_inventorDocument;

        public PropertySets PropertySets => this.m_inventorDocument?.PropertySets;

        public virtual string InternalName => this.m_inventorDocument?.InternalName;

        public string RedirectionInfo
        {
            get
            {
                var archeDocument = UnwrappedDocument as global::Inventor.ApprenticeServerDocument;

                // Non-Apprentice documents and a null redirection value both read as an empty
                // string.
                return archeDocument != null && archeDocument.RedirectionInfo != null ? archeDocument.RedirectionInfo : string.Empty;
            }

            set
            {
                // Writes to other document types are silently ignored.
                if (m_inventorDocument is global::Inventor.ApprenticeServerDocument document)
                {
                    document.RedirectionInfo = value;
                }
            }
        }

        /// <summary>
        /// Parts and assemblies yield their definitions; drawings, presentations, other types and a
        /// released document yield null.
        /// </summary>
        public ComponentDefinition InventorComponentDefinition => this.m_inventorDocument is PartDocument document ?
                                                                      document.ComponentDefinition as ComponentDefinition :
                                                                       (this.m_inventorDocument as AssemblyDocument)?.ComponentDefinition as ComponentDefinition;

        #region Document properties

        /// <summary>
        /// The type of the file: Part, Assembly or Drawing
        /// </summary>
        public DocumentTypeEnum DocumentType => this.m_inventorDocument?.DocumentType ?? DocumentTypeEnum.kUnknownDocumentObject;

        /// <summary>
        /// The displayed file name in parenthesis
        /// </summary>
        public virtual string DisplayName => this.m_inventorDocument?.DisplayName;

        /// <summary>
        /// The absolute file name including the file type extension: eg c:\parts\PartOne.ipt
        /// </summary>
        public string FullFileName => this.m_inventorDocument?.FullFileName;

        /// <summary>
        /// The document path and filename *** means inside Itself
        /// excludes REV TAG. Use FullFileName to get REVVED filename.
        /// </summary>
        public string FullDocumentName => this.m_inventorDocument?.FullDocumentName;

        /// <summary>
        /// Is the part document embedded in an assembly
        /// This only applies to iparts and iassemblies
        /// </summary>
        public bool IsEmbeddedDocument
        {
            get
            {
                // Only parts and assemblies can report being embedded; anything else, or a
                // released document, gives false.
                return this.m_inventorDocument is PartDocument document ?
                            document.IsEmbeddedDocument :
                       (this.m_inventorDocument as AssemblyDocument)?.IsEmbeddedDocument ?? false;
            }
        }

        public IInventorDocument EmbeddingDocument
        {
            get
            {
                // Only a found document is cached, so a null result is looked up again on the next
                // read.
                if (this.m_embeddingDocument != null)
                {
                    return this.m_embeddingDocument;
                }

                Document document = this.GetEmbeddingDocument();
                if (document != null)
                {
                    this.m_embeddingDocument = this.WrapDocument(document);
                }

                return this.m_embeddingDocument;
            }
        }

        /// <summary>
        /// Iparts and Iassemblies cannot return their embeddingdocuments
        /// unless there are multiple docs open.
        /// Otherwise, it returns null without error.
        /// This method works if there are multiple documents open.
        /// </summary>
        public Document GetEmbeddingDocument()
        {
            // Non-embedded documents return null at once. For embedded ones the direct
            // EmbeddingDocument property is tried first, and its result, null included, is
            // returned unless it throws.
            if (this.IsEmbeddedDocument)
            {
                bool error = false;
                try
                {
                    return (m_inventorDocument is PartDocument _document ?
                                _document.EmbeddingDocument :
                                (m_inventorDocument as AssemblyDocument)?.EmbeddingDocument) as Document;
                }
                catch (Exception)
                {
                    error = true;
                }

                // If still not found then look for the only open file with the same name as the logical filename
                if (error)
                {
                    // The fallback derives a file name by stripping a leading "**" and cutting at
                    // "*LocalDocs*". Example: "**C:\p\a.ipt*LocalDocs*x" becomes "C:\p\a.ipt".
                    string name = m_inventorDocument.FullFileName;
                    if (name.StartsWith("**"))
                    {
                        name = name.Substring(2);
                    }

                    int i = name.IndexOf("*LocalDocs*");
                    if (i != -1)
                    {
                        name = name.Substring(0, i);
                    }

                    // The search needs a full Application parent; any other parent, such as an
                    // Apprentice server, ends with null.
                    Application app = m_inventorDocument.Parent as Application;
                    if (app != null)
                    {
                        ArrayList possibleMatchArray = new ArrayList();
                        foreach (object obj in app.Documents)
                        {
                            _Document doc = obj as _Document;
                            // Names must match exactly, with case. A match whose part or assembly
                            // definition is a model-state factory is returned at once; otherwise
                            // the first match in enumeration order is returned after the loop.
                            if (doc.FullFileName == name)
                            {
                                possibleMatchArray.Add(doc);
                                PartComponentDefinition partComp = (doc as PartDocument)?.ComponentDefinition;
                                if (partComp?.IsModelStateFactory == true)
                                {
                                    return doc as Document;
                                }

                                AssemblyComponentDefinition assComp = (doc as AssemblyDocument)?.ComponentDefinition;
                                if (assComp?.IsModelStateFactory == true)
                                {
                                    return doc as Document;
                                }
                            }
                        }

                        if (possibleMatchArray.Count > 0)
                        {
                            return possibleMatchArray[0] as Document;
                        }
                    }
                }
            }

            return null;
        }
        #endregion Document properties

        #endregion Public Properties
    }
}
