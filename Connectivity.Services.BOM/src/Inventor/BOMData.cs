namespace Connectivity.Services.BOM.Inventor
{
    using System;
    using System.Runtime.InteropServices;
    using global::Inventor;

    /// <summary>
    /// BOMData
    /// </summary>
    public class BOMData
    {
        private const string ANYCAD_ENGINE_LIB_RELATIVE_PATH = "AnyCADEngine.dll";
        private BOMDataStatus m_bomDataStatus;
        private IInventorBOMDocument m_doc;
        private BOMRowData m_unnameView;
        private BOMRowData m_structureView;
        private BOMRowData m_partsOnlyView;
        private BOMContext m_pContext;
        private IVaultFileSearcher m_fileSearcher;
        private BOMComponentDefinition m_bomComponentDefinition;
        internal readonly BomComponentDefinitionFactory ComponentDefinitionFactory;
        private const string FMTID_PostAdaMigrationStatus_RegGUID ="02657684-6AD0-49EC-BBD2-9CC4E9293E60";

        /// <summary>
        /// Return A relative document path of an embeddee, if the document given doesn't exist, or is
        /// not an embeded Inventor file, returns an empty string, if the document is an embedee but has no 
        /// reference, returns a null string.
        /// </summary>
        /// <param name="fileName"> The name of the embedded file. If this string is empty, then ThinAppInterface:: GetFirstFileReferenceFileName is used </param>
        /// <returns> A relative path </returns>
        [DllImport("AnyCADEngine.dll", EntryPoint = "GetFileReferenceObjectId", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public static extern  string FileReferenceObjectId([MarshalAs(UnmanagedType.LPWStr)] string fileName);

        /// <summary>
        /// Gets IInventorBOMDocument
        /// </summary>
        public IInventorBOMDocument Document
        {
            get
            {
                return m_doc;
            }
        }

        /// <summary>
        /// Set by the constructor from whether the document has the migration property set.
        /// </summary>
        public bool IsDateOnly { get; set; } = false;

        /// <summary>
        /// Starts as an empty array, never null.
        /// </summary>
        public byte[] ReferenceKey { get; set; } = new byte[0];

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="doc"> IInventorBOMDocument</param>
        /// <param name="fileSearcher">current bom in progress vault file searcher.</param>
        public BOMData(IInventorBOMDocument doc, IVaultFileSearcher fileSearcher = null)
        {
            // Init runs before the factory is created and before the document is stored, so later
            // steps see the reset state.
            Init();
            ComponentDefinitionFactory = new BomComponentDefinitionFactory(this);
            m_doc = doc;
            m_fileSearcher = fileSearcher;
            // IsDateOnlyFile needs the document assigned; AssignComponentDefinition uses the
            // factory created above.
            IsDateOnly = IsDateOnlyFile(doc);
            AssignComponentDefinition(doc);
            // The undefined flag is cleared last. IsDataGood depends on this, together with a
            // non-null definition that reports good data.
            SetFlag(BOMDataStatus.kUndefined, false);
        }

        /// <summary>
        /// Initializes the class variable
        /// </summary>
        private void Init()
        {
            m_bomDataStatus = BOMDataStatus.kUndefined;
            m_doc = null;
            m_unnameView = null;
            m_structureView = null;
            m_partsOnlyView = null;
            m_bomComponentDefinition = null;
            m_pContext = null;
        }

        /// <summary>
        /// Creates the BOM Component Definition.
        /// </summary>
        /// <param name="doc"> IInventorBOMDocument</param>
        private void AssignComponentDefinition(IInventorBOMDocument doc)
        {
            m_bomComponentDefinition = ComponentDefinitionFactory.GetComponentDefinition(doc, false);
        }

        /// <summary>
        /// Set the flag
        /// </summary>
        /// <param name="flag"> BOMDataStatus</param>
        /// <param name="setValue"> bool value</param>
        private void SetFlag(BOMDataStatus flag, bool setValue)
        {
            // Each flag is changed only when its current value differs, so setting a flag that is
            // already set leaves the other bits untouched.
            bool bFlag = GetFlag(flag);
            if (setValue && !bFlag)
            {
                m_bomDataStatus |= flag;
            }
            else if (!setValue && bFlag)
            {
                m_bomDataStatus &= ~flag;
            }
        }

        /// <summary>
        /// Gets the flag value
        /// </summary>
        /// <param name="eFlag">BOMDataStatus</param>
        /// <returns>bool value</returns>
        private bool GetFlag(BOMDataStatus eFlag)
        {
            // Any overlapping bit counts as set, so a combined flag value returns true if even one
            // of its bits is present.
            return ((m_bomDataStatus & eFlag) != 0);
        }

        /// <summary>
        /// Determines if all the levels in the BOM data have to be pulled for an assembly.
        /// </summary>
        /// <returns>bool value</returns>
        private bool GetBOMAllLevels()
        {
            return GetFlag(BOMDataStatus.kAllLevels);
        }

        /// <summary>
        /// Sets the flag for all levels
        /// </summary>
        /// <param name="b"> bool value</param>
        private void SetBOMAllLevels(bool b)
        {
            SetFlag(BOMDataStatus.kAllLevels, b);
        }

        /// <summary>
        /// Generate a unique string key from a document.
        /// </summary>
        /// <param name="doc">The source document for the key.</param>
        /// <returns>The generated key, empty if an error has occured.</returns>
        public string GetBOMComponentKey(IInventorBOMDocument doc)
        {
            // Embedded documents take their key from the context. If the context cannot be
            // acquired, the generic key is used instead.
            if (doc.IsEmbeddedDocument)
            {
                // Here is one thing to note: This code assumes the context is instantiated 
                // already at this point.
                BOMContext context = AcquireContext();
                if (context != null)
                {
                    return context[doc];
                }
            }

            return GenericInventorBOMUtil.GenBOMComponentKey(doc);
        }

        public string GetBOMComponentKey(FileDescriptor pFileDescriptor)
        {
            string strKey = GenericInventorBOMUtil.GenBOMComponentKey(pFileDescriptor);
            return GetBOMComponentKey(strKey);
        }

        public string GetBOMComponentKey(ComponentDefinition pCompDef)
        {
            /* Inventor bug: AssemblyDocument.OccurrencesByComponent returns 
             * definition with Type = kVirtualComponentDefinitionObject for iPart and iAssembly factories
             * so in case of iPart or iAssembly factory we need to optain Key from the Virtual Component Occurrences
             */
            if (pCompDef.Type == ObjectTypeEnum.kVirtualComponentDefinitionObject)
            {
                // The key is built against this BOM's root document rather than against the
                // definition itself.
                return GenericInventorBOMUtil.GenBOMComponentKey(pCompDef as VirtualComponentDefinition, Document);
            }
            
            var docDescriptor = pCompDef.Document;
            // A definition without a document yields an empty key.
            if (docDescriptor == null)
            {
                return string.Empty;
            }
            var doc = Document.WrapChildDocument(docDescriptor);
            return GetBOMComponentKey(doc);
        }

        /// <summary>
        /// Generate a unique string key from a ComponentOccurrence.
        /// This has to be based on the occurrence itself instead of the ComponentDefinition since
        /// all the iParts in the same iPart Factory share the same ComponentDefinition.
        /// </summary>
        /// <param name="pCompOcc">The source ComponentOccurrence for the key.</param>
        /// <returns>The generated key, empty if an error has occured.</returns>
        public string GetBOMComponentKey(ComponentOccurrence pCompOcc)
        {
            string strDocName = string.Empty;
            if (pCompOcc.ReferencedFileDescriptor != null)
            {
                strDocName = pCompOcc.ReferencedFileDescriptor.FullFileName;
            }
            else if (pCompOcc.ReferencedDocumentDescriptor != null)
            {
                strDocName = pCompOcc.ReferencedDocumentDescriptor.FullDocumentName;
            }
 
            // The key combines the referenced file name with the occurrence name, e.g.
            // "C:\a\b.ipt|b:1". If neither descriptor is present, the key starts with "|".
            return string.Format("{0}|{1}", strDocName, pCompOcc.Name);
        }

        /// <summary>
        /// Update the key based on BOMContext
        /// </summary>
        /// <param name="key"> key of document</param>
        /// <returns>updated key for BOM</returns>
        public string GetBOMComponentKey(string key)
        {
            // Only embedded keys are remapped through the context. Any other key, or an embedded
            // key with no context, is returned unchanged.
            if (GenericInventorBOMUtil.IsEmbeddedDocument(key))
            {
                BOMContext pContext = AcquireContext();
                if (pContext != null)
                {
                    return pContext[key];
                }
            }

            return key;
        }

        /// <summary>
        /// Check if the embedded document could be resolved to a file name
        /// </summary>
        /// <param name="doc"> IInventorBOMDocument</param>
        /// <returns>bool value</returns>
        public bool IsAnyCADDataGood(IInventorBOMDocument doc)
        {
            if (doc.IsEmbeddedDocument)
            {
                BOMContext pContext = AcquireContext();
                if (pContext != null)
                {
                    // An embedded document is good only if the context maps it to a non-empty
                    // name. With no context it counts as good.
                    String strFileName = pContext[doc.UnwrappedDocument];
                    if (string.IsNullOrEmpty(strFileName))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Helper function to allocate and memoize a BOM context for the data. This should not need  
        /// to be used by clients outside the class; instead, the context will be automatically allocated 
        /// when necessary during BOM data extraction.
        /// </summary>
        /// <returns>BOMContext</returns>
        public BOMContext AcquireContext()
        {
            // The context is created once and then reused. It is made only when the document, or
            // its nearest embedding document, is an assembly; otherwise this returns null and is
            // retried on the next call.
            if (m_pContext == null)
            {
                IInventorBOMDocument baseDoc = (m_doc.IsEmbeddedDocument) ? GenericInventorBOMUtil.NearestEmbeddingDoc(m_doc)
                                                                        : m_doc;
                if (baseDoc != null)
                {
                    if (baseDoc.InventorComponentDefinition is AssemblyComponentDefinition asmDoc)
                    {
                        // The context is built from the embedding assembly, but it is given this
                        // BOM's own document.
                        m_pContext = new BOMContext(asmDoc, this.Document);
                    }
                }
            }

            return m_pContext;
        }

        /// <summary>
        /// Determines whether or not particular inventor document needs to manually transform its children
        /// in order for substitute representations to be taken into account - only embedded derived
        /// representations need to be transformed. In order for derived representations of a regular (
        /// not embedded) assembly to be substituted correctly as sub-assemblies, they need to be loaded 
        /// using the child document thus ignoring parent representation.
        /// </summary>
        /// <param name="pDoc">A subcomponent.</param>
        /// <param name="objType">The type of the subcomponent.</param>
        /// <returns>Whether or not the subcomponent is transformation</returns>
        public bool SubComponentTransformationRequired(IInventorBOMDocument pDoc, ObjectTypeEnum objType)
        {
            if (objType != ObjectTypeEnum.kVirtualComponentDefinitionObject && pDoc.IsEmbeddedDocument)
            {
                BOMContext pContext = AcquireContext();
                // AcquireContext is dereferenced without a null check, so an embedded pDoc
                // requires a context to be obtainable.
                String strFileName = pContext[pDoc.UnwrappedDocument];
                if (string.IsNullOrEmpty(strFileName))
                {
                    return false;
                }

                long lChildId = m_fileSearcher.FindChildId(strFileName);
                // A child id of -1 or 0 means the file was not found by the searcher, and
                // transformation is required.
                if (lChildId == -1 || lChildId == 0)
                {
                    return true;
                }

                // If the assembly is a Legacy added to a Inventor 2010 parent, the above code 
                // will correctly get the kInvalidAttachmentId because the Inventor version that
                // added it did not stamp the 2010 attachment id, but added it now under
                // the new embedded file augmented name.
                // In this scenario there are two possibilities.
                // - The anyCAD lib does not exist
                // - The embedded object does not have the new embedded object format.
                // In either of these cases the re-transformation is not needed because the 
                // representation will not be correct anyhow.  Thus, detecting the situation here
                // means IV 2010 or 2011 will run as containers and there it is perfect because our
                // resolution does not know how to look 3 levels deep, IV 2012 will do it, but as 
                // assumptions above state, it will be transformed again at the IDW level.
                if (System.IO.File.Exists(ANYCAD_ENGINE_LIB_RELATIVE_PATH))
                {
                    return !IsValidAnyCADReference(strFileName);
                }
            }

            return false;
        }

        /// <summary>
        /// Check for the file exists and reference id
        /// </summary>
        /// <param name="fileName"> file name</param>
        /// <returns>bool value</returns>
        private bool IsValidAnyCADReference(string fileName)
        {
            // The reference lookup needs a file that exists on disk under the given name; an empty
            // name or a missing file counts as invalid.
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            // Here is one thing to note; the fileName must be a fully qualified file name.
            // So the presumption here is that the file must exist right now ( the file does not need 
            // to be latest, but it must be in the right workspace).
            if (!System.IO.File.Exists(fileName))
            {
                return false;
            }

            String anyCADReference = null;
            try
            {
                anyCADReference = FileReferenceObjectId(fileName);
            }
            // An exception can happen for iam/ipt files, this may get hit because I don't restrict enough in the managed code
            // The exception is being thrown because of an mismatch in the version of the C runtime in use.
            // This will (should) never happen in IV 2011 or 2012 because the C RT we use is consistent (9) everywhere, but
            // in the case of 2010 I don't know what other applications are doing with the C RT, but even if it is 9 it will
            // cause this to fail because I don't think the BSTR marshalling of .net will marshal BSTRs delivered from a different
            // CRT within the tolerance range we've setup.
            catch
            {
                // anyCADReference has already been reset, so no need for any further code in this place.
            }

            // A null or empty reference id, including one left null when the native call throws,
            // counts as invalid.
            return !string.IsNullOrEmpty(anyCADReference);
        }

        /// <summary>
        /// Check if the IAM has post inventor migration fmtid 
        /// </summary>
        /// <param name="doc">IInventorBOMDocument</param>
        /// <returns>bool value</returns>
        private bool IsDateOnlyFile(IInventorBOMDocument doc)
        {
            object registeredProps;
            // True only when the document has the property set with this id. Missing property sets
            // give false.
            return doc.PropertySets?.PropertySetExists(FMTID_PostAdaMigrationStatus_RegGUID, out registeredProps) ?? false;
        }

        /// <summary>
        /// Determines if we need to build structure view
        /// </summary>
        /// <returns>bool value</returns>
        private bool GetBOMStructureViewEnabled()
        {
            return GetFlag(BOMDataStatus.kStructureView);
        }

        /// <summary>
        /// Sets BOM structure view 
        /// </summary>
        /// <param name="b">bool value</param>
        private void SetBOMStructureViewEnabled(bool b)
        {
            SetFlag(BOMDataStatus.kStructureView, b);
        }

        /// <summary>
        /// Determine if we need to build the parts only view ( even if not displayed (active))
        /// </summary>
        ///  <returns>bool value</returns>
        private bool GetBOMPartsOnlyViewEnabled()
        {
            return GetFlag(BOMDataStatus.kPartsOnlyView);
        }

        /// <summary>
        /// Set Parts only view enabled or not.
        /// </summary>
        /// <param name="b">bool value</param>
        private void SetBOMPartsOnlyViewEnabled(bool b)
        {
            SetFlag(BOMDataStatus.kPartsOnlyView, b);
        }

        /// <summary>
        /// Determines whether the data was gathered correctly.
        /// </summary>
        /// <returns>boolean value</returns>
        public bool IsDataGood()
        {
            // Data is good only after construction has cleared the undefined flag and the
            // component definition reports its own data as good.
            return (!GetFlag(BOMDataStatus.kUndefined) && (m_bomComponentDefinition != null) && m_bomComponentDefinition.IsDataGood);
        }

        /// <summary>
        /// Fetches the BOM data through the inventor document and assembly definition to facilititate the load   process. If assembly definition is not specified (such as what may occur due to a doc not being locally available), then the BOM will not be loaded.
        /// </summary>
        /// <param name="doc">The inventor document.</param>
        /// <param name="asmCompDef">The inventor assembly component definition.</param>
        public void MakeBOM(IInventorBOMDocument doc, AssemblyComponentDefinition asmCompDef)
        {
            // A null document or definition returns early and leaves the stored document
            // unchanged.
            if ((doc == null) || (null == asmCompDef))
            {
                return;
            }
            m_doc = doc;
            // The document is replaced before this check, so even an early return keeps the new
            // document.
            if (m_bomComponentDefinition == null)
            {
                return;
            }
            // Files last saved by release 9 or older have no usable BOM views, so their model view
            // is rebuilt by walking the occurrences; release 10 and later go through the BOM
            // object. The check is strict: a release number of exactly 10 takes the BOM path.
            if (10 > m_bomComponentDefinition.LastSaveReleaseNumber)
            {
                MakeBOMR9OrOlder(asmCompDef);
            }
            else
            {
                MakeBOM(asmCompDef);
            }
        }
        public BOMComponentDefinition GetComponentDefinition()
        {
            return m_bomComponentDefinition;
        }

        /// <summary>
        /// This must be what IV 9 and 10 did when constructing BOMs.
        /// Inventor does not save arrangement-specific quantity or item number information until R11 or later,
        /// but it will "fix up" those numbers on the fly when they load or unload substitute representations. What
        /// this basically means is that the data we get into the model view at file load time - when representation
        /// is specified - is already substituted. Thus, for IV 9 and 10 we do not need to do any kind of 
        /// computation at BOM load time, since InterMgr should be doing its job behind the scenes.
        /// </summary>
        /// <param name="asmCompDef">AssemblyComponentDefinition</param>
        private void MakeBOMR9OrOlder(AssemblyComponentDefinition asmCompDef)
        {
            if (null == asmCompDef)
            {
                return;
            }

            m_unnameView = new BOMRowData(m_doc, this);

            ComponentOccurrences compOccs = asmCompDef.Occurrences;
            if (null == compOccs)
            {
                return;
            }

            int count = 0;
            count = compOccs.Count;

            // Keep track of components added so far
            long added = 0;
            BOMRowData factoryTable = null;
            for (int i = 1; i <= count; ++i)
            {
                ComponentOccurrence occurrence = compOccs[i];
                if (null == occurrence)
                {
                    continue;
                }

                ComponentDefinition occurrenceDefinition = occurrence.Definition;
                if (null == occurrenceDefinition)
                {
                    continue;
                }

                // Occurrences whose definition has this object type are skipped and contribute no
                // row or quantity.
                if (((ObjectTypeEnum)100673280 == occurrenceDefinition.Type))
                {
                    continue;
                }

                m_unnameView.UpdateChildBOMRowData(BOMViewEnum.MODEL_VIEW, occurrenceDefinition, null, false, null, out factoryTable);
                if (null != factoryTable)
                {
                    // In the pre-release-10 path the factory row links to itself as its model-view
                    // row.
                    factoryTable.LinkModeView = factoryTable;
                    // UpdateChildBOMRowData either adds a new child row or returns an existing
                    // one. A grown child count means a new row, which starts at quantity 1.
                    // Otherwise the count of the existing row is raised by one. For example, three
                    // occurrences of one part give a single row with ItemQuantity 3.
                    if (m_unnameView.ChildrenSize > added)
                    {
                        added++;
                        factoryTable.ItemQuantity = 1;
                        factoryTable.Quantity = 1;
                    }
                    else
                    {
                        factoryTable.ItemQuantity += 1;
                        factoryTable.Quantity += 1.0;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the BOM based on the assembly component definition
        /// </summary>
        /// <param name="asmCompDef">AssemblyComponentDefinition</param>
        private void MakeBOM(AssemblyComponentDefinition asmCompDef)
        {
            if (null == asmCompDef)
            {
                return;
            }

            BOM bom = asmCompDef.BOM;
            if (null == bom)
            {
                return;
            }

            // For an iAssembly factory all view flags are cleared, so only the model view can be
            // built.
            if (asmCompDef.IsiAssemblyFactory)
            {
                // Factories don't maintain the BOM objects
                SetBOMPartsOnlyViewEnabled(false);
                SetBOMStructureViewEnabled(false);
                SetBOMAllLevels(false);
            }
            else
            {
                // we need to record partionly view state
                bool enabled = bom.PartsOnlyViewEnabled;
                SetBOMPartsOnlyViewEnabled(enabled);

                // Release 10 files only get the parts-only flag; the all-levels and structure-view
                // flags stay as they were, so the structured view is never built for them unless
                // the flag was already set.
                if (m_bomComponentDefinition.LastSaveReleaseNumber > 10)
                {
                    enabled = !bom.StructuredViewFirstLevelOnly;
                    SetBOMAllLevels(enabled);
                    enabled = bom.StructuredViewEnabled;
                    SetBOMStructureViewEnabled(enabled);
                }
            }

            BOMViews bomViews = bom.BOMViews;
            if (null == bomViews)
            {
                return;
            }

            int numViews = bomViews.Count;

            BOMView unnameView = null;
            BOMView structuredView = null;
            BOMView partsOnlyView = null;

            // Files before release 11 expose views only by position: 1 is the model view and 2 the
            // structured view. The parts-only view is read only when a third view exists. With
            // fewer than two views nothing is built at all.
            if (11 > m_bomComponentDefinition.LastSaveReleaseNumber)
            {
                if (2 > numViews)
                {
                    return;
                }
                unnameView = bomViews[1];
                if (null == unnameView)
                {
                    return;
                }
                structuredView = bomViews[2];
                if (null == structuredView)
                {
                    return;
                }
                if (2 < numViews)
                {
                    partsOnlyView = bomViews[3];
                    if (null == partsOnlyView)
                    {
                        return;
                    }
                }
            }
            else
            {
                // From release 11 on, views are matched by their view type rather than their
                // position. A null view aborts the whole build, including any views already found
                // earlier in the loop.
                for (int i = 1; i <= numViews; ++i)
                {
                    var bomView = bomViews[i];
                    if (null == bomView)
                    {
                        return;
                    }

                    var viewType = bomView.ViewType;
                    if (BOMViewTypeEnum.kModelDataBOMViewType == viewType)
                    {
                        unnameView = bomView;
                    }
                    else if (BOMViewTypeEnum.kStructuredBOMViewType == viewType)
                    {
                        structuredView = bomView;
                    }
                    else if (BOMViewTypeEnum.kPartsOnlyBOMViewType == viewType)
                    {
                        partsOnlyView = bomView;
                    }
                }
            }

            if (null != unnameView)
            {
                // The model view must be built first. The structured and parts-only views take
                // m_unnameView as their LinkModeView when they are created.
                BuildFromBOMView(BOMViewEnum.MODEL_VIEW, unnameView);
            }

            // A structured view that is present is still skipped unless its flag was set in the
            // step above. An iAssembly factory clears that flag, so it never gets this view.
            if (null != structuredView && GetFlag(BOMDataStatus.kStructureView))
            {
                BuildFromBOMView(BOMViewEnum.STRUCTURED_VIEW, structuredView);
            }

            if (null != partsOnlyView && GetFlag(BOMDataStatus.kPartsOnlyView))
            {
                BuildFromBOMView(BOMViewEnum.PARTSONLY_VIEW, partsOnlyView);
            }
        }

        /// <summary>
        /// Build BOMRow data from inventor's BOM Structure 
        /// </summary>
        /// <param name="viewId">BOMViewEnum </param>
        /// <param name="bomView">BOMView of the parent assembly document</param>
        private void BuildFromBOMView(BOMViewEnum viewId, BOMView bomView)
        {
            bool includesGoodChildren = true;
            BOMRowData rowData = null;

            switch (viewId)
            {
                case BOMViewEnum.MODEL_VIEW:
                    m_unnameView = new BOMRowData(m_doc, this);
                    rowData = m_unnameView;
                    // The model view keeps "good" children when all levels or the parts-only view
                    // are wanted, because the other views link back to these rows.
                    includesGoodChildren = GetBOMAllLevels() || GetBOMPartsOnlyViewEnabled();
                    m_unnameView.LinkModeView = m_unnameView;
                    break;

                case BOMViewEnum.STRUCTURED_VIEW:
                    m_structureView = new BOMRowData(m_doc, this);
                    rowData = m_structureView;
                    m_structureView.LinkModeView = m_unnameView;
                    break;

                case BOMViewEnum.PARTSONLY_VIEW:
                    m_partsOnlyView = new BOMRowData(m_doc, this);
                    rowData = m_partsOnlyView;
                    m_partsOnlyView.LinkModeView = m_unnameView;
                    break;

                default:
                    return;
            }

            BOMRowsEnumerator bomRows = null;
            try
            {
                bomRows = bomView.BOMRows;
            }
            // Apparently, in newer versions of IV, it may be that the "BomRows" are no longer generated in the IDW 
            // level. This would have been an exception. See the other side where the exception is being handled.
            // Note that the new structure of the BomRows is to have the view structure of the IDWs be "sub-views" (static views) 
            // of the BOM of the assembly. This is, the view is presented now flatten, rather than with a parent tree.
            catch
            { // do nothing, bom rows will be null, the whole function will exit b/c of this
            }

            // If BOMRows could not be read, the rows object created above stays attached to the
            // view with no children.
            if (null == bomRows)
            {
                return;
            }

            if (rowData != null)
            {
                rowData.BuildChildBOMRows(viewId, bomRows, includesGoodChildren);
            }
        }

        /// <summary>
        /// IVaultFileSearcher interface
        /// </summary>
        public IVaultFileSearcher VaultFileSearcher
        {
            get
            {
                return m_fileSearcher;
            }
        }

        /// <summary>
        /// The unnamed standard view is represented as a BOMRowData object.
        /// </summary>
        public BOMRowData ModelView
        {
            get
            {
                return m_unnameView;
            }
            set
            {
                m_unnameView = value;
            }
        }

        /// <summary>
        /// The structured view is represented as a BOMRowData object.
        /// </summary>
        public BOMRowData StructureView
        {
            get
            {
                return m_structureView;
            }
            set
            {
                m_structureView = value;
            }
        }

        /// <summary>
        /// The parts only view is represented as a BOMRowData object.
        /// </summary>
        public BOMRowData PartsOnlyView
        {
            get
            {
                return m_partsOnlyView;
            }
            set
            {
                m_partsOnlyView = value;
            }
        }

        /// <summary>
        /// Sets and gets the BomContext
        /// </summary>
        public BOMContext BOMContext
        {
            get
            {
                return m_pContext;
            }
            set
            {
                m_pContext = value;
            }
        }
    }
}
