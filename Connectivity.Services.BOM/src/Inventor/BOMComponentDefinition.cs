/*
 * Builds a read-only record of one Inventor component for BOM generation: its type, key, names,
 * BOM structure, base quantity and unit, and a list of property values. Each of the three
 * constructors resets the fields through Init and then fills them from one source: a wrapped
 * Inventor document, a file descriptor, or a virtual component definition. On the document paths
 * PopulateDoc must run before PopulateCompDef, because the saved release that PopulateDoc records
 * decides whether structure and quantity are read at all. Property values reach one shared list
 * through the AddCompDefInfo overloads, which all end in per-set lists of property ids. A
 * constructor that throws leaves the type undefined, and IsDataGood then reports false.
 */
using System;
using System.Collections.Generic;
namespace Connectivity.Services.BOM.Inventor
{
    using global::Inventor;

    using Connectivity.Services.BOM.Applications.Inventor;

    using DataManagement.Common.Logging.Manager;

    using System.Linq;

    /// <summary>
    /// BOMComponentDefinition class implements BOMComponentHelper pseudo-interface (non-COM) for use by BOMDocument.
    /// Provides read-only access to data about a single Inventor component (part or subassembly) for BOM gen
    /// </summary>
    public class BOMComponentDefinition
    {
        private readonly ILogger _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Identifies the Inventor model state that is the active representation or view of an Inventor model document (part or assembly) at the time of BOM processing.
        /// Value is null if model state processing is not required or indeterminate.
        /// </summary>
        public Applications.Inventor.BOMModelState ModelState { get; set; }

        /// <summary>
        /// Flags whether the model state of component is the Master state of its Inventor component document.
        /// </summary>
        public bool IsMasterModelState { get; set; }

        string m_key;                       //!< Inventor DisplayName of component -- Inventor component identifier
        BOMComponentType m_componentType;   //!< Type of component: part or subassembly
        string m_internalName;              //!< Inventor InternalName of component document
        string m_displayName;               //!< User-friendly display name of component as it appears in the Inventor browser
        /// <summary>
        /// Init sets this to "Each"; only a units-type BOM quantity replaces it with the
        /// component's own base units.
        /// </summary>
        string m_baseUOM;                   //!< Unit of measure used for the quantity of the Inventor component in an assembly
        bool m_isVirtualAssembly;  //!< Indicates if component is a virtual assembly or a full fledged one
        bool m_forceVirtualComponent;          //!< Forced to behave as a virtual component
        /// <summary>
        /// Starts at 1; PopulateCompDef sets it to -1 when the definition has no BOMQuantity, and
        /// to 1 for count-type quantities.
        /// </summary>
        double m_baseQuantity;              //!< Quantity of the Inventor component in an assembly
        BOMData m_pBOMData;                 //!< Pointer to the parent BOM instance
        global::Inventor.UnitsOfMeasure m_pUOM;	   //!< Pointer to the Inventor UnitsOfMeasure associated with the component Document
        BOMStructureEnum m_BOMStructure;    //!< Inventor BOMStructure value, i.e. phantom, normal...
        /// <summary>
        /// Stays -1 until a caller assigns it through Id.
        /// </summary>
        long m_id;                          //!< FDM identifier
        /// <summary>
        /// Append-only: entries from every property-set source read for this component build up
        /// here, and nothing removes duplicates.
        /// </summary>
        List<ComponentDefinitionInfo> m_componentDefInfoArray;	//!< Array of component info samples typically used to flag special attributes of the top level assembly.
        /// <summary>
        /// Stays 0 until PopulateDoc reads the document's saved version; PopulateCompDef reads
        /// nothing while it is below 10.
        /// </summary>
        int m_savedAtInventorRelease;       //!< Get the major release number of the last Inventor product version the document was saved to.
        long m_fileIterationId;             //!< File iteration Id associated with this document

        /// @brief Constructor
        public BOMComponentDefinition(
            BOMData pBOM,
            IInventorBOMDocument document,
            bool forceVirtualComponent = false)
        {
            // Any exception from Init through PopulatePartAsm is caught and only resets the type
            // to undefined, so IsDataGood turns false while fields filled before the failure keep
            // their values.
            try
            {
                Init(pBOM);
                // Assigned after Init, because Init resets it to false and PopulateDoc reads it
                // for its internal-name fallback.
                m_forceVirtualComponent = forceVirtualComponent;
                PopulateDoc(document);

                DocumentTypeEnum docType = document.DocumentType;
                // A forced component is typed virtual whatever its document kind; an assembly
                // document also raises the virtual-assembly flag.
                if (forceVirtualComponent)
                {
                    m_componentType = BOMComponentType.enumVirtualComponent;
                    if (DocumentTypeEnum.kAssemblyDocumentObject == docType)
                    {
                        SetVirtualAssembly(true);
                    }
                }
                else
                {
                    // Document types other than assembly and part leave the type undefined, so
                    // PopulatePartAsm does nothing and IsDataGood is false.
                    if (DocumentTypeEnum.kAssemblyDocumentObject == docType)
                    {
                        m_componentType = BOMComponentType.enumAssembly;
                    }
                    else if (DocumentTypeEnum.kPartDocumentObject == docType)
                    {
                        m_componentType = BOMComponentType.enumPart;
                    }
                }
                // Passing null makes PopulatePartAsm use the document's own component definition.
                PopulatePartAsm(document, null);
            }
            catch (Exception)
            {
                _log.Error("BOMComponentDefinition: Failed to create BOM Component");
                m_componentType = BOMComponentType.enumUndefined;
                return;
            }
        }
        
        /// @brief Constructor
        public BOMComponentDefinition(BOMData pBOM, FileDescriptor pFileDescriptor)
        {
            // Only the descriptor is read on this path, so the display name stays empty and
            // quantity, unit and structure keep their Init defaults.
            try
            {
                Init(pBOM);
                m_key = GenericInventorBOMUtil.GenBOMComponentKey(pFileDescriptor);
                m_internalName = pFileDescriptor.ReferencedFileInternalName;

                // The descriptor's ReferencedFileType tells native from OLE content only; the kind of
                // file is read from its extension.
                string extension = System.IO.Path.GetExtension(pFileDescriptor.FullFileName).ToLowerInvariant();
                // The lowercased extension picks the type: "Bolt.IPT" gives ".ipt" and a part,
                // ".iam" gives an assembly, and any other extension leaves the type undefined. A
                // null file name makes ToLowerInvariant throw, which the catch turns into an
                // undefined type.
                FileTypeEnum fileType = extension == ".iam" ? FileTypeEnum.kAssemblyFileType
                    : extension == ".ipt" ? FileTypeEnum.kPartFileType : FileTypeEnum.kUnknownFileType;
                if (FileTypeEnum.kAssemblyFileType == fileType)
                {
                    m_componentType = BOMComponentType.enumAssembly;
                }
                else if (FileTypeEnum.kPartFileType == fileType)
                {
                    m_componentType = BOMComponentType.enumPart;
                }
            }
            catch
            {
                _log.Error("BOMComponentDefinition: Failed to create BOM Component");
                m_componentType = BOMComponentType.enumUndefined;
                return;
            }
        }

        /// @brief Constructor
        public BOMComponentDefinition(BOMData pBOM, VirtualComponentDefinition virtualCompDef)
        {
            try
            {
                Init(pBOM);

                // Set before PopulateVirtual, so even when PopulateVirtual returns early the type
                // stays virtual and IsDataGood is true.
                m_componentType = BOMComponentType.enumVirtualComponent;
                PopulateVirtual(virtualCompDef);

            }
            catch
            {
                _log.Error("BOMComponentDefinition: Failed to create BOM Component");
                m_componentType = BOMComponentType.enumUndefined;
                return;
            }
        }

        /// Initialize the Component
        private void Init(BOMData pBOM)
        {
            // Sets the defaults every constructor builds on; m_key and m_isVirtualAssembly are not
            // touched here.
            m_pBOMData = pBOM;
            m_fileIterationId = -1;
            m_internalName = string.Empty;
            m_displayName = string.Empty;
            m_componentType = BOMComponentType.enumUndefined;
            // "Each" with a quantity of 1 is what components report when their quantity is never
            // read, for example files saved before release 10 or iPart and iAssembly factories.
            m_baseUOM = "Each";
            m_baseQuantity = 1;

            m_pUOM = null;
            m_id = -1;
            m_BOMStructure = BOMStructureEnum.kNormalBOMStructure;
            m_savedAtInventorRelease = 0;
            m_forceVirtualComponent = false;
            m_componentDefInfoArray = new List<ComponentDefinitionInfo>();
        }

        /// @brief Populate path
        private void PopulatePartAsm(
            IInventorBOMDocument document,
            ComponentDefinition pCompDef)
        {
            // Falls back to the document's own definition when none is passed, which is always the
            // case from the document constructor.
            ComponentDefinition pThisCompDef = pCompDef ?? document.InventorComponentDefinition;

            // Components of undefined type that are not forced get no definition data and no
            // properties.
            if (IsAssembly || IsPart || m_forceVirtualComponent)
            {
                if (pThisCompDef != null)
                {
                    PopulateCompDef(pThisCompDef);

                    // Only a model state that the document references is recorded; otherwise
                    // ModelState and IsMasterModelState keep their previous values.
                    var modelState = GenericInventorBOMUtil.GetReferencedModelStateFromDocument(document.UnwrappedDocument);
                    if (modelState != null)
                    {
                        var referencedModelState = new Applications.Inventor.BOMModelState()
                        {
                            ModelState = modelState,
                            InternalName = GenericInventorBOMUtil.GetModelStateInternalName(modelState),
                            IsMaster = modelState != null && modelState.ModelStateType == ModelStateTypeEnum.kMasterModelState,
                        };

                        ModelState = referencedModelState;
                        if (ModelState != null)
                        {
                            IsMasterModelState = ModelState.IsMaster;
                        }
                    }
                }

                // Runs even when no component definition was found, so properties are still
                // gathered for part, assembly and forced documents.
                AddCompDefInfo(document);
            }
        }
        /// @brief Set the Virtual Assembly
        private void SetVirtualAssembly(bool isAssembly)
        {
            m_isVirtualAssembly = isAssembly;
        }

        /// @brief Populate the Virtual Component
        private void PopulateVirtual(VirtualComponentDefinition virtualCompDef)
        {
            // A null definition or a definition without a document leaves only the virtual type
            // that the constructor set.
            if (virtualCompDef == null)
            {
                return;
            }
            // get pointed to document
            object doc = virtualCompDef.Document;
            if (doc == null)
            {
                return;
            }

            // Wrapping goes through the BOM's top document, and PopulateDoc fills key, names,
            // units and saved release from the wrapped child.
            IInventorBOMDocument document = m_pBOMData.Document.WrapChildDocument(doc);
            if (document != null)
            {
                PopulateDoc(document);
            }

            // The property-set id replaces any internal name that PopulateDoc set.
            m_internalName = virtualCompDef._PropertySetsId;
            // The key becomes the lowercased document name followed by the lowercased property-set
            // id, so virtual components that share a document are told apart by their ids; if no
            // document was wrapped, m_key is still null and the concatenation yields just the id.
            m_key += m_internalName;
            m_key = m_key.ToLower();

            // Read directly here; PopulateCompDef below can overwrite it only when the saved
            // release is 10 or higher.
            m_BOMStructure = virtualCompDef.BOMStructure;

            // When the cast succeeds, quantity and unit are read the same way as for parts and
            // assemblies.
            ComponentDefinition compDef = virtualCompDef as ComponentDefinition;
            if (compDef != null)
            {
                PopulateCompDef(compDef);
            }

            // Get extended attribution for virtual component
            if (!InventorBOMFactoryConfig.SkipPropertiesFromExternalDoc)
            {
                AddCompDefInfo(virtualCompDef);
            }
            else if (document.IsInternal)
            {
                AddCompDefInfo(virtualCompDef);
            }

            try
            {
                // If DisplayName throws, the key is used as the display name.
                m_displayName = virtualCompDef.DisplayName;
            }
            catch
            {
                _log.Warn("BOMComponentDefinition: Failed to get DisplayName from Inventor Document");
                m_displayName = m_key;
            }
        }
        /// @brief Helper to populate Document assoc. with Comp Def
        private void PopulateDoc(IInventorBOMDocument document)
        {
            if (document == null)
            {
                return;
            }

            // Store cache document intenal name used in  IAM & simple parts
            // Irrespective of model states.
            if (document.IsEmbeddedDocument == false) 
            {
                m_internalName = document.InternalName;
            }
            else
            {
                // For an embedded document the full file name comes from the BOM context, looked
                // up by the unwrapped document object, and is turned into a reference object id.
                BOMContext pContext = m_pBOMData == null ? null : m_pBOMData.AcquireContext();
                if (pContext != null)
                {
                    string strFileFullName = pContext[document];
                    if (!string.IsNullOrEmpty(strFileFullName))
                    {
                        try
                        {
                            // A failure here is swallowed and the internal name keeps its earlier
                            // value, which is empty right after Init.
                            m_internalName = BOMData.FileReferenceObjectId(strFileFullName);
                        }
                        catch
                        {
                        }
                    }        	
                }
            }

            // Forced virtual components still lacking an internal name fall back to the document's
            // internal name, lowercased.
            if (m_forceVirtualComponent && string.IsNullOrEmpty(m_internalName))
            {
                m_internalName = document.InternalName.ToLower();
            }

            // Keys are lowercased so lookups ignore case.
            m_key = document.FullDocumentName.ToLower();
            m_displayName = document.DisplayName;

            // Strips the file extension from the display name without regard to case: file
            // "c:\parts\bracket.ipt" gives ".ipt", display name "Bracket.IPT" ends with it, and
            // the substring up to its last index leaves "Bracket". A name without the extension is
            // kept as is.
            string ext = System.IO.Path.GetExtension(document.FullFileName.ToLower());
            if (!string.IsNullOrEmpty(ext))
            {
                if (m_displayName.ToLower().EndsWith(ext))
                {
                    m_displayName = m_displayName.Substring(0, m_displayName.ToLower().LastIndexOf(ext));
                }
            }

            // Kept for the unit conversion in PopulateCompDef.
            m_pUOM = document.UnitsOfMeasure;
            // Only the major part of the saved version is kept, and PopulateCompDef compares it
            // with 10.
            m_savedAtInventorRelease = document.SoftwareVersionSaved.Major;
        }
        /// @brief Populate Comp Def for Part, Sub-Assy or Virtual Component
        private void PopulateCompDef(ComponentDefinition compDef)
        {
            // Relies on PopulateDoc having set the release first; a virtual component whose
            // document was not wrapped still has release 0 and returns here, keeping the default
            // structure, quantity and unit.
            if (10 > LastSaveReleaseNumber) // BOM Structure, BOM Quantity not available prior to Inventor 10
            {
                return;
            }

            IInventorBOMDocument forcedVCDoc = null;
            if (m_forceVirtualComponent)
            {
                // For forced virtual components this re-reads document attributes from the
                // definition's own document before structure and quantity are taken.
                forcedVCDoc = PopulateDocForTransformedVirtualComponent(compDef);
            }

            m_BOMStructure = compDef.BOMStructure;

            // iPart and iAssembly factories are detected only when the type matches the
            // definition's class; forced virtual components are neither part nor assembly here, so
            // they are never treated as factories.
            bool bProxy = false;
            if (IsPart)
            {
                PartComponentDefinition pComponentDefinition = compDef as PartComponentDefinition;
                if (pComponentDefinition != null)
                {
                    bProxy = pComponentDefinition.IsiPartFactory;
                }
            }
            else if (IsAssembly)
            {
                AssemblyComponentDefinition pComponentDefinition = compDef as AssemblyComponentDefinition;
                if (pComponentDefinition != null)
                {
                    bProxy = pComponentDefinition.IsiAssemblyFactory;
                }
            }

            if (bProxy)
            {
                return; // Do not populate quantity info for iPart/iAssy Factory (TOP06666393)
            }
            BOMQuantityTypeEnum nBOMQuantityType = default(BOMQuantityTypeEnum);

            // A null BOMQuantity gives -1, which skips everything below and leaves the unit at its
            // current value.
            m_baseQuantity = compDef.BOMQuantity?.GetEvaluatedBaseQuantity(out nBOMQuantityType) ?? -1;

            if (m_baseQuantity != -1)
            {
                // Count-type quantities always report 1 "Each", whatever the evaluated base
                // quantity was.
                if (nBOMQuantityType == BOMQuantityTypeEnum.kCountBOMQuantityType)
                {
                    m_baseUOM = "Each";
                    m_baseQuantity = 1;
                }
                else if (nBOMQuantityType == BOMQuantityTypeEnum.kUnitsBOMQuantityType)
                {
                    // Units-type quantities use the definition's base units as the unit.
                    m_baseUOM = compDef.BOMQuantity.BaseUnits;

                    // Evaluates the unit-quantity expression in base units and converts the result
                    // from the expression's database units to the base units; if any step throws,
                    // the evaluated base quantity from above is kept and a warning is logged.
                    try
                    {
                        string UOM = string.Empty;
                        UOM = compDef.BOMQuantity.UnitQuantity;
                        double dExprValue = m_pUOM._GetValueFromExpression(UOM, m_baseUOM);
                        string databaseUnits = m_pUOM.GetDatabaseUnitsFromExpression(UOM, m_baseUOM);

                        m_baseQuantity = m_pUOM.ConvertUnits(dExprValue, databaseUnits, m_baseUOM);
                    }
                    catch
                    {
                        _log.Warn("BOMComponentDefinition: Failed to extract UOM info");
                    }
                }
            }

            // Copy Properties of transformed Virtual Component Doc to ComponentDefinition
            if (m_forceVirtualComponent && forcedVCDoc != null)
            {
                CopyPropsForTransformedVirtualComponent(forcedVCDoc);
            }
        }

        /// @brief Copy Properties of transformed VC Doc to its ComponentDefinition. Currently it doesn't copy over UOM info.
        private void CopyPropsForTransformedVirtualComponent(IInventorBOMDocument pForcedVCDoc)
        {
            // Only forced virtual components get the copied properties, and unlike AddCompDefInfo
            // for documents there is no internal-document check here.
            if ((pForcedVCDoc == null) || (m_forceVirtualComponent == false))
            {
                return;
            }

            PropertySets pPropSets = null;
            pPropSets = pForcedVCDoc.PropertySets;
            if (pPropSets == null)
            {
                return;
            }

            // Get extended attribution for virtual component
            AddCompDefInfo(pPropSets);

            // Falls back to the key when the forced document's DisplayName throws.
            try
            {
                m_displayName = pForcedVCDoc.DisplayName;
            }
            catch
            {
                _log.Warn("BOMComponentDefinition: Failed to get DisplayName from Inventor Document");
                m_displayName = m_key;
            }
        }

        /// @brief Populate Document for the Transformed Virtual Component
        private IInventorBOMDocument PopulateDocForTransformedVirtualComponent(ComponentDefinition pCompDef)
        {
            if ((pCompDef == null) || (m_forceVirtualComponent == false))
            {
                return null;
            }

            // get pointed to document
            object pDoc = pCompDef.Document;
            if (pDoc == null)
            {
                return null;
            }

            // The wrapped child is passed to PopulateDoc without a null check.
            var document = m_pBOMData.Document.WrapChildDocument(pDoc);
            PopulateDoc(document); // Try getting some document key attributes from its BOM-VC doc. This may override some of the attributes set by PopulateDoc() earlier

            // Use InternalName to locate all ComponentDefinitionInfo for a Component
            m_internalName = document.InternalName.ToLower();

            // Returned so PopulateCompDef can copy this document's properties at its end.
            return document;
        }
        /// @brief Add component info to component definition
        void AddCompDefInfo(IInventorBOMDocument document)
        {
            if (document != null)
            {
                // With SkipPropertiesFromExternalDoc set, documents not marked internal contribute
                // no properties.
                if (
                    InventorBOMFactoryConfig.SkipPropertiesFromExternalDoc &&
                    document.IsInternal == false)
                {
                    return;
                }
                PropertySets pPropSets = document.PropertySets;
                if (pPropSets != null)
                {
                    AddCompDefInfo(pPropSets);
                }
            }
        }
        /// @brief add component info to component definition
        void AddCompDefInfo(VirtualComponentDefinition virtualCompDef)
        {
            if (virtualCompDef != null)
            {
                PropertySets pPropSets = null;
                pPropSets = virtualCompDef.PropertySets;
                if (pPropSets != null)
                {
                    AddCompDefInfo(pPropSets);
                }
            }
        }

        /// @brief Add component info to component definition
        void AddCompDefInfo(PropertySets propertySets)
        {
            // Each known set is read through a fixed list of property ids; a set missing from the
            // collection is skipped.
            PropertySet pPropSet = propertySets["F29F85E0-4FF9-1068-AB91-08002B27B3D9"];
            if (pPropSet != null)
            {
                var propertyInfos = new List<PropertyInfo>
                {
                    new PropertyInfo(PropertySetIdEnum.enumSummaryInformation, 4, "Author", "4", false),
                    new PropertyInfo(PropertySetIdEnum.enumSummaryInformation, 6, "Comments", "6", false),
                    new PropertyInfo(PropertySetIdEnum.enumSummaryInformation, 5, "KeyWords", "5", false),
                    new PropertyInfo(PropertySetIdEnum.enumSummaryInformation, 9, "Revision", "9", false),
                    new PropertyInfo(PropertySetIdEnum.enumSummaryInformation, 3, "Subject", "3", false),
                    new PropertyInfo(PropertySetIdEnum.enumSummaryInformation, 2, "Title", "2", false),
                };

                AddCompDefInfo(pPropSet, propertyInfos);
            }

            pPropSet = propertySets["D5CDD502-2E9C-101B-9397-08002B2CF9AE"];
            if (pPropSet != null)
            {
                var propertyInfos = new List<PropertyInfo>
                {
                    new PropertyInfo(PropertySetIdEnum.enumDocumentSummaryInformation, 2, "Category", "2", false),
                    new PropertyInfo(PropertySetIdEnum.enumDocumentSummaryInformation, 15, "Company", "15", false),
                    new PropertyInfo(PropertySetIdEnum.enumDocumentSummaryInformation, 14, "Manager", "14", false),
                };

                AddCompDefInfo(pPropSet, propertyInfos);
            }

            // The design-tracking list is read the same way but is longer.
            pPropSet = propertySets["32853F0F-3444-11d1-9E93-0060B03C1CA6"];
            if (pPropSet != null)
            {
                List<PropertyInfo> propertyInfos = new List<PropertyInfo>();
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    43, "Authority", "43", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    9, "Cost Center", "9", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    4, "Creation Time", "4", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    29, "Description", "29", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    41, "Designer", "41", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    42, "Engineer", "42", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    36, "Cost", "36", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    5, "Part Number", "5", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    7, "Project", "7", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    30, "Vendor", "30", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    10, "Checked By", "10", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    11, "Date Checked", "11", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    40, "Design Status", "40", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    12, "Engr Approved By", "12", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    13, "Engr Date Approved", "13", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    34, "Mfg Approved By", "34", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    35, "Mfg Date Approved", "35", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    17, "User Status", "17", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    20, "Material", "20", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    23, "Catalog Web Link", "23", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    55, "Stock Number", "55", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    31, "Document SubType", "31", false));
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    32, "Document SubType Name", "32", false));
                // Reuses id 5 of Part Number under the id name "EquivalenceValue" and allows empty
                // values, so the part number is recorded a second time; AllowEmpty is honoured
                // only by AddMultipleCompDefInfos.
                propertyInfos.Add(new PropertyInfo(PropertySetIdEnum.enumDesignTrackingProperties,
                    5, "EquivalenceValue", "EquivalenceValue", true));
                
                AddCompDefInfo(pPropSet, propertyInfos);
            }

            pPropSet = propertySets["D5CDD505-2E9C-101B-9397-08002B2CF9AE"]; // enumUserDefined
            if (pPropSet != null)
            {
                // Inventor collections are 1-based; every user-defined property is added with its
                // name as both id name and display name and with no validity check.
                int nCount = pPropSet.Count;
                for (int i = 1; i <= nCount; ++i)
                {
                    var pProperty = pPropSet[i];
                    m_componentDefInfoArray.Add(new ComponentDefinitionInfo(
                        PropertySetIdEnum.enumUserDefinedProperties, pProperty.Name, pProperty.Name, pProperty.Value));
                }
            }

            // The content flag is true whenever the set lookup does not throw and false when it
            // does; the returned set itself is not examined.
            try
            {
                pPropSet = propertySets["B9600981-DEE8-4547-8D7C-E525B3A1727A"]; //enumContentLibraryComponentProperties
                m_componentDefInfoArray.Add(new ComponentDefinitionInfo(
                    PropertySetIdEnum.enumContentLibraryComponentProperties, "Is Content", "Content Center File", true));
            }
            catch
            {
                m_componentDefInfoArray.Add(new ComponentDefinitionInfo(
                    PropertySetIdEnum.enumContentLibraryComponentProperties, "Is Content", "Content Center File", false));
            }
        }

        /// @brief Add component info.
        void AddCompDefInfo(
            PropertySet propertySet,
            PropertySetIdEnum propertySetId,
            int propertyId,
            string propertyDisplayName,
            string propertyIdName)
        {
            // A property is stored only when its value passes IsPropertyValueValid.
            object propertyValue = GetPropertyValue(propertySet, propertyId);

            if (IsPropertyValueValid(propertyValue))
            {
                m_componentDefInfoArray.Add(new ComponentDefinitionInfo(
                    propertySetId, propertyIdName, propertyDisplayName, propertyValue));
            }
        }

        /// @brief Add component info.
        void AddCompDefInfo(PropertySet propertySet, List<PropertyInfo> propertyInfos)
        {
            // A configuration switch chooses between one batch read of the set and one lookup per
            // property id.
            if (InventorBOMFactoryConfig.UsingGetPropertyInfo)
            {
                AddMultipleCompDefInfos(propertySet, propertyInfos);
            }
            else
            {
                AddSingleCompDefInfo(propertySet, propertyInfos);
            }
        }

        /// <summary>
        /// Looks up each listed id on its own; an exception from a lookup is not caught here.
        /// </summary>
        void AddSingleCompDefInfo(PropertySet propertySet, List<PropertyInfo> propertyInfos)
        {
            foreach (var propertyInfo in propertyInfos)
            {
                AddCompDefInfo(
                    propertySet,
                    propertyInfo.SetId,
                    propertyInfo.Id,
                    propertyInfo.DisplayName,
                    propertyInfo.IdName);
            }
        }

        /// <summary>
        /// Reads every value in the set once and matches the wanted ids against that result.
        /// </summary>
        void AddMultipleCompDefInfos(PropertySet propertySet, List<PropertyInfo> propertyInfos)
        {
            // Each tuple's Item1 is matched against PropertyInfo.Id and Item3 is taken as the
            // value; ToDictionary throws on a repeated Item1, so ids in the set must be unique.
            var propertiesValues = GenericInventorBOMUtil.GetPropertiesValues(propertySet);
            var propertiesIndex = propertiesValues
                .Select((value, index) => new { value, index })
                .ToDictionary(pair => pair.value.Item1, pair => pair.index);

            foreach (var propertyInfo in propertyInfos)
            {
                // Ids absent from the set are skipped without an entry.
                if (propertiesIndex.ContainsKey(propertyInfo.Id))
                {
                    int propertyIndex = propertiesIndex[propertyInfo.Id];
                    var propertyValue = propertiesValues[propertyIndex];
                    object value = propertyValue.Item3;

                    // For AllowEmpty entries a null value becomes an empty string, so the entry is
                    // still recorded.
                    if (propertyInfo.AllowEmpty && value == null)
                    {
                        value = string.Empty; 
                    }

                    // AllowEmpty entries are kept even when their value holds control characters
                    // that the validity check rejects.
                    if (IsPropertyValueValid(value) || propertyInfo.AllowEmpty)
                    {
                        m_componentDefInfoArray.Add(new ComponentDefinitionInfo(
                            propertyInfo.SetId, propertyInfo.IdName, propertyInfo.DisplayName, value));
                    }
                }
            }
        }

        /// <summary>
        /// Null and empty strings are invalid, and non-string values such as numbers or dates are
        /// always valid.
        /// </summary>
        bool IsPropertyValueValid(object propertyValue)
        {
            bool retVal = true;

            if (null == propertyValue)
            {
                retVal = false;
            }
            else
            {
                string propertyValueStr = propertyValue as string;
                if (propertyValueStr != null)
                {
                    if (string.IsNullOrEmpty(propertyValueStr))
                    {
                        retVal = false;
                    }
                    else
                    {
                        int length = propertyValueStr.Length;
                        for (int i = 0; i < length; ++i)
                        {
                            int convertedVal = Convert.ToInt32(propertyValueStr[i]);
                            if (0 < convertedVal && 9 > convertedVal)
                            {
                                retVal = false;
                                break;
                            }
                            else if (10 < convertedVal && 13 > convertedVal)
                            {
                                retVal = false;
                                break;
                            }
                            else if (13 < convertedVal && 32 > convertedVal)
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Get the value of the indicated propertyId from the propertySet.
        /// </summary>
        /// <param name="propertySet">the propertySet</param>
        /// <param name="propertyId">the byId </param>
        /// <returns>the value of the indicated propertyId from the propertySet</returns>
        private object GetPropertyValue(PropertySet propertySet, int propertyId)
        {
            // Looks the property up by its numeric id and returns its Value.
            return propertySet.get_ItemByPropId(propertyId).Value;
        }

        /// <summary>
        /// Linear search over the 1-based collection for the first state whose name matches exactly
        /// and case-sensitively; returns null when none does.
        /// </summary>
        private global::Inventor.ModelState GetModelStateByName(global::Inventor.ModelStates modelStates, string modelStateName)
        {
            for (int j = 1; j <= modelStates.Count; j++)
            {
                if (modelStates[j].Name == modelStateName)
                {
                    return modelStates[j];
                }
            }

            return null;
        }

        /// @brief Get the SavedAt release number
        public int LastSaveReleaseNumber
        {
            // Stays 0 until PopulateDoc reads a document, so file-descriptor components always
            // report 0.
            get { return m_savedAtInventorRelease; }
        }

        /// @brief Query for subassembly 
        public bool IsAssembly
        {
            get { return m_componentType == BOMComponentType.enumAssembly; }
        }

        /// @brief Query for part
        public bool IsPart
        {
            get { return m_componentType == BOMComponentType.enumPart; }
        }

        /// @brief Query for Virtual part or assembly
        public bool IsVirtualComponent
        {
            get { return m_componentType == BOMComponentType.enumVirtualComponent; }
        }

        /// @brief Get is Virtual assembly
        public bool IsVirtualAssembly
        {
            // True only for forced virtual components built from an assembly document.
            get { return m_isVirtualAssembly; }
        }

        /// @brief Query for phantom assembly
        public bool IsPhantomAsm
        {
            // Only assemblies count; a part with phantom structure returns false.
            get { return (IsAssembly && BOMStructureEnum.kPhantomBOMStructure == BOMStructure); }
        }
        /// @brief Sets the fileIteration Id
        public long FileIterationId
        {
            get { return m_fileIterationId; }
            set { m_fileIterationId = value; }
        }
        /// @brief Sets and Gets the FDM Component ID
        public long Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        //! @brief Gets the BOM Structure
        public BOMStructureEnum BOMStructure
        {
            get { return m_BOMStructure; }
            set { m_BOMStructure = value; }
        }
        /// @brief Gets the component's BOM quantity
        public double BaseQuantity
        {
            // -1 when the definition had no BOMQuantity; otherwise 1 or the converted units
            // quantity.
            get { return m_baseQuantity; }
        }
        /// @brief Gets the internal name
        public string InternalName
        {
            get { return m_internalName; }
        }
        //@brief Gets the component definition's display name
        public string DisplayName
        {
            get { return m_displayName; }
        }
        /// @brief Gets the base Unit-Of-Measure
        public string BaseUOM
        {
            get { return m_baseUOM; }
        }
        // @brief Gets the component definition info.
        public List<ComponentDefinitionInfo> VecCompDefInfo
        {
            // Returns the live list, so changes by callers are seen by every holder of this
            // definition.
            get { return m_componentDefInfoArray; }
        }
        //! @brief Gets the unique component key
        public string Key
        {
            // Lowercased on the document and virtual paths; the file-descriptor path stores
            // GenBOMComponentKey's result unchanged.
            get { return m_key; }
        }
        /// @brief Returns false if this object is NOT well-defined and usable
        public bool IsDataGood
        {
            // False after a constructor failure or when the document or file type was not
            // recognized.
            get { return BOMComponentType.enumUndefined != m_componentType; }
        }
    }
}
