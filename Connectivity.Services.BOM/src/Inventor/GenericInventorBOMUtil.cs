/*
 * Builds string keys that identify components in a bill of materials, and reads model-state,
 * embedding and property information from Inventor documents. A component key flows from a
 * component definition to its source document. The parent BOM document wraps that document, and
 * the model-state-aware builder turns it into a key. For assemblies, that builder picks the
 * referenced model state and its BOM delegate to form the name. Virtual definitions get their
 * property-set id appended, and file descriptors get keys from their full or resolved file names.
 * Other helpers test embedded names, walk embedding chains, flatten property sets, check document
 * flags and read a preference.
 */
using InventorServiceWrapper.Util;
using System;
using System.Linq;
using Inv = Inventor;

namespace Connectivity.Services.BOM.Inventor
{
    /// <summary>
    /// Holds no state; every member is static and works only on the arguments passed in.
    /// </summary>
    internal class GenericInventorBOMUtil
    {
        /// <summary>
        /// Gets BOM Component definition from the Virtual Component Definition object  
        /// </summary>
        /// <param name="virtualCompDef"></param>
        /// <param name="parentDoc"></param>
        /// <returns></returns>
        public static string GenBOMComponentKey(Inv.VirtualComponentDefinition virtualCompDef, IInventorBOMDocument parentDoc)
        {
            // The cast to the base definition type routes to the general overload, which detects a
            // virtual definition by its Type property and appends its property-set id.
            return GenBOMComponentKey(virtualCompDef as Inv.ComponentDefinition, parentDoc);
        }

        /// <summary>
        /// Gets BOM component definition from the component definition object
        /// </summary>
        /// <param name="compDef"></param>
        /// <param name="parentDoc"></param>
        /// <returns></returns>
        public static string GenBOMComponentKey(Inv.ComponentDefinition compDef, IInventorBOMDocument parentDoc)
        {
            // Starts empty so a null definition yields an empty key rather than null when
            // lowercased at the end.
            string bomCompKey = string.Empty;
            if (compDef != null)
            {
                var pSourceDoc = compDef.Document;
                // The source document is wrapped by the parent BOM document and keyed by the
                // model-state-aware builder. Assemblies are keyed through their referenced model
                // state; other documents use their full document name in lowercase.
                bomCompKey = GenBOMComponentKey(parentDoc.WrapChildDocument(pSourceDoc));

                // Only virtual definitions get the suffix, which makes their key differ from the
                // key of their source document alone.
                if (Inv.ObjectTypeEnum.kVirtualComponentDefinitionObject == compDef.Type)
                {
                    var virtCompDef = compDef as Inv.VirtualComponentDefinition;
                    if (virtCompDef != null)
                    {
                        // append Unique Virtual Component Definition Identifier to Reference Key 
                        string virtCompDefId = virtCompDef._PropertySetsId;
                        bomCompKey += virtCompDefId;
                    }
                }
            }
            // Lowercasing makes keys compare regardless of case, e.g. "C:\A\B.IAM" becomes
            // "c:\a\b.iam".
            return bomCompKey.ToLower();
        }

        /// <summary>
        /// Gets model state of referenced component on BOM tree
        /// </summary>
        /// <param name="invDoc">The Inventor document</param>
        /// <returns></returns>
        public static Inv.ModelState GetReferencedModelStateFromDocument(object invDoc)
        {
            // Null input, and any object that is neither an assembly nor a part, gives null.
            if (invDoc == null)
                return null;

            Inv.ModelState modelState = null;
            Inv.AssemblyDocument asmDoc = invDoc as Inv.AssemblyDocument;

            // A non-factory assembly is matched by its document's ModelStateName, which gives null
            // when no state has that name. A model-state factory, or a missing component
            // definition, takes the active model state through null-conditional access, which
            // gives null if the definition is null.
            if (asmDoc != null)
            {
                // We get model state from Doc.ActiveModelState property to avoid creation of model state member references in iFactory and iAssembly factories if modelstatename is ""
                modelState = (asmDoc.ComponentDefinition is not null && !asmDoc.ComponentDefinition.IsModelStateFactory) ?
                    GetModelStateByName(asmDoc.ComponentDefinition.ModelStates, asmDoc.ModelStateName) : 
                    asmDoc.ComponentDefinition?.ModelStates?.ActiveModelState;
            }
            else
            {
                // Parts follow the same choice between lookup by name and the active model state.
                Inv.PartDocument partDoc = invDoc as Inv.PartDocument;
                if (partDoc != null)
                {
                    // We get model state from Doc.ActiveModelState property to avoid creation of model state member references in iPart and iAssembly factories if modelstatename is ""
                    modelState = (partDoc.ComponentDefinition is not null && !partDoc.ComponentDefinition.IsModelStateFactory) ? 
                        GetModelStateByName(partDoc.ComponentDefinition.ModelStates, partDoc.ModelStateName) :
                        partDoc.ComponentDefinition?.ModelStates?.ActiveModelState;
                }
            }

            return modelState;
        }

        /// <summary>
        /// Gets the reference to the model state from the model states collection by its name. Can return null if not found or list is empty.
        /// </summary>
        /// <param name="modelStates">Model States Collection</param>
        /// <param name="modelStateName">Model State name</param>
        /// <returns></returns>
        public static Inv.ModelState GetModelStateByName(Inv.ModelStates modelStates, string modelStateName)
        {
            if (modelStates != null)
            {
                // Inventor collections are indexed from 1, so the loop runs from 1 through Count
                // inclusive. The name comparison is exact and case-sensitive, and the first match
                // wins.
                for (int i = 1; i <= modelStates.Count; i++)
                {
                    if (modelStates[i].Name == modelStateName)
                        return modelStates[i];
                }
            }

            return null;
        }
        /// <summary>
        /// Return Master model state from document 
        /// </summary>
        /// <param name="modelStates"></param>
        /// <returns></returns>
        public static Inv.ModelState GetMasterModelState(Inv.ModelStates modelStates)
        {
            // Returns the first state whose type is the master type, or null when none is found.
            for (int i = 1; i <= modelStates.Count; i++)
            {
                if (modelStates[i].ModelStateType == Inv.ModelStateTypeEnum.kMasterModelStateType)
                    return modelStates[i];
            }
            return null;
        }

        /// <summary>
        /// Delegates to the model-state-aware builder, so keys for BOM documents are formed in one
        /// place.
        /// </summary>
        public static string GenBOMComponentKey(IInventorBOMDocument doc)
        {
            return GenBOMComponentKeyWithModelState(doc);
        }

        public static string GenBOMComponentKeyWithModelState(IInventorBOMDocument doc)
        {
            // The full document name is the key for parts and other non-assembly documents. It is
            // lowercased, and a null name stays null through the null-conditional call.
            string fdn = doc.FullDocumentName;
            var assemblyDoc = doc.UnwrappedDocument as Inv.AssemblyDocument;
            // Assembly keys come from the overload below and are returned without lowercasing.
            if (assemblyDoc != null)
                return GenBOMComponentKeyWithModelState(assemblyDoc);
            return fdn?.ToLower();
        }

        public static string GenBOMComponentKeyWithModelState(Inv.AssemblyDocument assemblyDoc)
        {
            if (assemblyDoc != null)
            {
                // The key depends on the BOM delegate of the referenced model state. With no state
                // or no delegate, the assembly's full document name is used.
                var refModelState = GetReferencedModelStateFromDocument(assemblyDoc);
                if (refModelState is not null)
                {
                    if (refModelState.BOMDelegate != null)
                    {
                        // When the delegate has no document of its own, the key is the file name
                        // plus the delegate's name in angle brackets, except for the master state,
                        // which keeps the bare file name. For example, "C:\x\a.iam" with delegate
                        // "State1" gives "C:\x\a.iam<State1>". Otherwise the delegate document's
                        // full document name is the key.
                        if (refModelState.BOMDelegate.Document == null)
                        {
                            var key = assemblyDoc.FullFileName;
                            if (refModelState.BOMDelegate.ModelStateType != Inv.ModelStateTypeEnum.kMasterModelStateType)
                                key = $"{key}<{refModelState.BOMDelegate.Name}>";
                            return key;
                        }
                        else
                            return ((Inv.Document)refModelState.BOMDelegate.Document).FullDocumentName;

                    }
                }
                return assemblyDoc.FullDocumentName;
            }
            return null;
        }
        

        public static string GenBOMComponentKey(Inv.FileDescriptor pFileDescriptor)
        {
            string bomCompKey;
            Inv.File referencedFile = null;
            // Any exception from reading ReferencedFile is swallowed, and the descriptor is then
            // handled like one with no referenced file.
            try
            {
                referencedFile = pFileDescriptor.ReferencedFile;
            }
            catch (Exception)
            {
            }
            // A descriptor with a referenced file uses its FullFileName. Without one,
            // ResolvedFullFileName is preferred, falling back to FullFileName when it is null or
            // empty.
            if (referencedFile != null)
                bomCompKey = pFileDescriptor.FullFileName;
            else
            {
                bomCompKey = pFileDescriptor.ResolvedFullFileName;
                if (string.IsNullOrEmpty(bomCompKey))
                {
                    bomCompKey = pFileDescriptor.FullFileName;
                }
            }
            return bomCompKey?.ToLower();
        }

        public static bool IsEmbeddedDocument(string strDocFullName)
        {
            // Embedded document names are recognised only by a leading "**"; null or empty names
            // count as not embedded.
            return !string.IsNullOrEmpty(strDocFullName) && strDocFullName.StartsWith("**");
        }

        /// <summary>
        /// Returns the nearest embedding document that is a Part or an Assembly.
        /// If the passed in document is not embedded then null is returned.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static IInventorBOMDocument NearestEmbeddingDoc(IInventorBOMDocument doc)
        {
            // Walks up the EmbeddingDocument links until reaching a document that is not embedded.
            // Returns the input itself when it is not embedded. Returns null when the input is
            // null, or when an embedding document is missing or is not an IInventorBOMDocument.
            IInventorBOMDocument partOrAssembly = doc;
            while (partOrAssembly != null)
            {
                if (!partOrAssembly.IsEmbeddedDocument)
                    break;

                partOrAssembly = partOrAssembly.EmbeddingDocument as IInventorBOMDocument;
            }
            return partOrAssembly;
        }

        /// <summary>
        /// Gets the associative foreign filename for the child document
        /// </summary>
        /// <param name="doc"></param>
        /// <returns>the file name or string.Empty</returns>
        public static string GetAssociativeForeignFilename(IInventorBOMDocument doc)
        {
            // Only documents whose full file name marks them as embedded are examined; any other
            // document, or null, gives an empty string.
            if (doc == null || !IsEmbeddedDocument(doc.FullFileName))
                return string.Empty;
            return GetAssociativeForeignFilename(doc.UnwrappedDocument);
        }

        /// <summary>
        /// Gets the associative foreign filename for the child document
        /// </summary>
        /// <param name="doc"></param>
        /// <returns>the file name or string.Empty</returns>
        public static string GetAssociativeForeignFilename(object doc)
        {
            // Parts and assemblies return their associative foreign filename in lowercase, and any
            // other object gives an empty string.
            if (doc is Inv.PartDocument pDoc)
                return pDoc.AssociativeForeignFilename.ToLower();

            if (doc is Inv.AssemblyDocument aDoc)
                return aDoc.AssociativeForeignFilename.ToLower();

            return string.Empty;
        }

        
        /// <summary>
        /// Get the model state object of a ADInvDoc.
        /// </summary>
        /// <param name="inventorDocument"></param>
        /// <returns> null if the inventorDocument parameter is not a ADInvDoc or it don't have modelstates.</returns>
        public static Applications.Inventor.BOMModelStates GetModelStates(object inventorDocument)
        {
            // Any exception during the lookup is swallowed and gives null, the same result as a
            // document without model states.
            try
            {
                var iam = inventorDocument as Inv.AssemblyDocument;
                if (iam != null)
                {
                    var asmCompDef = iam.ComponentDefinition;
                    if (asmCompDef != null)
                    {
                        // The order of checks matters. A model-state factory is checked first and
                        // returns the states of its factory document, with FactoryDocument set.
                        // iAssembly members and factories then give null before the member test,
                        // so an iAssembly that is also a model-state member gets no states.
                        if (asmCompDef.IsModelStateFactory)
                        {
                            return new Applications.Inventor.BOMModelStates(((Inv.AssemblyDocument)asmCompDef.FactoryDocument).ComponentDefinition.ModelStates)
                            {
                                FactoryDocument = asmCompDef.FactoryDocument
                            };
                        }
                        if (asmCompDef.IsiAssemblyMember || asmCompDef.IsiAssemblyFactory)
                        {
                            return null;
                        }
                        if (asmCompDef.IsModelStateMember && asmCompDef.FactoryDocument != null)
                        {
                            //iam is a part of iam factory. getmodelnames from the factory
                            return new Applications.Inventor.BOMModelStates(((Inv.AssemblyDocument)asmCompDef.FactoryDocument).ComponentDefinition.ModelStates)
                            {
                                FactoryDocument = asmCompDef.FactoryDocument
                            };
                        }
                        // A plain assembly returns its own states only when at least one exists,
                        // and FactoryDocument is left unset. An assembly matching no branch falls
                        // through to the part cast, which fails, and ends at null.
                        if (asmCompDef.ModelStates != null && asmCompDef.ModelStates.Count > 0)
                        {
                            return new Applications.Inventor.BOMModelStates(asmCompDef.ModelStates);
                        }
                    }
                }
                // Parts go through the same order of checks as assemblies, using the iPart flags
                // in place of the iAssembly ones.
                var ipt = inventorDocument as Inv.PartDocument;
                if (ipt != null)
                {
                    var partCompDef = ipt.ComponentDefinition;
                    if (partCompDef != null)
                    {
                        if (partCompDef.IsModelStateFactory)
                        {
                            return new Applications.Inventor.BOMModelStates(((Inv.PartDocument)partCompDef.FactoryDocument).ComponentDefinition.ModelStates)
                            {
                                FactoryDocument = partCompDef.FactoryDocument
                            };
                        }
                        if (partCompDef.IsiPartMember || partCompDef.IsiPartFactory)
                        {
                            return null;
                        }
                        if (partCompDef.IsModelStateMember && partCompDef.FactoryDocument != null)
                        {
                            //ipt is a part of ipt factory. getmodelnames from the factory
                            return new Applications.Inventor.BOMModelStates(((Inv.PartDocument)partCompDef.FactoryDocument).ComponentDefinition.ModelStates)
                            {
                                FactoryDocument = partCompDef.FactoryDocument
                            };
                        }
                        if (partCompDef.ModelStates != null && partCompDef.ModelStates.Count > 0)
                        {
                            return new Applications.Inventor.BOMModelStates(partCompDef.ModelStates);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Internal names are the reference key prefixed with "MS:", e.g. key "abc" gives "MS:abc".
        /// A null or empty key gives an empty string.
        /// </summary>
        public static string GetModelStateInternalName(string referenceKey)
        {
            if (string.IsNullOrEmpty(referenceKey))
                return string.Empty;
            return $"MS:{referenceKey}";
        }

        public static string GetModelStateInternalName(Inv.ModelState modelState)
        {
            // The reference key comes from the wrapper library's ModelState helper and is then
            // prefixed by the overload above.
            return GetModelStateInternalName(InventorServiceWrapper.Util.ModelState.GetReferenceKeyFromModelState(modelState));
        }

        public static (int propId, string propName, object val)[] GetPropertiesValues(Inv.PropertySet propertySet)
        {
            if (propertySet == null)
                return new (int, string, object)[0];

            int[] propIds = new int[0];
            string[] propNames = new string[0];
            object[] propValues = new object[0];
            // GetPropertyInfo fills three parallel arrays, replacing the empty arrays assigned
            // above.
            propertySet.GetPropertyInfo(out propIds, out propNames, out propValues);

            (int propId, string propName, object val)[] propertiesValues =
                new (int propId, string propName, object val)[propIds.Length];

            // Entries are paired by index, so each tuple joins an id with the name and value at
            // the same position. The result length follows the id array, and a null set gives an
            // empty array.
            for (int i = 0; i < propIds.Length; i++)
                propertiesValues[i] = (propIds[i], propNames[i], propValues[i]);

            return propertiesValues;
        }

        public static bool IsLegacyDocumentBefore2022(Inv.Document invDoc)
        {
            // Compares only the major part of the version the document was saved with; major
            // numbers up to and including 25 count, and a null document gives false.
            return invDoc != null && invDoc.SoftwareVersionSaved.Major <= 25;
        }

        public static bool IsTrueModelState(Inv.Document invDoc)
        {
            if (invDoc == null)
                return false;

            // Each step returns false on a missing set, a null set, a missing item or any
            // exception caught below.
            if (!invDoc.PropertySets.PropertySetExists("Inventor Private Information", out var propSetSys))
                return false;

            if (propSetSys == null)
                return false;

            if (propSetSys is Inv.PropertySet pSetSys)
            {
                try
                {
                    var item = pSetSys["Table Driven"];
                    if (item is null)
                        return false;

                    // 2 = Doc has True Model States, 4 = True model state file
                    int tableDriven = (int)item.Value;
                    // The item value is cast to int and read as bit flags, and the result is true
                    // only when both the 2 and 4 bits are set. For example, 6 or 7 pass, while 2,
                    // 4 or 0 fail. A value that cannot be unboxed as int throws, is caught, and
                    // gives false.
                    int hasTrueModelStates = 2;
                    int trueModelStateFile = 4;

                    // get the doc type
                    if ((hasTrueModelStates & tableDriven) > 0)
                    {
                        if ((trueModelStateFile & tableDriven) > 0)
                            return true;
                    }
                }
                catch
                { }
            }

            return false;
        }

        public static bool IsProcessAllModelStates()
        {
            // Reads a boolean preference from the "BOM Extraction" section, passing false as the
            // default.
            return ApplicationPreferences.Get("BOM Extraction", "ProcessAllModelStates", false);
        }
    }
}
