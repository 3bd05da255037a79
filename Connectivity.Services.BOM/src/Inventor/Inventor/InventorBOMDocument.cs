/*
 * Wraps an Inventor document for bill-of-materials work, adding a file location, lazily built
 * lists of referenced documents and file descriptors, and lazily built BOM data. Referenced
 * documents are rewrapped so that an assembly whose active model state has a BOM delegate, and a
 * legacy part or assembly in a non-master state, are represented by the delegate or master
 * document. Names from the referencing document are carried through the DelegatedFrom properties,
 * which the DisplayName and InternalName overrides prefer. Dispose disposes every dependency and
 * closes the document without saving.
 */
using Connectivity.Services.BOM.Applications.Inventor;
using Inventor;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Services.Inventor;
using Connectivity.Services.Inventor.Inventor;

namespace Connectivity.Services.BOM.Inventor.Inventor
{
    using Document = global::Inventor.Document;

    public class InventorBOMDocument : InventorDocument, IInventorBOMDocument
    {
        /// <summary>
        /// The same searcher is passed to every wrapped child and to BOMData, so one instance
        /// serves the whole reference tree.
        /// </summary>
        private readonly IVaultFileSearcher _fileSearcher;

        /// <summary>
        /// These caches stay null until their properties are first read and are then reused;
        /// _ComponentDefinition is cleared again after BOM data is built.
        /// </summary>
        private List<ReferencedFileDescriptorWrapper> _BOMFileDependencies;
        private IComponentDefinition _ComponentDefinition;
        private IEnumerable<IInventorBOMDocument> _BOMDocumentDependencies;
        private BOMData _bomData;

        public InventorBOMDocument(Document inventorDocument, IVaultFileSearcher fileSearcher)
            : base(inventorDocument)
        {
            _fileSearcher = fileSearcher;
            // The full file name is used unless the document is embedded, in which case the
            // associative foreign file name or the backing file's name replaces it and IsInternal
            // is set false.
            string filename = inventorDocument?.FullFileName;

            if (IsEmbeddedDocument)
            {
                filename = GenericInventorBOMUtil.GetAssociativeForeignFilename(this);
                IsInternal = false;
            }
            else if (GenericInventorBOMUtil.IsEmbeddedDocument(filename))
            {
                filename = inventorDocument?.File?.FullFileName;
                IsInternal = false;
            }

            // Failures while building FileInfo, such as an invalid path, are swallowed; Location
            // then stays null, and so does Name.
            try
            {
                if (!string.IsNullOrEmpty(filename))
                {
                    Location = new FileInfo(filename);
                }

            }
            catch
            {
            }

        }

        /// <summary>
        /// Creates a fresh wrapper over the same Inventor document and searcher; cached
        /// dependencies, BOM data and delegated names are not carried over.
        /// </summary>
        public InventorBOMDocument(InventorBOMDocument shallowCopyDoc) : this(shallowCopyDoc.m_inventorDocument, shallowCopyDoc._fileSearcher)
        {

        }

        /// <summary>
        /// Wraps a document with no delegated names.
        /// </summary>
        protected override IInventorDocument WrapDocument(Document inventorDocument)
        {
            return WrapDocument(inventorDocument, new Dictionary<DocumentProperty, object>());
        }


        /// <summary>
        /// Returns null for null input. The options can set DisplayName and InternalName overrides
        /// on the new wrapper; their values must be strings, or the casts throw.
        /// </summary>
        protected IInventorDocument WrapDocument(Document inventorDocument, Dictionary<DocumentProperty, object> options)
        {
            if (inventorDocument == null) return null;

            var packagedDocument = new InventorBOMDocument(inventorDocument, _fileSearcher);
            object value = null;

            if (options.TryGetValue(DocumentProperty.DisplayName, out value))
                packagedDocument.DelegatedFromDisplayName = (string)value;
            if (options.TryGetValue(DocumentProperty.InternalName, out value))
                packagedDocument.DelegatedFromInternalName = (string)value;

            return packagedDocument;
        }

        public IEnumerable<IInventorBOMDocument> BOMDocumentDependencies
        {
            get
            {
                if (_BOMDocumentDependencies == null)
                {
                    // Cast throws during enumeration if any referenced document is not an
                    // IInventorBOMDocument.
                    var referenceDocuments = ReferencedDocuments.Cast<IInventorBOMDocument>();

                    List<IInventorBOMDocument> resultDocs = new List<IInventorBOMDocument>();
                    foreach (var currentDoc in referenceDocuments)
                    {
                        // By default the referenced wrapper is kept unchanged; the branches below
                        // only replace it.
                        IInventorBOMDocument wrappedDoc = currentDoc;
                        var doc = currentDoc.UnwrappedDocument as Document;
                        if (doc != null)
                        {
                            var isLegacy = GenericInventorBOMUtil.IsLegacyDocumentBefore2022(doc);
                            if (doc is AssemblyDocument asmDoc)
                            {
                                // Finds the assembly's active model state by ModelStateName; if
                                // the component definition is missing, a null collection is passed
                                // to the lookup.
                                var activeModelState = GenericInventorBOMUtil.GetModelStateByName(asmDoc?.ComponentDefinition?.ModelStates, asmDoc.ModelStateName);

                                // When the active state's BOM delegate is an assembly, that
                                // delegate document is wrapped instead, and it takes the
                                // referencing assembly's display name.
                                if (activeModelState != null && activeModelState.BOMDelegate != null)
                                {
                                    if (activeModelState.BOMDelegate.Document is AssemblyDocument delegatedDoc)
                                    {
                                        // For legacy files the internal name comes from the master
                                        // state's document, otherwise from the active state; it
                                        // stays empty if a legacy file has no master state.
                                        string internalName = string.Empty;
                                        if (isLegacy)
                                        {
                                            var masterModelState = GenericInventorBOMUtil.GetMasterModelState(asmDoc.ComponentDefinition.ModelStates);
                                            if (masterModelState != null)
                                            {
                                                internalName = ((Document)masterModelState.Document).InternalName;
                                            }
                                        }
                                        else
                                        {
                                            internalName = GenericInventorBOMUtil.GetModelStateInternalName(activeModelState);
                                        }

                                        wrappedDoc = (IInventorBOMDocument)WrapDocument((Document)delegatedDoc, new Dictionary<DocumentProperty, object>
                                        {
                                        { DocumentProperty.DisplayName, asmDoc.DisplayName },
                                        { DocumentProperty.InternalName, internalName }
                                        });

                                    }
                                }
                                else if (activeModelState != null && isLegacy && activeModelState.ModelStateType != ModelStateTypeEnum.kMasterModelState)
                                {
                                    // A legacy assembly in a non-master state without a BOM
                                    // delegate is replaced by the master state's document, keeping
                                    // the assembly's display name and the master document's
                                    // internal name; if there is no master state, the original
                                    // wrapper stays.
                                    var ms = GenericInventorBOMUtil.GetMasterModelState(asmDoc.ComponentDefinition.ModelStates);

                                    if (ms != null)
                                    {
                                        wrappedDoc = (IInventorBOMDocument)WrapDocument((Document)ms.Document, new Dictionary<DocumentProperty, object>
                                        {
                                        { DocumentProperty.DisplayName, asmDoc.DisplayName },
                                        { DocumentProperty.InternalName, ((Document)ms.Document).InternalName }
                                        });

                                    }


                                }
                            }
                            else if (doc is PartDocument partDoc && isLegacy)
                            {


                                // Legacy parts get the same master-state substitution; non-legacy
                                // parts and other document types are kept unchanged.
                                var activeModelState = GenericInventorBOMUtil.GetModelStateByName(partDoc.ComponentDefinition.ModelStates, partDoc.ModelStateName);

                                if (activeModelState != null && activeModelState.ModelStateType != ModelStateTypeEnum.kMasterModelState)
                                {
                                    var masterModelState = GenericInventorBOMUtil.GetMasterModelState(partDoc.ComponentDefinition.ModelStates);

                                    if (masterModelState != null)
                                    {
                                        wrappedDoc = (IInventorBOMDocument)WrapDocument((Document)masterModelState.Document, new Dictionary<DocumentProperty, object>
                                        {
                                        { DocumentProperty.DisplayName, partDoc.DisplayName },
                                        { DocumentProperty.InternalName, ((Document)masterModelState.Document).InternalName }
                                        });

                                    }
                                }
                            }
                        }
                        // Exactly one entry is added per referenced document, so the result keeps
                        // the same count and order as ReferencedDocuments.
                        resultDocs.Add(wrappedDoc);

                    }
                    // Cached after the first read; later changes to the references are not seen.
                    _BOMDocumentDependencies = resultDocs;
                }

                return _BOMDocumentDependencies;
            }
        }

        public IEnumerable<ReferencedFileDescriptorWrapper> BOMFileDependencies
        {
            get
            {
                if (_BOMFileDependencies == null)
                {
                    // With no document or no descriptor collection the result is an empty list,
                    // never null; descriptors whose value is null are filtered out.
                    if (Document?.ReferencedFileDescriptors == null)
                        _BOMFileDependencies = new List<ReferencedFileDescriptorWrapper>();
                    else
                        _BOMFileDependencies = Document.ReferencedFileDescriptors.Cast<ReferencedFileDescriptor>().Select(desc => new ReferencedFileDescriptorWrapper(desc))
                            .Where(l => l.ReferencedFileDescriptor != null).ToList();
                }

                return _BOMFileDependencies;
            }
        }

        public BOMData BomData
        {
            get
            {
                if (_bomData == null)
                {
                    // BOMData is created for every document type, but MakeBOM runs only for
                    // assemblies whose definition is set and is not a factory.
                    _bomData = new BOMData(this, _fileSearcher);

                    if (IsOfType(DocumentTypeEnum.kAssemblyDocumentObject))
                    {
                        // The using disposes the definition wrapper; clearing _ComponentDefinition
                        // afterwards makes the next GetComponentDefinition build a new one instead
                        // of returning the disposed instance.
                        using (var cd = GetComponentDefinition())
                        {
                            if(cd.IsSet && !cd.IsFactory)
                                _bomData.MakeBOM(this, cd.GetDefinition<AssemblyComponentDefinition>());
                        }
                        _ComponentDefinition = null;

                    }
                }
                return _bomData;
            }
        }

        /// <summary>
        /// Reading BOMDocumentDependencies here builds the list if it was never built, so disposal
        /// may first wrap every reference. Each dependency is then disposed, the base reference
        /// list is cleared, and the document is closed without saving.
        /// </summary>
        public void Dispose()

        {
            if(BOMDocumentDependencies != null)
            {
                foreach(var doc in BOMDocumentDependencies)
                {
                    doc.Dispose();
                }

                m_referencedDocuments?.Clear();
            }

            Document?.Close(false);
        }

        /// <summary>
        /// Lazily wraps InventorComponentDefinition and returns the same instance until BomData
        /// clears the cache.
        /// </summary>
        public IComponentDefinition GetComponentDefinition()
        {
            if (_ComponentDefinition == null)
            {
                _ComponentDefinition = new DocumentComponentDefinition(InventorComponentDefinition);
            }

            return _ComponentDefinition;
        }

        /// <summary>
        /// Returns false when there is no underlying document.
        /// </summary>
        private bool IsOfType(DocumentTypeEnum documentType)
        {
            var doc = Document;
            if (doc == null) return false;

            return doc.DocumentType == documentType;
        }




        /// <summary>
        /// Returns this for its own document, or an existing dependency wrapping the same object by
        /// reference. Otherwise it builds a new wrapper, which is null for non-Document input. A
        /// dependency replaced by a delegate or master document matches only that substitute, not
        /// the document originally referenced.
        /// </summary>
        public IInventorBOMDocument WrapChildDocument(object document)
        {
            if (document == UnwrappedDocument)
            {
                return this;
            }

            return BOMDocumentDependencies.FirstOrDefault(l => l.UnwrappedDocument == document)
                                ?? WrapDocument(document as Document) as IInventorBOMDocument;
        }

        public IVaultFileSearcher VaultFileSearcher => _fileSearcher;

        /// <summary>
        /// Null when Location could not be set.
        /// </summary>
        public string Name => Location?.Name;

        public FileInfo Location
        {
            get;
            private set;
        }

        public bool IsInternal { get; set; }

        public string DelegatedFromInternalName { get; set; }
        public string DelegatedFromDisplayName { get; set; }

        /// <summary>
        /// A delegated name takes precedence even if it is empty; only null falls back to the base
        /// value.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (this.DelegatedFromDisplayName != null)
                    return DelegatedFromDisplayName;

                return base.DisplayName;
            }
        }

        /// <summary>
        /// Same precedence rule as DisplayName, applied to DelegatedFromInternalName.
        /// </summary>
        public override string InternalName
        {
            get
            {
                if (this.DelegatedFromInternalName != null)
                    return DelegatedFromInternalName;

                return base.InternalName;
            }
        }




    }
}
