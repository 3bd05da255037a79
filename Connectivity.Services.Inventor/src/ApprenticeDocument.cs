/*
 * Wraps an Inventor Apprentice server document behind IInventorDocument, exposing its properties
 * and building lists of referenced documents, file descriptors and file names lazily on first
 * read. The descriptor and name lists come from one of two passes chosen by the major version the
 * document was saved with: version 10 reads the document's own descriptor collections, and later
 * versions read the File object's descriptors. Each referenced document is wrapped through the
 * overridable WrapDocument. COM objects read while gathering are released as they are consumed,
 * and Close closes the tree of wrapped references before the wrapped document itself.
 */
#region
using System.Collections.Generic;
using System.IO;
using System.Linq;

#endregion



namespace Connectivity.Services.Inventor
{
    public class ApprenticeDocument : IInventorDocument
    {
        #region ApprenticeDocument Declarations

        /// <summary>
        /// The wrapped COM document, released by ReleaseComObject and Close; after that it is null
        /// and most properties fall back to null, empty or default values.
        /// </summary>
        protected global::Inventor.ApprenticeServerDocument
            m_apprenticeServerDocument;

        /// <summary>
        /// Cache for ReferencedDocuments; null until first read, then kept, so later reads return
        /// the same wrappers even if the document's references change.
        /// </summary>
        protected List<IInventorDocument> m_referencedDocuments;
        /// <summary>
        /// Null until RefFileDescriptors or RefOLEFileDescriptors is first read; its null state
        /// also gates the OLE list, since one call fills both.
        /// </summary>
        private List<RefFileDescriptor> m_refFileDescriptors;
        private List<RefOLEFileDescriptor> m_refOLEFileDescriptors;
        /// <summary>
        /// Null until RefFileFullNames or RefOLEFileFullNames is first read; like the descriptor
        /// lists, both name lists are filled together.
        /// </summary>
        private List<string> m_refFileFullNames;
        private List<string> m_refOLEFileFullNames;
        #endregion ApprenticeDocument Declarations

        #region ApprenticeDocument Constructor

        /// <summary>
        /// Takes the document without a null check; a null document gives a wrapper whose
        /// properties return null, empty or default values.
        /// </summary>
        public ApprenticeDocument(global::Inventor.ApprenticeServerDocument
            apprenticeServerDocument)
        {
            m_apprenticeServerDocument = apprenticeServerDocument;
        }

        #endregion ApprenticeDocument Constructor

        #region ApprenticeDocument Interface Implementation

        /// <summary>
        /// Factory used for every referenced-document wrapper in this class; the default always
        /// returns a plain ApprenticeDocument, even for a null argument, and an override returning
        /// null drops that entry from ReferencedDocuments.
        /// </summary>
        protected virtual IInventorDocument WrapDocument(
            global::Inventor.ApprenticeServerDocument apprenticeServerDocument)
        {
            return new ApprenticeDocument(apprenticeServerDocument);
        }
        #endregion ApprenticeDocument Interface Implementation

        #region private helpers

        /// <summary>
        /// Resets both descriptor lists to empty before filling them, so the lazy properties see
        /// non-null lists even when the version-specific pass returns early.
        /// </summary>
        private void GetReferencedFileDescriptors()
        {
            m_refFileDescriptors = new List<RefFileDescriptor>();
            m_refOLEFileDescriptors = new List<RefOLEFileDescriptor>();

            // The component definition is only read for document types other than drawings and
            // presentations, and it is released once the descriptors are gathered.
            var assemblyComponentDefinition = m_apprenticeServerDocument?.DocumentType !=
                                              global::Inventor.DocumentTypeEnum
                                                  .kDrawingDocumentType &&
                                              m_apprenticeServerDocument?.DocumentType != global::Inventor
                                                  .DocumentTypeEnum
                                                  .kPresentationDocumentType
                ? m_apprenticeServerDocument?.ComponentDefinition
                : null;

            //Referenced File Descriptors
            var descriptors =
                m_apprenticeServerDocument?.File?.AllReferencedFiles;
            var fileDescriptors =
                m_apprenticeServerDocument?.File?.AllReferencedFiles;

            // allow both R10 and R11 to call the file descriptor references
            if (SoftwareVersionSaved?.Major == 10)
            {
                // A document saved by major version 10 uses the document-level descriptor
                // collection; any other version, or a null SoftwareVersionSaved, takes the
                // File-based pass.
                GetR10ReferencedFileDescriptors();
            }
            else
            {
                GetR11AndAboveReferencedFileDescriptors();
            }

            if (assemblyComponentDefinition != null) Marshal.ReleaseComObject(assemblyComponentDefinition);
            if (fileDescriptors != null) Marshal.ReleaseComObject(fileDescriptors);
        }

        /// <summary>
        /// Same structure as GetReferencedFileDescriptors, but collects only path strings into the
        /// two name lists, which it resets first.
        /// </summary>
        private void GetReferencedFileFullNames()
        {
            m_refFileFullNames = new List<string>();
            m_refOLEFileFullNames = new List<string>();

            var assemblyComponentDefinition = m_apprenticeServerDocument?.DocumentType !=
                                              global::Inventor.DocumentTypeEnum
                                                  .kDrawingDocumentType &&
                                              m_apprenticeServerDocument?.DocumentType != global::Inventor
                                                  .DocumentTypeEnum
                                                  .kPresentationDocumentType
                ? m_apprenticeServerDocument?.ComponentDefinition
                : null;

            //Referenced File Descriptors
            global::Inventor.FilesEnumerator
                references = m_apprenticeServerDocument?.File?.AllReferencedFiles;
            global::Inventor.FilesEnumerator fileDescriptors =
                m_apprenticeServerDocument?.File?.AllReferencedFiles;

            //allow both R10 and R11 to call the file descriptor names
            if (SoftwareVersionSaved?.Major == 10)
            {
                GetR10ReferencedFileFullNames();
            }
            else
            {
                GetR11AndAboveReferencedFileFullNames();
            }

            if (assemblyComponentDefinition != null) Marshal.ReleaseComObject(assemblyComponentDefinition);
            if (fileDescriptors != null) Marshal.ReleaseComObject(fileDescriptors);
        }

        /// <summary>
        /// Appends only linked OLE objects to m_refOLEFileDescriptors, keeping file name, logical
        /// name and the descriptor's own reference status; other OLE types are skipped. Expects the
        /// list to have been created by GetReferencedFileDescriptors.
        /// </summary>
        private void GetReferencedOLEFileDescriptor()
        {
            var descriptorsEnum = m_apprenticeServerDocument?
                .ReferencedOLEFileDescriptors.GetEnumerator();
            if (descriptorsEnum == null)
                return;
            while (descriptorsEnum.MoveNext())
            {
                var fileDescriptor =
                    (global::Inventor.ReferencedOLEFileDescriptor)
                        descriptorsEnum.Current;
                var linkedOLEDocumentType =
                    global::Inventor.OLEDocumentTypeEnum.kOLEDocumentLinkObject;
                if (linkedOLEDocumentType == fileDescriptor.OLEDocumentType)
                {
                    var refFileOLEDescriptor =
                        new RefOLEFileDescriptor(fileDescriptor.FullFileName,
                            fileDescriptor.LogicalName,
                            fileDescriptor.ReferenceStatus);
                    m_refOLEFileDescriptors.Add(refFileOLEDescriptor);
                }

                // Each descriptor is released after its values are copied into managed fields,
                // whether it was kept or skipped.
                Marshal.ReleaseComObject(fileDescriptor);
            }
        }

        /// <summary>
        /// Version 10 pass: reads the document-level descriptors and takes each reference status as
        /// reported rather than checking the disk, then appends OLE links.
        /// </summary>
        private void GetR10ReferencedFileDescriptors()
        {
            var descriptorsEnum = m_apprenticeServerDocument?.ReferencedFileDescriptors.GetEnumerator();
            if (descriptorsEnum == null)
                return;
            while (descriptorsEnum.MoveNext())
            {
                var fileDescriptor = (global::Inventor.ReferencedFileDescriptor)
                    descriptorsEnum.Current;

                // The referenced document is cast with as, so a missing or non-Apprentice one
                // becomes null and is still wrapped; the descriptor is kept regardless.
                var refDocument =
                    fileDescriptor.ReferencedDocument as global::Inventor
                        .ApprenticeServerDocument;
                var serverRefDoc = WrapDocument(refDocument);
                var refFileDescriptor = new RefFileDescriptor(fileDescriptor.FullFileName,
                    fileDescriptor.ReferenceStatus, serverRefDoc);
                m_refFileDescriptors.Add(refFileDescriptor);

                Marshal.ReleaseComObject(fileDescriptor);
            }

            GetReferencedOLEFileDescriptor();
        }

        /// <summary>
        /// Pass for later versions: reads descriptors from the File object, works out status from
        /// the disk, finds the loaded document for each reference and drops duplicate names before
        /// appending OLE links.
        /// </summary>
        private void GetR11AndAboveReferencedFileDescriptors()
        {
            var referencedFileDescriptorsEnumerator = m_apprenticeServerDocument?.File?.ReferencedFileDescriptors
                .GetEnumerator();
            if (referencedFileDescriptorsEnumerator == null)
                return;
            // Names already added; List.Contains compares exactly, so names differing only in case
            // are both kept.
            List<string> cacheReferenceNames = new List<string>();
            while (referencedFileDescriptorsEnumerator.MoveNext())
            {
                var fileDescriptor =
                    (global::Inventor.FileDescriptor)
                        referencedFileDescriptorsEnumerator.Current;

                var referenceStatus =
                    global::Inventor.ReferenceStatusEnum.kFileExists;
                // File.Exists returns false for a null or empty path, so an unresolved descriptor
                // is marked missing here.
                if (!System.IO.File.Exists(fileDescriptor.ResolvedFullFileName))
                {
                    referenceStatus =
                        global::Inventor.ReferenceStatusEnum.kFileMissingError;
                }

                RefFileDescriptor refFileDescriptor;
                // A disabled reference with no file object gets no document; it is reported as
                // existing whenever it has a resolved name, ignoring the disk check, and otherwise
                // as missing.
                if (fileDescriptor.ReferenceDisabled && fileDescriptor.ReferencedFile == null)
                {
                    if (!string.IsNullOrEmpty(fileDescriptor.ResolvedFullFileName))
                    {
                        refFileDescriptor =
                            new RefFileDescriptor(fileDescriptor.ResolvedFullFileName,
                                global::Inventor.ReferenceStatusEnum.kFileExists, null);
                    }
                    else
                    {
                        refFileDescriptor =
                            new RefFileDescriptor(fileDescriptor.ResolvedFullFileName, referenceStatus, null);
                    }
                }
                else
                {
                    global::Inventor.ApprenticeServerDocument refDocument = null;
                    if (referenceStatus !=
                        global::Inventor.ReferenceStatusEnum.kFileMissingError)
                    {
                        // Linear search of all referenced documents for the one whose File equals
                        // this descriptor's file; when the file is missing or nothing matches,
                        // refDocument stays null and the wrapper holds null.
                        foreach (global::Inventor.ApprenticeServerDocument document in m_apprenticeServerDocument
                                     .AllReferencedDocuments)
                        {
                            if (document.File.Equals(fileDescriptor.ReferencedFile))
                            {
                                refDocument = document;
                                break;
                            }
                        }
                    }
                    var serverRefDoc = WrapDocument(refDocument);
                    // Uses the resolved path, falling back to the stored FullFileName when
                    // resolution gave null or empty.
                    refFileDescriptor = new RefFileDescriptor(
                        string.IsNullOrEmpty(fileDescriptor.ResolvedFullFileName)
                            ? fileDescriptor
                                .FullFileName
                            : fileDescriptor.ResolvedFullFileName, referenceStatus, serverRefDoc);
                }

                // First descriptor wins: two descriptors resolving to the same path add one entry,
                // carrying the first one's status and document.
                if (!cacheReferenceNames.Contains(refFileDescriptor.FullFileName))
                {
                    cacheReferenceNames.Add(refFileDescriptor.FullFileName);
                    m_refFileDescriptors.Add(refFileDescriptor);
                }

                Marshal.ReleaseComObject(fileDescriptor);
            }


            GetReferencedOLEFileDescriptor();
        }

        /// <summary>
        /// Version 10 name pass: records the stored FullFileName of each descriptor, not a resolved
        /// path, for both plain and OLE references.
        /// </summary>
        private void GetR10ReferencedFileFullNames()
        {
            var descriptorsEnum = m_apprenticeServerDocument?.ReferencedFileDescriptors.GetEnumerator();
            if (descriptorsEnum == null)
                return;
            while (descriptorsEnum.MoveNext())
            {
                var fileDescriptor = (global::Inventor.ReferencedFileDescriptor)
                    descriptorsEnum.Current;
                m_refFileFullNames.Add(fileDescriptor.FullFileName);
                Marshal.ReleaseComObject(fileDescriptor);
            }

            global::Inventor.ReferencedOLEFileDescriptor oleRefFileDescriptor = null;
            var oleDescriptorsEnum = m_apprenticeServerDocument?.ReferencedOLEFileDescriptors.GetEnumerator();
            if (oleDescriptorsEnum == null)
                return;
            while (oleDescriptorsEnum.MoveNext())
            {
                oleRefFileDescriptor =
                    (global::Inventor.ReferencedOLEFileDescriptor)oleDescriptorsEnum
                        .Current;
                m_refOLEFileFullNames.Add(oleRefFileDescriptor.FullFileName);
            }

            if (oleRefFileDescriptor != null) Marshal.ReleaseComObject(oleRefFileDescriptor);
        }

        /// <summary>
        /// Records resolved paths and sorts each descriptor by type: OLE content goes to the OLE
        /// name list, every other type to the file name list.
        /// </summary>
        private void GetR11AndAboveReferencedFileFullNames()
        {
            var file = m_apprenticeServerDocument?.File;
            if (file == null)
                return;
            var referencedFileDescriptorsEnumerator = file.ReferencedFileDescriptors.GetEnumerator();
            while (referencedFileDescriptorsEnumerator.MoveNext())
            {
                var fileDescriptor =
                    (global::Inventor.FileDescriptor)
                        referencedFileDescriptorsEnumerator.Current;
                if (global::Inventor.ReferencedFileTypeEnum
                        .kOLEContentReferencedFileType !=
                    fileDescriptor.ReferencedFileType)
                    m_refFileFullNames.Add(fileDescriptor.ResolvedFullFileName);
                else
                    m_refOLEFileFullNames.Add(fileDescriptor.ResolvedFullFileName);

                Marshal.ReleaseComObject(fileDescriptor);
            }
        }

        /// <summary>
        /// Returns the first available document for the descriptor's referenced file, or null when
        /// there is none.
        /// </summary>
        private static global::Inventor.ApprenticeServerDocument GetReferencedDocument(
            global::Inventor.FileDescriptor referencedFileDescriptor)
        {
            global::Inventor.ApprenticeServerDocument refDocument = null;

            var apprenticeDocumentsEnum =
                ((global::Inventor.ApprenticeServerDocuments)referencedFileDescriptor.ReferencedFile
                    .AvailableDocuments)
                    .GetEnumerator();
            if (apprenticeDocumentsEnum.MoveNext())
                refDocument =
                    (global::Inventor.ApprenticeServerDocument)
                    apprenticeDocumentsEnum.Current;
            return refDocument;
        }

        /// <summary>
        /// Always assigns referenceInfo, leaving every field null when there is no wrapped
        /// document. Otherwise it asks the document for its reference arrays, patches empty current
        /// paths from the File descriptors, and lets the ReferenceInfo constructor fill any that
        /// are still null.
        /// </summary>
        public void GetReferenceInfo(out ReferenceInfo referenceInfo)
        {
            referenceInfo = new ReferenceInfo();
            if (m_apprenticeServerDocument == null)
                return;

            var descriptors =
                m_apprenticeServerDocument?.File?.AllReferencedFiles;
            var fileDescriptors =
                m_apprenticeServerDocument?.File?.AllReferencedFiles;

            m_apprenticeServerDocument._GetReferenceInfo(out var revisionId, out _,
                out var indices, out var lastSavedPaths, out var currentPaths, true);

            // The out values arrive as objects and are cast with as to int and string arrays.
            var indexArray = indices as int[];
            var lastSavedPathsArray = lastSavedPaths as string[];
            var currentPathsArray = currentPaths as string[];

            var descriptorsEnum = m_apprenticeServerDocument.File.ReferencedFileDescriptors.GetEnumerator();

            while (descriptorsEnum.MoveNext())
            {
                var fileDescriptor =
                    (global::Inventor.FileDescriptor)descriptorsEnum.Current;
                // For each descriptor, every slot whose current path is null or empty and whose
                // last-saved path equals the descriptor's FullFileName exactly takes its resolved
                // path. Example: slot 0 saved as a.ipt with an empty current path, plus a
                // descriptor named a.ipt that resolves to b.ipt, gives b.ipt.
                for (var i = 0; i < indexArray.Length; i++)
                {
                    var isNewPathEmpty = currentPathsArray[i] == null || currentPathsArray[i].Equals(string.Empty);
                    var isOldPathContains = lastSavedPathsArray[i].Equals(fileDescriptor.FullFileName);
                    if (isNewPathEmpty && isOldPathContains)
                        currentPathsArray[i] = fileDescriptor.ResolvedFullFileName;
                }
            }

            referenceInfo = new ReferenceInfo(revisionId, indexArray, lastSavedPathsArray, currentPathsArray);

            if (fileDescriptors != null) Marshal.ReleaseComObject(fileDescriptors);
        }

        /// <summary>
        /// Returns null when there is no document or no OLE descriptor collection, an empty string
        /// when no entry matches, and otherwise the logical name of the first entry whose path
        /// matches ignoring case. fullFileName must not be null, since Equals is called on it.
        /// </summary>
        public string GetLogicalName(string fullFileName)
        {
            var logicalName = string.Empty;
            var refOLEFileDescriptors = m_apprenticeServerDocument?.ReferencedOLEFileDescriptors;
            if (refOLEFileDescriptors == null)
                return null;
            var descriptorsEnum = refOLEFileDescriptors.GetEnumerator();
            while (descriptorsEnum.MoveNext())
            {
                var refOLEFileDescriptor
                    = (global::Inventor.ReferencedOLEFileDescriptor)descriptorsEnum
                        .Current;
                if (fullFileName.Equals(refOLEFileDescriptor.FullFileName, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    logicalName = refOLEFileDescriptor.LogicalName;
                    break;
                }
            }

            return logicalName;
        }

        /// <summary>
        /// Closes wrapped references depth-first before the document itself; reading
        /// ReferencedDocuments here builds the wrappers if they were never built. Clearing leaves
        /// an empty cached list, so later reads return nothing rather than rebuilding.
        /// </summary>
        public void Close()
        {
            if (ReferencedDocuments != null)
            {
                foreach (IInventorDocument apprenticeDocument in ReferencedDocuments)
                    apprenticeDocument.Close();
                m_referencedDocuments?.Clear();
            }

            // ReleaseComObject then drops the document, so a repeated Close does nothing further
            // for this wrapper.
            ApprenticeServerDocument?.Close();
            ReleaseComObject();
        }

        /// <summary>
        /// Releases the COM document once and clears the field, so later calls return at once.
        /// </summary>
        public void ReleaseComObject()
        {
            if (m_apprenticeServerDocument == null)
                return;
            Marshal.ReleaseComObject(m_apprenticeServerDocument);
            m_apprenticeServerDocument = null;
        }

        public global::Inventor.ApprenticeServerDocument ApprenticeServerDocument
        {
            get => m_apprenticeServerDocument;
        }

        public IEnumerable<IInventorDocument> ReferencedDocuments
        {
            get
            {
                // Built once: with no document or no references collection, an empty list is
                // cached for good; otherwise each reference is wrapped through WrapDocument and
                // null wrappers are dropped.
                m_referencedDocuments = m_referencedDocuments ??
                                        (m_apprenticeServerDocument?.ReferencedDocuments == null
                                              ? Enumerable.Empty<IInventorDocument>().ToList()
                                              : m_apprenticeServerDocument?.ReferencedDocuments
                                                  .Cast<
                                                      global::Inventor.ApprenticeServerDocument
                                                  >()
                                                  .Select(document => WrapDocument(document))
                                                  .ToList().Where(l => l != null).ToList());
                // Callers get a read-only view of the cached list, which Close can still clear.
                return m_referencedDocuments.AsReadOnly();
            }
        }

        public List<RefFileDescriptor> RefFileDescriptors
        {
            get
            {
                // The first read runs the whole descriptor gathering, which also fills the OLE
                // list.
                if (m_refFileDescriptors == null)
                    GetReferencedFileDescriptors();

                return m_refFileDescriptors;
            }
        }

        public List<RefOLEFileDescriptor> RefOLEFileDescriptors
        {
            get
            {
                // Checks the file descriptor list rather than the OLE one because one call fills
                // both, so reading either property first gives the same result.
                if (m_refFileDescriptors == null)
                    GetReferencedFileDescriptors();

                return m_refOLEFileDescriptors;
            }
        }

        public List<string> RefFileFullNames
        {
            get
            {
                if (m_refFileFullNames == null)
                    GetReferencedFileFullNames();

                return m_refFileFullNames;
            }
        }

        public global::Inventor.UnitsOfMeasure UnitsOfMeasure
            => m_apprenticeServerDocument?.UnitsOfMeasure;

        public List<string> RefOLEFileFullNames
        {
            get
            {
                // Gated on the file name list for the same reason: the name gathering fills both
                // lists together.
                if (m_refFileFullNames == null)
                    GetReferencedFileFullNames();

                return m_refOLEFileFullNames;
            }
        }

        public global::Inventor.SoftwareVersion SoftwareVersionSaved
            => m_apprenticeServerDocument?.SoftwareVersionSaved;

        public object UnwrappedDocument
        {
            get => m_apprenticeServerDocument;
        }

        public global::Inventor.PropertySets PropertySets
            => m_apprenticeServerDocument?.PropertySets;

        public string InternalName
            => m_apprenticeServerDocument?.InternalName;

        public string RedirectionInfo
        {
            // Reads as empty and ignores writes when there is no document.
            get => m_apprenticeServerDocument?.RedirectionInfo ?? string.Empty;
            set
            {
                if (m_apprenticeServerDocument == null)
                    return;
                m_apprenticeServerDocument.RedirectionInfo = value;
            }
        }


        /// <summary>
        /// Reports kUnknownDocumentType when there is no document, so callers need not check for
        /// null.
        /// </summary>
        public global::Inventor.DocumentTypeEnum DocumentType
            => m_apprenticeServerDocument?.DocumentType ??
               global::Inventor.DocumentTypeEnum.kUnknownDocumentType;

        public global::Inventor.ComponentDefinition
            InventorComponentDefinition
            => m_apprenticeServerDocument?.ComponentDefinition;

        public string DisplayName
            => m_apprenticeServerDocument?.DisplayName;

        public string FullFileName
            => m_apprenticeServerDocument?.File?.FullFileName;

        public string FullDocumentName
            => m_apprenticeServerDocument?.FullDocumentName;

        /// <summary>
        /// Documents wrapped here are never reported as embedded and have no embedding document.
        /// </summary>
        public bool IsEmbeddedDocument
            => false;

        public IInventorDocument EmbeddingDocument
            => null;

        #endregion private helpers
    }

    /// <summary>
    /// Holds a document's reference data: a revision id plus parallel index, last-saved path and
    /// current path arrays; the default value leaves every field null.
    /// </summary>
    public struct ReferenceInfo
    {
        public string RevisionId;
        public int[] Indices;
        public string[] LastSavedPaths;
        public string[] CurrentPaths;

        /// <summary>
        /// The object arguments must be null or arrays of the expected types, or the casts throw;
        /// the path arrays are then merged in place.
        /// </summary>
        public ReferenceInfo(string revisionId, object indices, object lastSavedPaths, object currentPaths)
        {
            RevisionId = revisionId;
            Indices = (int[])indices;
            LastSavedPaths = (string[])lastSavedPaths;
            CurrentPaths = (string[])currentPaths;

            MergeOldPathToEmptyNewPath();
        }

        /// <summary>
        /// Replaces each null current path with the last-saved path at the same index and leaves
        /// empty strings alone. It walks the last-saved length, so both arrays must be non-null and
        /// CurrentPaths at least as long. Example: saved [a, b] and current [null, c] give [a, c].
        /// </summary>
        private void MergeOldPathToEmptyNewPath()
        {
            for (var i = 0; i < LastSavedPaths.Length; i++)
            {
                if (CurrentPaths[i] == null)
                {
                    CurrentPaths[i] = LastSavedPaths[i];
                }
            }
        }
    }
}
