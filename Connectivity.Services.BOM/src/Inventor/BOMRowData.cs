/*
 * Builds an in-memory tree of bill-of-materials rows from Inventor BOM rows, with one node for
 * each distinct component key under its parent. BuildChildBOMRows walks a row enumerator and
 * resolves each row's component definition, or the file descriptor for a suppressed row. It then
 * merges the row into the Children dictionary through UpdateChildBOMRowData, so repeated rows with
 * the same key add their quantities and instance data to one node. Nodes built for other views are
 * linked through LinkModeView to the matching node of the model-view tree, so model-view nodes
 * must already exist or the links come back null. The owning BOMData makes the keys, wraps child
 * documents and decides whether a row becomes a virtual component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataManagement.Common.Logging.Manager;
using Inventor;
using ComponentDefinition = Inventor.ComponentDefinition;

namespace Connectivity.Services.BOM.Inventor
{

    public class BOMRowData
    {
        private readonly ILogger _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region private member varibles.

        /// <summary>
        /// Child rows keyed by component key, with REFERENCE_TAG appended for reference-structure
        /// rows; the lookup ignores case, so keys differing only in letter case share one node.
        /// </summary>
        private Dictionary<string, BOMRowData> m_childrenBOMRowCollection = new Dictionary<string, BOMRowData>(StringComparer.OrdinalIgnoreCase);


        private string m_strItemNumber = string.Empty; //for driven BOM

        /// <summary>
        /// Gets one entry for every PopulateBOMRow call, so a node merged from three BOM rows holds
        /// three entries.
        /// </summary>
        private List<BOMRowInstanceData> m_instanceData = new List<BOMRowInstanceData>();
        #endregion

        #region public member varibles

        /// <summary>
        /// Suffix that keeps a reference-structure row apart from a normal row of the same
        /// component, e.g. "bracket.ipt" and "bracket.ipt(R)".
        /// </summary>
        public const string REFERENCE_TAG = "(R)";

        /// <summary>
        /// Extension checked on the keys of embedded documents in BuildChildBOMRow; a match leaves
        /// the row out of the tree.
        /// </summary>
        private const string RVT_EXT = ".rvt";

        private BOMComponentDefinition m_bomComponentDefinition;

        /// <summary>
        /// Matching node in the model-view tree; BuildChildBOMRows sets it to the node itself for
        /// the model view.
        /// </summary>
        private BOMRowData m_associateInModeView;

        /// <summary>
        /// Passed to the definition factory, so it must be set before
        /// AssignComponentDefinition(ComponentDefinition) runs.
        /// </summary>
        private bool m_forceVirtualComponent;

        /// <summary>
        /// -1 means no id assigned; ResetChildrenIds sets the whole subtree back to -1.
        /// </summary>
        private long m_id;

        /// <summary>
        /// Bit flags read and written only through GetFlag and SetFlag; Init starts it at
        /// kUndefined.
        /// </summary>
        private BOMRowDataStatus m_bomRowDataStatus;

        /// <summary>
        /// Holds only an overridden total quantity parsed in PopulateBOMRow; it stays at -1 when no
        /// override was parsed.
        /// </summary>
        private double m_quantity;

        /// <summary>
        /// Running sum of BOMRow.ItemQuantity over all rows merged into this node.
        /// </summary>
        private int m_itemQuantity;

        /// <summary>
        /// Owning BOMData; it supplies component keys, child-document wrapping and the factory
        /// passed to children.
        /// </summary>
        private BOMData m_pParent;

        /// <summary>
        /// 1-based position of the source row in its enumerator, set by the parent's
        /// BuildChildBOMRows.
        /// </summary>
        private int m_schemeOrder;
        private readonly BomComponentDefinitionFactory _componentDefinitionFactory;

        #endregion



        #region Properties

        public bool HasInstanceProperty
        {
            get
            {
                return m_instanceData.Any();
            }
        }

        public List<BOMRowInstanceData> InstanceData
        {
            get
            {
                return m_instanceData;
            }
        }
        /// <summary>
        /// Reads the same flag as IsDataGood: true once a constructor has cleared kUndefined.
        /// </summary>
        public bool IsReady2Vault
        {
            get
            {
                return !GetFlag(BOMRowDataStatus.kUndefined);
            }
        }


        public bool IsReferencedComponent
        {
            get
            {
                return GetFlag(BOMRowDataStatus.kReferencedComponent);
            }
        }

        public bool IsDataGood
        {
            get
            {
                return !GetFlag(BOMRowDataStatus.kUndefined);
            }
        }
        public bool IsQuantityOverriden
        {
            get
            {
                return GetFlag(BOMRowDataStatus.kQuantityOverriden);
            }
        }

        public int ChildrenSize
        {
            get
            {
                return m_childrenBOMRowCollection.Count;
            }
        }
        public Dictionary<string, BOMRowData> Children
        {
            get
            {
                return m_childrenBOMRowCollection;
            }
            set
            {
                m_childrenBOMRowCollection = value;
            }
        }

        public bool HasChild
        {
            get
            {
                return m_childrenBOMRowCollection.Count > 0;
            }
        }
        public long Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }
        public double Quantity
        {
            get
            {
                return m_quantity;
            }
            set
            {
                m_quantity = value;
            }
        }
        public int ItemQuantity
        {
            get
            {
                return m_itemQuantity;
            }
            set
            {
                m_itemQuantity = value;
            }
        }
        public string SchemeItemNumber
        {
            get
            {
                return m_strItemNumber;
            }
            set
            {
                m_strItemNumber = value;
            }
        }
        public int SchemeOrder
        {
            get
            {
                return m_schemeOrder;
            }
            set
            {
                m_schemeOrder = value;
            }
        }
        public BOMComponentDefinition ComponentDefinition
        {
            get
            {
                return m_bomComponentDefinition;
            }
            set
            {
                m_bomComponentDefinition = value;
            }
        }

        public BOMRowData LinkModeView
        {
            get
            {
                return m_associateInModeView;
            }
            set
            {
                m_associateInModeView = value;
            }
        }

        #endregion


        #region Constructors. Destructor     
        /// <summary>
        /// Top-level node for a document; it stays flagged kUndefined when the factory returns no
        /// definition for the document.
        /// </summary>
        public BOMRowData(IInventorBOMDocument doc, BOMData parentBomData) : this(parentBomData.ComponentDefinitionFactory)
        {
            m_pParent = parentBomData;

            AssignComponentDefinition(doc);

            if (m_bomComponentDefinition != null)
            {
                SetFlag(BOMRowDataStatus.kUndefined, false);
            }
        }

        // As virtual component
        internal BOMRowData(BOMViewEnum viewId,
            ComponentDefinition compDef,
            BOMRow bomRow,
            BomComponentDefinitionFactory componentDefinitionFactory,
            BOMData parent,
            bool asVirtualComponent = false)
            : this(componentDefinitionFactory)
        {
            m_pParent = parent;
            // Must come before AssignComponentDefinition, which passes this value to the factory.
            m_forceVirtualComponent = asVirtualComponent;
            AssignComponentDefinition(compDef);
            // Starts at 0 rather than Init's -1 because PopulateBOMRow adds the row's
            // ItemQuantity; a row with quantity 3 gives 3, not 2.
            m_itemQuantity = 0;
            // allLevels is true here, so model-view rows set the reference flag and structure, and
            // parts-only or structured rows set the item number.
            PopulateBOMRow(viewId, bomRow, true);
            SetFlag(BOMRowDataStatus.kUndefined, false);
        }

        internal BOMRowData(BOMViewEnum iViewId,
                          FileDescriptor pFileDescriptor,
                          BOMRow pBOMRow,
                          BomComponentDefinitionFactory componentDefinitionFactory,
                          BOMData parent)
            : this(componentDefinitionFactory)
        {
            m_pParent = parent;
            AssignComponentDefinition(pFileDescriptor);
            m_itemQuantity = 0;
            PopulateBOMRow(iViewId, pBOMRow, true);
            SetFlag(BOMRowDataStatus.kUndefined, false);
        }

        // common constructor 
        private BOMRowData(BomComponentDefinitionFactory componentDefinitionFactory)
        {
            // Runs before the body of the chaining constructor, so the parent and flags those
            // bodies assign are not wiped by Init.
            Init();
            _componentDefinitionFactory = componentDefinitionFactory;
        }
        /// <summary>
        /// Puts the node in its unset state: flag kUndefined and -1 for the quantities, order and
        /// id.
        /// </summary>
        private void Init()
        {
            m_bomRowDataStatus = BOMRowDataStatus.kUndefined;
            m_itemQuantity = -1;
            m_quantity = -1;
            m_schemeOrder = -1;
            m_strItemNumber = string.Empty;
            m_id = -1;
            m_bomComponentDefinition = null;
            m_associateInModeView = null;
            m_pParent = null;
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Merges each row into Children and records its position and view link. It recurses when
        /// all levels are wanted or the child is a virtual assembly; phantom assemblies recurse one
        /// level with allLevels false. A failure on one row is logged and the loop moves on to the
        /// next row.
        /// </summary>
        public void BuildChildBOMRows(BOMViewEnum viewId, BOMRowsEnumerator bomRows, bool allLevels)
        {
            if (bomRows == null)
            {
                return;
            }

            // Declared outside the loop; a row whose ComponentDefinitions getter throws has it
            // cleared, so it takes the suppressed path.
            ComponentDefinitionsEnumerator activeComponentDefinitions = null;
            int sortIdx = 0;
            foreach (BOMRow bomRow in bomRows)
            {
                try
                {
                    // Counted before any skip, so a skipped or failed row still uses up its
                    // position: the third row gets order 3 even if the second was dropped.
                    sortIdx++;

                    try
                    {
                        activeComponentDefinitions = bomRow.ComponentDefinitions;
                    }
                    catch
                    {
                        activeComponentDefinitions = null;
                        _log.Error("BOMRowData: Failed to get ComponentDefinitions");
                    }

                    BOMRowData childBOMRowData;
                    ComponentDefinition primaryDefinition = null;

                    if (activeComponentDefinitions != null)
                    {
                        BuildChildBOMRow(viewId, activeComponentDefinitions, bomRow, allLevels, out childBOMRowData, out primaryDefinition);
                    }
                    else
                    {
                        // Suppressed rows get a node only in the model view and have no primary
                        // definition, so they never get grandchildren.
                        childBOMRowData = BuildChildBOMRowSuppressed(viewId, bomRow);
                    }

                    // Rows with no usable definition, embedded Revit rows and suppressed rows in
                    // other views are left out here.
                    if (childBOMRowData == null)
                    {
                        continue;
                    }

                    childBOMRowData.SchemeOrder = sortIdx;

                    if (viewId != BOMViewEnum.MODEL_VIEW)
                    {
                        if (LinkModeView == null)
                        {
                            // Leaves the whole method, so the remaining rows of a non-model view
                            // are not built when this node has no model-view link.
                            return;
                        }
                        // Searches the whole model-view subtree by lowercased key and reference
                        // flag; it yields null when the model view has no such component.
                        BOMRowData linkModeViewData = LinkModeView.GetChildBOMRowData(childBOMRowData.ComponentDefinition.Key.ToLower(), childBOMRowData.IsReferencedComponent, true);
                        childBOMRowData.LinkModeView = linkModeViewData;
                    }
                    else
                    {
                        childBOMRowData.LinkModeView = childBOMRowData;
                    }
                    
                    // Virtual assemblies always get their contents; phantom assemblies enter the
                    // next branch with this value false, so recursion below them stops at
                    // non-virtual nodes.
                    var isGrandChildrenBuilt = allLevels || childBOMRowData.ComponentDefinition.IsVirtualAssembly;

                    if (isGrandChildrenBuilt || childBOMRowData.ComponentDefinition.IsPhantomAsm)
                    {
                        // Only assembly definitions have child rows; parts and the suppressed path
                        // (null definition) stop here.
                        AssemblyComponentDefinition assemblyComponentDefinition = primaryDefinition as AssemblyComponentDefinition;
                        if (assemblyComponentDefinition != null)
                        {
                            BuildGrandChildrenBOMRow(viewId, assemblyComponentDefinition, childBOMRowData, bomRow, isGrandChildrenBuilt);
                        }
                    }
                }
                catch (Exception)
                {
                    _log.Error("BOMRowData: Failed to build invBOMRow ");
                }
            }
        }

        /// <summary>
        /// Fills the child node from the BOM row's child rows. The release-number case instead
        /// rebuilds it from the child assembly's own model view.
        /// </summary>
        public void BuildGrandChildrenBOMRow(BOMViewEnum iViewId,
                                            AssemblyComponentDefinition pAsmCompDef,
                                            BOMRowData oChildBOMRowData,
                                            BOMRow pBOMRow,
                                            bool bAllLevels)
        {
            if (pAsmCompDef == null || pBOMRow == null)
            {
                return;
            }

            try
            {
                //
                // in Inventor 2010, iAssemblies created with design element generation enabled, have an unexpected structure.
                // they have a BOM Structure of Normal but the occurrences are Who are mostly PHANTOM and the subOccurrences that 
                // are, in fact suppressed contain all the unsuppressed contents of the IPart or IAssembly
                // As a workaround, we find the associated BOMRowData in the modelView and use that to build this grandchild BOMRowData. 
                //
                if (m_bomComponentDefinition.LastSaveReleaseNumber == 10)
                {

                    // With that release number only model-view assembly children are built; every
                    // other case adds no grandchildren.
                    if (oChildBOMRowData.ComponentDefinition.IsAssembly && iViewId == BOMViewEnum.MODEL_VIEW)
                    {
                        BuildPhantomModelViewR10(pAsmCompDef, oChildBOMRowData);
                    }
                }
                else
                {
                    // Recurses with the child node as the receiver, so the new rows land in the
                    // child's Children dictionary.
                    BOMRowsEnumerator childBOMRows = pBOMRow.ChildRows;
                    if (childBOMRows != null)
                    {
                        oChildBOMRowData.BuildChildBOMRows(iViewId, childBOMRows, bAllLevels);
                    }
                }
            }
            catch (Exception)
            {
                _log.Error("BOMRowData: Failed to BuildGrandChildrenBOMRow ");
            }
        }

        /// <summary>
        /// Builds a node from the file a suppressed row refers to; other views return null, and
        /// BuildChildBOMRows then skips the row.
        /// </summary>
        public BOMRowData BuildChildBOMRowSuppressed(BOMViewEnum iViewId, BOMRow pBOMRow)
        {
            if (iViewId != BOMViewEnum.MODEL_VIEW)
            {
                return null;
            }

            BOMRowData childBOMRowData = null;
            try
            {
                FileDescriptor thisFileDescriptor = pBOMRow.ReferencedFileDescriptor;
                if (thisFileDescriptor != null)
                {
                    UpdateChildBOMRowData(iViewId, thisFileDescriptor, pBOMRow, out childBOMRowData);
                }
            }
            catch (Exception)
            {
                _log.Error("BOMRowData: Failed to BuildChildBOMRowSuppressed ");
            }

            return childBOMRowData;
        }

        /// <summary>
        /// Returns false and a null child when the row has no primary definition, no document, no
        /// wrapped document, or is an embedded Revit document. Otherwise it merges the row into
        /// Children and also returns the primary definition so the caller can recurse into it.
        /// </summary>
        public bool BuildChildBOMRow(BOMViewEnum viewId,
                                     ComponentDefinitionsEnumerator pCompDefs,
                                     BOMRow pBOMRow,
                                     bool bAllLevels,
                                     out BOMRowData pChildBOMRowData,
                                     out ComponentDefinition pPrimaryCompDef)
        {
            try
            {
                // Re-reads the row's definitions and overwrites the argument; if the read throws,
                // the caller's value is kept.
                pCompDefs = pBOMRow.ComponentDefinitions;
            }
            catch
            {
                _log.Error("BOMRowData: Failed to get ComponentDefinitions");
            }

            pChildBOMRowData = null;

            pPrimaryCompDef = GetBOMRowCompDef(pCompDefs);

            if (pPrimaryCompDef == null)
            {
                return false;
            }

            if (pPrimaryCompDef.Document == null)
            {
                return false;
            }

            IInventorBOMDocument oBOMDocument = null;
            oBOMDocument = m_pParent.Document.WrapChildDocument(pPrimaryCompDef.Document);
            if (oBOMDocument == null)
            {
                return false;
            }

            // embedded Revit documents are skipped
            if (oBOMDocument.IsEmbeddedDocument)
            {
                // Only embedded documents whose key ends in .rvt, ignoring case, are dropped;
                // other embedded documents go on to be merged.
                var bomKey = m_pParent.GetBOMComponentKey(oBOMDocument);
                if (!string.IsNullOrEmpty(bomKey) && bomKey.EndsWith(RVT_EXT, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            // Becomes the asVirtualComponent argument, which only takes effect when a new child
            // node is created.
            bool subComponentTransformationRequired =
                m_pParent.SubComponentTransformationRequired(oBOMDocument, pPrimaryCompDef.Type);
            // Only the first occurrence is used; in views other than model and parts-only it is
            // what the child key comes from.
            var occurrence = GetBOMRowCompOccurrence(pBOMRow.ComponentOccurrences);
            UpdateChildBOMRowData(viewId, pPrimaryCompDef, occurrence, subComponentTransformationRequired, pBOMRow, out pChildBOMRowData);

            return true;
        }

        /// <summary>
        /// Finds or creates the child for a row and refreshes it from the row. The key comes from
        /// the definition in the model and parts-only views, and from the occurrence in other views
        /// when there is one. An empty key or an exception leaves childBOMRowData null.
        /// </summary>
        public void UpdateChildBOMRowData(BOMViewEnum eViewId,
                                          ComponentDefinition compDef,
                                          ComponentOccurrence compOccurrence,
                                          bool asVirtualComponent,
                                          BOMRow parentBomData,
                                          out BOMRowData childBOMRowData)
        {
            childBOMRowData = null;
            try
            {
                BOMStructureEnum eBOMStruct = BOMStruct(parentBomData);
                string strBOMRowKey = string.Empty;

                switch (eViewId)
                {
                    case BOMViewEnum.MODEL_VIEW:
                        {
                            strBOMRowKey = GetBOMRowKey(m_pParent.GetBOMComponentKey(compDef), eBOMStruct);
                            break;
                        }
                    case BOMViewEnum.PARTSONLY_VIEW:
                        {
                            strBOMRowKey = GetBOMRowKey(m_pParent.GetBOMComponentKey(compDef), eBOMStruct);
                            break;
                        }
                    default:
                        {
                            if (compOccurrence != null)
                            {
                                strBOMRowKey = GetBOMRowKey(m_pParent.GetBOMComponentKey(compOccurrence), eBOMStruct);
                            }
                            else
                            {
                                strBOMRowKey = GetBOMRowKey(m_pParent.GetBOMComponentKey(compDef), eBOMStruct);
                            }
                            break;
                        }
                }

                if (string.IsNullOrEmpty(strBOMRowKey))
                {
                    return;
                }

                BOMRowData oChildBOMRowData = null;
                // A repeat key re-populates the existing node, adding its item quantity and
                // another instance entry instead of making a duplicate.
                if (m_childrenBOMRowCollection.ContainsKey(strBOMRowKey))
                {
                    oChildBOMRowData = m_childrenBOMRowCollection[strBOMRowKey];
                    oChildBOMRowData.PopulateBOMRow(eViewId, parentBomData, true);
                }
                else
                {
                    // The new node's constructor populates it from the row, so the row is not
                    // counted twice.
                    oChildBOMRowData = new BOMRowData(eViewId, compDef, parentBomData, _componentDefinitionFactory, m_pParent, asVirtualComponent);
                    m_childrenBOMRowCollection.Add(strBOMRowKey, oChildBOMRowData);
                }

                childBOMRowData = oChildBOMRowData;
            }
            catch (Exception)
            {

                _log.Error("BOMRowData: Failed to UpdateChildBOMRowData ");
            }
        }

        /// <summary>
        /// Same merge as the definition overload but keyed from the file descriptor; used for
        /// suppressed rows.
        /// </summary>
        public void UpdateChildBOMRowData(BOMViewEnum iViewId,
                                          FileDescriptor pFileDescriptor,
                                          BOMRow pBOMRow,
                                          out BOMRowData childBOMRowData)
        {
            childBOMRowData = null;
            if (pBOMRow == null)
            {
                return;
            }
            try
            {
                BOMStructureEnum eBOMStruct = BOMStruct(pBOMRow);
                string strBOMRowKey = GetBOMRowKey(m_pParent.GetBOMComponentKey(pFileDescriptor), eBOMStruct);
                if (string.IsNullOrEmpty(strBOMRowKey))
                {
                    return;
                }

                BOMRowData oChildBOMRowData = null;
                if (m_childrenBOMRowCollection.ContainsKey(strBOMRowKey))
                {
                    oChildBOMRowData = m_childrenBOMRowCollection[strBOMRowKey];
                    oChildBOMRowData.PopulateBOMRow(iViewId, pBOMRow, true);
                }
                else
                {
                    oChildBOMRowData = new BOMRowData(iViewId, pFileDescriptor, pBOMRow, _componentDefinitionFactory, m_pParent);
                    m_childrenBOMRowCollection.Add(strBOMRowKey, oChildBOMRowData);
                }

                childBOMRowData = oChildBOMRowData;
            }
            catch (Exception)
            {

                _log.Error("BOMRowData: Failed to UpdateChildBOMRowData ");
            }
        }

        /// <summary>
        /// return child BOMData with given key that looks at children of this BOMRowData
        /// </summary>
        public BOMRowData GetChildBOMRowData(IInventorBOMDocument doc, bool bReference, bool bAllLevels)
        {
            if (doc == null)
            {
                return null;
            }

            string docKey = m_pParent.GetBOMComponentKey(doc);

            return GetChildBOMRowData(docKey, bReference, bAllLevels);
        }

        /// <summary>
        /// Normalizes the key through the parent's GetBOMComponentKey at every level and adds the
        /// reference suffix when bReference is set. It checks direct children first, then
        /// depth-first through assembly and virtual-assembly children, and returns the first match
        /// in dictionary order or null.
        /// </summary>
        public BOMRowData GetChildBOMRowData(string strBOMCompKey, bool bReference, bool bAllLevels = false)
        {
            string strBOMRowKey = GetBOMRowKey(m_pParent.GetBOMComponentKey(strBOMCompKey), bReference);
            if (!string.IsNullOrEmpty(strBOMRowKey) && m_childrenBOMRowCollection.ContainsKey(strBOMRowKey))
            {
                return m_childrenBOMRowCollection[strBOMRowKey];
            }
            if (bAllLevels)
            {
                foreach (BOMRowData oChildBOMRowData in m_childrenBOMRowCollection.Values)
                {
                    if (oChildBOMRowData.ComponentDefinition.IsAssembly || oChildBOMRowData.ComponentDefinition.IsVirtualAssembly)
                    {
                        BOMRowData grand_son = null;
                        // Passes the raw key down; each level normalizes it again.
                        grand_son = oChildBOMRowData.GetChildBOMRowData(strBOMCompKey, bReference, bAllLevels);
                        if (grand_son != null)
                        {
                            return grand_son;
                        }
                    }
                }
            }
            return null;
        }

        public void AssignComponentDefinition(IInventorBOMDocument doc)
        {
            m_bomComponentDefinition = _componentDefinitionFactory.GetComponentDefinition(doc, false);
        }

        public void AssignComponentDefinition(FileDescriptor pFileDescriptor)
        {
            m_bomComponentDefinition = _componentDefinitionFactory.GetComponentDefinition(pFileDescriptor);
        }

        public void AssignComponentDefinition(ComponentDefinition compDef)
        {
            m_bomComponentDefinition = _componentDefinitionFactory.GetComponentDefinition(compDef, m_forceVirtualComponent);
        }

        /// <summary>
        /// Changes only the given bits; e.g. with kUndefined and kQuantityOverriden set,
        /// SetFlag(kUndefined, false) leaves only kQuantityOverriden.
        /// </summary>
        public void SetFlag(BOMRowDataStatus eFlag, bool bSet)
        {
            bool flagIsSet = GetFlag(eFlag);
            if (bSet && !flagIsSet)
            {
                m_bomRowDataStatus |= eFlag;
            }
            else if (!bSet & flagIsSet)
            {
                m_bomRowDataStatus &= ~eFlag;
            }
        }

        /// <summary>
        /// True when any bit of eFlag is set in the status, so a multi-bit mask matches on a
        /// partial overlap.
        /// </summary>
        public bool GetFlag(BOMRowDataStatus eFlag)
        {
            return ((m_bomRowDataStatus & eFlag) != 0);
        }

        /// <summary>
        /// Sets -1 on every descendant but not on this node itself.
        /// </summary>
        public void ResetChildrenIds()
        {
            BOMRowData pChild = null;

            foreach (KeyValuePair<string, BOMRowData> entry in m_childrenBOMRowCollection)
            {
                pChild = entry.Value;
                if (pChild != null)
                {
                    pChild.Id = -1;
                    pChild.ResetChildrenIds();
                }
            }
        }
        #endregion


        #region Private functions

        /// <summary>
        /// Copies one BOM row into this node and adds to the row-level totals: an overridden
        /// quantity, an instance entry and the item quantity. With allLevels, model-view rows also
        /// set the reference flag and structure, and parts-only or structured rows set the item
        /// number. A null row changes nothing.
        /// </summary>
        public void PopulateBOMRow(BOMViewEnum eViewId, BOMRow BOMrow, bool allLevels)
        {
            if (BOMrow == null)
            {
                return;
            }

            // Tracks the latest row, so a later row without an override clears the flag while the
            // earlier parsed quantity stays.
            SetFlag(BOMRowDataStatus.kQuantityOverriden, BOMrow.TotalQuantityOverridden);
            if (BOMrow.TotalQuantityOverridden)
            {
                string val = BOMrow.TotalQuantity;

                // Falls back to the text before the last space: "12.5 mm" fails to parse as a
                // whole, the space is at 4, and "12.5" gives 12.5. Parsing uses the current
                // culture; text that still fails leaves the quantity unchanged.
                int nDelimPos = val.LastIndexOf(' ');

                double quantity;
                if (double.TryParse(val, out quantity))
                {
                    m_quantity = quantity;
                }
                else
                {
                    if (nDelimPos > 0)
                    {
                        String number = val.Substring(0, nDelimPos);
                        if (double.TryParse(number, out quantity))
                        {
                            m_quantity = quantity;
                        }
                    }
                }
            }

            AddInstanceData(BOMrow.OccurrencePropertySets, BOMrow.ItemQuantity);
            // Adds rather than assigns, so rows merged under one key sum up: 3 then 2 gives 5.
            m_itemQuantity += BOMrow.ItemQuantity;

            if (allLevels)
            {
                if (eViewId == BOMViewEnum.MODEL_VIEW)
                {
                    BOMStructureEnum eBOMStruct = BOMrow.BOMStructure;

                    // verify whether it's a reference component
                    if (!GetFlag(BOMRowDataStatus.kReferencedComponent))
                    {
                        // Once set, the reference flag stays set even if a later row of this node
                        // has another structure.
                        SetFlag(BOMRowDataStatus.kReferencedComponent, (BOMStructureEnum.kReferenceBOMStructure == eBOMStruct));
                    }

                    // NOTE: For BOMStructure Purchased and Reference, the customer property will always return Normal
                    if ((BOMStructureEnum.kPurchasedBOMStructure == m_bomComponentDefinition.BOMStructure) ||
                        (BOMStructureEnum.kReferenceBOMStructure == m_bomComponentDefinition.BOMStructure))
                    {
                        m_bomComponentDefinition.BOMStructure = eBOMStruct;
                    }
                }
                else if (eViewId == BOMViewEnum.PARTSONLY_VIEW || eViewId == BOMViewEnum.STRUCTURED_VIEW)
                {
                    // Each later row overwrites the item number, so the last merged row wins.
                    m_strItemNumber = BOMrow.ItemNumber;
                }
            }
        }

        /// <summary>
        /// A null row counts as normal structure, so its key gets no reference suffix.
        /// </summary>
        private BOMStructureEnum BOMStruct(BOMRow pBOMRow)
        {
            if (pBOMRow == null)
            {
                return BOMStructureEnum.kNormalBOMStructure;
            }

            return pBOMRow.BOMStructure;
        }

        private string GetBOMRowKey(string bomKey, BOMStructureEnum eBOMStruct)
        {
            return GetBOMRowKey(bomKey, eBOMStruct == BOMStructureEnum.kReferenceBOMStructure);
        }

        /// <summary>
        /// Appends the tag only for reference rows: "bolt.ipt" becomes "bolt.ipt(R)".
        /// </summary>
        private string GetBOMRowKey(string bomKey, bool bRef)
        {
            if (!bRef)
            {
                return bomKey;
            }

            return bomKey + REFERENCE_TAG;
        }

        /// <summary>
        /// Rebuilds the node's children from the assembly's own BOM with all levels; any missing
        /// link in the chain returns without building.
        /// </summary>
        private void BuildPhantomModelViewR10(AssemblyComponentDefinition asmCompDef, BOMRowData associateInModeView)
        {
            if (asmCompDef == null)
            {
                return;
            }

            global::Inventor.BOM pChildBom = asmCompDef.BOM;
            if (pChildBom == null)
            {
                return;
            }

            BOMViews pBOMViews = pChildBom.BOMViews;
            if (pBOMViews == null)
            {
                return;
            }

            if (pBOMViews.Count < 1)
            {
                return;
            }

            // Inventor collections are 1-based, so this is the first view, which is used as the
            // model view.
            BOMView pModelView = pBOMViews[1];
            if (pModelView == null)
            {
                return;
            }

            BOMRowsEnumerator pBOMRows = pModelView.BOMRows;
            if (pBOMRows == null)
            {
                return;
            }

            associateInModeView.BuildChildBOMRows(BOMViewEnum.MODEL_VIEW, pBOMRows, true);
        }

        /// <summary>
        /// Picks the primary definition: the first one if it is virtual, else the first virtual one
        /// among the rest, else the first one. A null first entry or an empty enumerator gives
        /// null; an exception is logged and whatever was found so far is returned.
        /// </summary>
        private ComponentDefinition GetBOMRowCompDef(ComponentDefinitionsEnumerator compDefs)
        {
            ComponentDefinition oCompDef = null;
            if (compDefs == null)
            {
                return null;
            }

            try
            {
                int nCount = compDefs.Count;
                if (nCount < 1)
                {
                    return oCompDef;
                }

                if (0 < nCount)
                {
                    oCompDef = compDefs[1];
                    if (oCompDef == null)
                    {
                        return oCompDef;
                    }
                    // The actual definition for phantoms can be obtained from 
                    // the next definition on the BOMRow. The first definition is
                    // pointing to the assembly file and not the phantom.
                    if (oCompDef != null && (ObjectTypeEnum.kVirtualComponentDefinitionObject == oCompDef.Type))
                    {
                        return oCompDef;
                    }
                }

                // This is an exceptional case where the first definition doesnt define 
                // the phantom. So extract the actual definition here.
                foreach (ComponentDefinition pCompDef in compDefs.Cast<ComponentDefinition>().Skip(1).ToArray())
                {
                    // Skip the NULL pointers
                    if ((pCompDef != null) && (ObjectTypeEnum.kVirtualComponentDefinitionObject == pCompDef.Type))
                    {
                        oCompDef = pCompDef;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                _log.Error("BOMRowData: Failed to get ComponentDefinition from ComponentDefinitionsEnumerator");
            }

            // Still the first definition when no virtual definition was found after it.
            return oCompDef;
        }

        /// <summary>
        /// Returns the first occurrence, or null when there are none or reading them throws.
        /// </summary>
        private ComponentOccurrence GetBOMRowCompOccurrence(ComponentOccurrencesEnumerator compOccurrences)
        {
            ComponentOccurrence oCompOccurrence = null;
            if (compOccurrences == null)
            {
                return null;
            }

            try
            {
                if (compOccurrences.Count < 1)
                {
                    return null;
                }
                oCompOccurrence = compOccurrences[1];
            }
            catch (Exception)
            {
                _log.Error("BOMRowData: Failed to get ComponentDefinition from ComponentDefinitionsEnumerator");
            }

            return oCompOccurrence;
        }

        /// <summary>
        /// Records one instance entry for each populated row, holding the row's item quantity and
        /// the properties of its user-defined or instant property sets.
        /// </summary>
        private void AddInstanceData(PropertySets propertySets, int quantity)
        {
            BOMRowInstanceData oBOMInstanceData = new BOMRowInstanceData { Quantity = quantity };

            if (propertySets != null)

            {
                foreach (PropertySet propertySet in propertySets)
                {
                    // Compares parsed Guid values, so letter case in the internal name does not
                    // matter; a name that is not a GUID makes Guid.Parse throw, and the caller's
                    // exception handler ends the population there.
                    if ((new Guid(PropertySetIds.FMTID_UserDefinedProperties_RegGUID) == Guid.Parse(propertySet.InternalName)) ||
                        (new Guid(PropertySetIds.FMTID_InstantProperties_RegGUID) == Guid.Parse(propertySet.InternalName)))
                    {
                        AddInstanceCompDefInfos(propertySet, oBOMInstanceData.InstanceProperties);
                    }
                }
            }


            m_instanceData.Add(oBOMInstanceData);
        }

        /// <summary>
        /// Adds one instance-property entry for each property value returned for the set.
        /// </summary>
        private void AddInstanceCompDefInfos(PropertySet propertySet, List<ComponentDefinitionInfo> bomInstanceData)
        {
            var properties = GenericInventorBOMUtil.GetPropertiesValues(propertySet);

            foreach (var (_,propName, propValue) in properties)
            {
                // No separate display name is available here, so the property name serves as both.
                var displayName = propName;
                var compDefInfo = new ComponentDefinitionInfo(PropertySetIdEnum.enumInstanceProperties, propName, displayName, propValue);
                bomInstanceData.Add(compDefInfo);
            }
        }

        #endregion
    }
}
