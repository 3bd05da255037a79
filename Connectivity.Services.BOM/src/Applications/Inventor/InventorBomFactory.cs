/*
 * Builds web-service BOM objects from Inventor part and assembly documents, and maps drawing views
 * to the model-state keys of the files they reference. The instance Create points Inventor at the
 * Vault project file for the duration of the build. The static Create overloads then open the file
 * with the AlwaysUseInventorApp setting temporarily overridden and read its model states. They
 * either build a single root BOM or, for each model state, activate it and add a root to one
 * shared InventorBOMBuilder. AddChildBoms fills in children recursively, external components first
 * and then virtual ones. Most failures are caught and traced, so callers get whatever was built so
 * far.
 */
using Autodesk.Connectivity.WebServices;
using Connectivity.Services.BOM.Applications.Inventor.Inventor;
using Connectivity.Services.BOM.Inventor;
using Connectivity.Services.BOM.Inventor.Inventor;
using Connectivity.Services.Inventor;
using DataManagement.Common.Logging.Manager;
using InventorServiceWrapper;
using InventorServiceWrapper.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Xml.XPath;
using inv = global::Inventor;

namespace Connectivity.Services.BOM.Applications.Inventor
{
    using BOM = Autodesk.Connectivity.WebServices.BOM;

    /// <summary>
    /// Only the instance Create needs the injected application and searcher; the static members
    /// take everything they need as arguments.
    /// </summary>
    public class InventorBomFactory : BomFactoryBase
    {
        private readonly IVaultFileSearcher _fileSearcher;
        private readonly ProjectFileManager _projectFileManager;
        private readonly IEquivalenceValueMappingPropertyMonikerProvider _monikerProvider;

        public InventorBomFactory(IInventor application,
            IVaultFileSearcher fileSearcher,
            IEquivalenceValueMappingPropertyMonikerProvider monikerProvider)
            : base(application)
        {
            _fileSearcher = fileSearcher;
            // The base class keeps the application, and it is cast back to IInventor here so the
            // project manager can switch the Inventor project file through it.
            _projectFileManager = new ProjectFileManager((IInventor)Application, _fileSearcher);
            _monikerProvider = monikerProvider;
        }

        /// <summary>
        /// Creates bom from inventor doc
        /// </summary>
        /// <param name="fileLocation"></param>
        /// <returns></returns>
        public override BOM Create(string fileLocation)
        {
            // The returned ProjectFile switches Inventor to the Vault project file before the
            // build and restores the previous one when the using block exits, even when an
            // exception is thrown; if the searcher returns no project path, nothing is switched.
            using (_projectFileManager.SetVaultProject())
            {
                // The overload requires a model-state count, but this caller discards it.
                uint modelStateCount;
                // Monikers are fetched again on every call, so the provider's current set controls
                // whether all model states are processed.
                return Create(fileLocation, _fileSearcher, out modelStateCount, _monikerProvider.GetMonikers());
            }
        }

        /// <summary>
        /// Gets the reference key map to ModelStates for all view of each sheet.
        /// </summary>
        /// <param name="fileLocation"></param>
        /// <param name="useInventorApp"></param>
        /// <returns>Dictionary<FileFullName, HashSet<RefKey>></returns>
        public static Dictionary<string, HashSet<string>> GetInventorDrawingRefModelStateKeyMap(string fileLocation, bool useInventorApp = false)
        {
            // Keys are lowercased full paths of referenced files, and each value holds the
            // distinct model-state keys used by views of that file.
            var filePathRefKeyMap = new Dictionary<string, HashSet<string>>();
            // AlwaysUseInventorApp is a shared setting, so the caller's value is saved here and
            // written back in the finally block on every path.
            var usingOriginalSetting = InventorServiceBase.InventorServiceConfig.AlwaysUseInventorApp;
            try
            {
                //restore the setting when done.
                InventorServiceBase.InventorServiceConfig.AlwaysUseInventorApp = useInventorApp;

                // Open the Document.
                var doc = InventorServiceFactory.GetInventorService().Open(fileLocation) as inv.Document;
                // Only drawing documents add entries; any other document type produces an empty
                // map but is still closed.
                if (doc is inv.DrawingDocument drawingDoc)
                {
                    // The extension test is an ordinal, case-sensitive comparison with ".idw"; any
                    // other file counts only when IsInventorDWG is true.
                    var isDrawingOrPresentation =
                        drawingDoc.IsInventorDWG || Path.GetExtension(drawingDoc.FullFileName).Equals(".idw");
                    var sheets = drawingDoc.Sheets;

                    if (isDrawingOrPresentation && sheets.Count > 0)
                    {
                        foreach (inv.Sheet sheet in sheets)
                        {
                            foreach (inv.DrawingView drawingView in sheet.DrawingViews)
                            {
                                // Lowercasing the path makes views that reference the same file
                                // through differently cased paths share one entry.
                                var filePath = drawingView.ReferencedFile?.FullFileName.ToLower();
                                var state = drawingView.ActiveModelState;
                                // Views without a referenced document descriptor are skipped,
                                // because their model states cannot be listed.
                                var descriptorDoc = drawingView.ReferencedDocumentDescriptor?.ReferencedDocument;

                                if (descriptorDoc != null)
                                {
                                    var modelStates = GenericInventorBOMUtil.GetModelStates(descriptorDoc);

                                    if (modelStates != null)
                                    {
                                        foreach (BOMModelState modelState in modelStates.ModelStates)
                                        {
                                            var inventorModelState = modelState.ModelState;
                                            // The view's active model-state name is matched
                                            // against each state's name, and the break after the
                                            // first match limits each view to one key.
                                            if (inventorModelState.Name.Equals(state))
                                            {
                                                var refKey = GetRefKeyFromModelState(inventorModelState);
                                                //it will be enclosed with {}, e.g.{90C34180-5928-11EE-B56D-0500FE684643}
                                                //just trim several characters, if the key is returned by ModelState.Key property instead of ModelState.ModelState.Key.
                                                if (refKey[0] == '{' && refKey[refKey.Length - 1] == '}')
                                                {
                                                    // Dropping the first and last characters removes
                                                    // both braces, so a 38-character braced key becomes
                                                    // 36 characters.
                                                    refKey = refKey.Substring(1, refKey.Length - 2);
                                                }

                                                // The HashSet collapses repeats, so several views
                                                // showing the same file in the same state add only
                                                // one key.
                                                if (filePathRefKeyMap.ContainsKey(filePath))
                                                {
                                                    filePathRefKeyMap[filePath].Add(refKey);
                                                }
                                                else
                                                {
                                                    filePathRefKeyMap.Add(filePath, new HashSet<string> { refKey });
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Inventor's Close takes a skip-save flag, and passing true closes the document
                // without saving it.
                doc.Close(true);
            }
            catch (Exception)
            {
                // Any exception while opening or walking the drawing ends the walk; the keys
                // gathered so far are returned, and the finally block still restores the setting.
                return filePathRefKeyMap;
            }
            finally
            {
                InventorServiceBase.InventorServiceConfig.AlwaysUseInventorApp = usingOriginalSetting;
            }
            return filePathRefKeyMap;
        }

        /// <summary>
        /// Any object that is not an Inventor ModelState yields string.Empty instead of an
        /// exception.
        /// </summary>
        public static string GetRefKeyFromModelState(object modelState)
        {
            if (modelState is inv.ModelState state)
            {
                // Representation model states are identified by their member document's
                // InternalName; other state types get an internal name from
                // GenericInventorBOMUtil.
                if (state.ModelStateType == inv.ModelStateTypeEnum.kModelRepresentationModelStateType)
                {
                    var doc = state.MemberDocument as inv.Document;
                    return doc.InternalName;
                }
                else
                {
                    return GenericInventorBOMUtil.GetModelStateInternalName(state);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Decides whether every model state must be built. It returns true when the global switch
        /// is on, and false when no monikers are given. Otherwise it returns true only if the
        /// document's model-state table has a column bound to a property a moniker names, or if
        /// inspecting the table throws.
        /// </summary>
        private static bool IsProcessAllModelState(object document, string[] monikers)
        {
            var isGlobal = GenericInventorBOMUtil.IsProcessAllModelStates();
            if (isGlobal)
            {
                return true;
            }

            // Without monikers there is nothing to match, so only the global switch could have
            // made this true.
            if (monikers == null || monikers.Length == 0)
            {
                return false;
            }

            // Only part and assembly documents have a model-state table; for any other document
            // the table stays null and the result is false.
            var partDoc = document as inv.PartDocument;
            var assemblyDoc = document as inv.AssemblyDocument;
            inv.ModelStateTable table = null;

            if (partDoc != null)
            {
                table = partDoc.ComponentDefinition.ModelStates.ModelStateTable;
            }
            else if (assemblyDoc != null)
            {
                table = assemblyDoc.ComponentDefinition.ModelStates.ModelStateTable;
            }

            if (table != null)
            {
                try
                {
                    //get oleTriplet for each moniker
                    var mapOleTripletToMoniker = monikers
                        .Select(x => OleTripplet.OleTrippletData.MonikerToOleTripplet(x)).GroupBy(x => x.PropertyId)
                        .ToDictionary(x => x.Key, x => x.ToList());

                    foreach (inv.ModelStateTableColumn column in table.TableColumns)
                    {
                        object refObj = null;
                        try
                        {
                            refObj = column.ReferencedObject;
                            //some columns, like name, throw exception,
                            //this is different behavior as documented, api bug.
                        }
                        catch (Exception)
                        {
                        }

                        // Columns whose ReferencedObject threw or was null are passed over here.
                        if (refObj != null && mapOleTripletToMoniker.TryGetValue(column.DisplayHeading,
                                out List<OleTripplet.OleTrippletData> tripletData))
                        {
                            var property = refObj as inv.Property;
                            // A heading match alone is not enough; the column's property must also
                            // belong to a property set whose InternalName equals one of the
                            // grouped triplets' PropertySetId.
                            if (property != null && tripletData.FirstOrDefault(x =>
                                    x.PropertySetId == property.Parent.InternalName) != null)
                            {
                                isGlobal = true;
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Any failure while parsing monikers or reading the table errs toward building
                    // every model state.
                    isGlobal = true;
                }
            }

            return isGlobal;
        }

        /// <summary>
        /// Creates the BOM of the specified inventor file name.
        /// </summary>
        /// <param name="fileLocation">Full filename of the part/assembly file.</param>
        /// <param name="fileSearcher"></param>
        /// <param name="modelStateCount"></param>
        /// <param name="useInventorApp"></param>
        /// <returns>BOM of the part/assembly file </returns>
        public static BOM Create(string fileLocation, IVaultFileSearcher fileSearcher, out uint modelStateCount, string[] monikers, bool useInventorApp = false)
        {
            // The count starts at 1 and stays 1 when opening or building throws before the real
            // count is assigned.
            modelStateCount = 1;
            var usingOriginalSetting = InventorServiceBase.InventorServiceConfig.AlwaysUseInventorApp;
            // The empty BOM is what callers receive if opening or building fails.
            BOM bom = new BOM();
            try
            {
                //restore the setting when done.
                InventorServiceBase.InventorServiceConfig.AlwaysUseInventorApp = useInventorApp;

                // Open the Document.
                var doc = InventorServiceFactory.GetInventorService().Open(fileLocation) as inv.Document;

                uint count;
                // The object overload does the work; this overload only handles opening, closing
                // and the setting override around it.
                bom = Create(doc, fileSearcher, out count, monikers);
                modelStateCount = count;

                // The document is closed only after the BOM has been built from it, passing true
                // as Inventor's skip-save flag.
                doc.Close(true);
            }
            catch (Exception)
            {
                // Returning from catch still runs the finally block, so the setting is restored on
                // failure too.
                return bom;
            }
            finally
            {
                InventorServiceBase.InventorServiceConfig.AlwaysUseInventorApp = usingOriginalSetting;
            }
            return bom;
        }

        public static string GetFilePath(
            object inventorDocument, 
            IVaultFileSearcher fileSearcher)
        {
            // The document is wrapped only to read FullFileName; null input throws
            // ArgumentNullException and a non-Document throws ArgumentException.
            return WrapInventorDocument(inventorDocument, fileSearcher).FullFileName;
        }

        public static BOM Create(
            object inventorDocument,
            IVaultFileSearcher fileSearcher,
            out uint modelStateCount,
            string[] monikers)
        {
            var modelStates = GenericInventorBOMUtil.GetModelStates(inventorDocument);
            // The reported count is 0 when the document has no model-state collection.
            modelStateCount = (uint)(modelStates == null ? 0 : modelStates.Count);
            var bomBuilder = new InventorBOMBuilder();

            // A null document skips all building and falls through to GetBom on an untouched
            // builder.
            if (inventorDocument != null)
            {
                // Documents without model states take a separate path that builds one root with
                // its own builder and returns directly, so the shared builder is not used.
                if (modelStates == null || modelStates.Count == 0)
                {
                    //No model states
                    var rootModel = WrapInventorDocument(inventorDocument, fileSearcher);
                    return CreateBOMFromInventorBOMDocument(rootModel, fileSearcher);
                }

                // A document that cannot be cast to _Document also falls through to the empty
                // builder result.
                var doc = inventorDocument as inv._Document;
                if (doc != null)
                {
                    var filePath = doc.FullDocumentName;
                    Trace.WriteLine("[Create BOM]: From Document: " + filePath);

                    // The disabler is scoped by the using block, so its disposal runs after all
                    // model-state activations, whether or not they succeed.
                    using (new AutoILogicDisabler(doc.File.Application as inv.Application))
                    {
                        var processAllModelStates = IsProcessAllModelState(inventorDocument, monikers);
                        var isTrueModelState = false;
                        if (!processAllModelStates)
                        {
                            // IsTrueModelState is evaluated only when not processing all states;
                            // otherwise buildFromOriginalDoc stays false, and each substitute
                            // state is built by activation rather than copied.
                            isTrueModelState = GenericInventorBOMUtil.IsTrueModelState(doc);
                        }

                        Trace.WriteLine($"[Create BOM]: ProcessAllModelStates:{processAllModelStates}");
                        var modelstateName = string.Empty;
                        var activateModelstateName = string.Empty;
                        try
                        {
                            // The state active on entry is remembered so it can be reactivated
                            // afterwards, and localActiveModelState tracks the current state to
                            // avoid redundant Activate calls.
                            var saveModelState = modelStates.ActiveModelState.ModelState;
                            var localActiveModelState = saveModelState;
                            foreach (var cached in modelStates.ModelStates)
                            {
                                var modelState = cached.ModelState;
                                modelstateName = modelState.Name;
                                var modelstateInternalName = GenericInventorBOMUtil.GetModelStateInternalName(modelState);

                                // A fresh options map for each state carries the display and
                                // internal names that WrapInventorDocument copies onto the wrapped
                                // document.
                                var options =
                                    new Dictionary<DocumentProperty, object>();
                                var buildFromOriginalDoc = false;
                                // Substitute states pass their internal name through the options;
                                // representation states instead record their name as the cache key
                                // for later non-delegated copies.
                                if (modelState.ModelStateType != inv.ModelStateTypeEnum.kModelRepresentationModelStateType)
                                {
                                    options.Add(DocumentProperty.InternalName, modelstateInternalName);
                                    buildFromOriginalDoc = isTrueModelState;
                                }
                                else
                                {
                                    // The cache key therefore comes from the most recently visited
                                    // representation state, or is empty if none has been visited
                                    // yet.
                                    activateModelstateName = modelState.Name;
                                }

                                // A state counts as delegated only when it has a BOM delegate and
                                // is of the BOM-dependent or BOM-independent type.
                                var isDelegated =
                                    modelState.BOMDelegate != null &&
                                    (modelState.ModelStateType ==
                                     inv.ModelStateTypeEnum.kBOMDependentModelStateType ||
                                     modelState.ModelStateType ==
                                     inv.ModelStateTypeEnum.kBOMIndependentModelStateType);
                                // States that may reuse an already built BOM first try to copy
                                // rows from the builder's component cache and skip their own build
                                // when the copy succeeds.
                                if (buildFromOriginalDoc || isDelegated)
                                {
                                    // For example, a document displayed as "Frame" with a state
                                    // named "Heavy" gives the row name "Frame (Heavy)".
                                    var modelStateDocName =
                                        $"{((inv.Document)doc).DisplayName} ({modelState.Name})";

                                    options.Add(DocumentProperty.DisplayName, modelStateDocName);
                                    bool added = false;
                                    // Delegated states copy from their delegate's cached rows; the
                                    // others copy from the representation state recorded earlier.
                                    var cacheKey =
                                        isDelegated ? modelState.BOMDelegate.Name : activateModelstateName;
                                    try
                                    {
                                        Trace.WriteLine("[Create BOM]: Process '" + modelState.Name +
                                                        "' which bom copied from '" +
                                                        cacheKey + "'");
                                        added = bomBuilder.AddBOMFromComponentCache(cacheKey,
                                            modelStateDocName,
                                            modelstateInternalName);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed copy is only traced, and added stays false, so
                                        // the state falls back to a full build.
                                        Trace.WriteLine("[Create BOM]: AddBOMFromComponentCache failed due to '" +
                                                        ex.Message + "'");
                                    }

                                    if (added)
                                    {
                                        continue;
                                    }

                                    // When the copy fails, a delegated state builds from its
                                    // delegate, so the delegate is activated in its place.
                                    if (isDelegated)
                                    {
                                        //Activate actual Modelstate
                                        modelState = modelState.BOMDelegate;
                                    }
                                }

                                // Activation happens only when the target differs from the
                                // currently active state and the collection has a factory
                                // document.
                                if ((localActiveModelState != modelState) && (modelStates.FactoryDocument != null))
                                {
                                    Trace.WriteLine("[Create BOM]: Activate ModeState " + modelstateName);
                                    //switch to actual Model state.
                                    modelState.Activate();
                                    localActiveModelState = modelState;
                                }
                                var document = inventorDocument;
                                if (document != null)
                                {
                                    // The same Inventor document object is wrapped for every
                                    // state; what differs per state is the options and which state
                                    // was activated just before.
                                    var wrappedDoc = WrapInventorDocument(document, fileSearcher, options);
                                    // Each state adds its own root to the shared builder under
                                    // modelstateName, instead of producing a separate BOM.
                                    CreateBOMFromModelStateDocument(bomBuilder, wrappedDoc, fileSearcher, modelstateName);
                                }
                                else
                                {
                                    Trace.WriteLine("[Create BOM]: ModelState doc is null for " + modelstateName);
                                }
                            }

                            //switch back initially.
                            if (localActiveModelState != saveModelState)
                            {
                                // The entry state is reactivated only when the loop switched away
                                // from it.
                                saveModelState.Activate();
                            }
                        }
                        catch (Exception e)
                        {
                            // An exception stops the remaining states; the rows already added to
                            // the builder are still returned.
                            Trace.WriteLine("[Create BOM]: Failed on " + filePath + " <" + modelstateName + ">, " +
                                            e.Message);
                            //just ignore and return current BOM
                        }
                    } //auto ilogic restorer
                }
            }

            var bom = bomBuilder.GetBom();
            // The builder is cleared after its BOM has been taken.
            bomBuilder.ClearBom();
            return bom;
        }

        /// <summary>
        /// Recursively adds the children of one row, external components first and then virtual
        /// ones; the shared set records external component keys so the virtual pass skips them.
        /// </summary>
        static void AddChildBoms(
            BOMRowData parentBomRowData,
            InventorBOMBuilder bomBuilder,
            IEnumerable<IInventorBOMDocument> documentDependencies,
            IEnumerable<ReferencedFileDescriptorWrapper> fileDependencies,
            IVaultFileSearcher fileSearcher)
        {
            // Componenet such as geometry intent symbol, which is not part of BOM should NOT be added to BOM
            var virtual_processedComponents = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            
            if (parentBomRowData != null)
            {
                AddExternalComponents(parentBomRowData, bomBuilder, documentDependencies, fileDependencies, fileSearcher,
                    virtual_processedComponents);
            }
            
            // Virtual components are added only for a non-null parent that has children.
            if (!(parentBomRowData != null && parentBomRowData.ChildrenSize > 0))
                return;
            
            AddVirtualComponents(parentBomRowData, bomBuilder, virtual_processedComponents);
        }

        private static void AddExternalComponents(BOMRowData parentBomRowData, InventorBOMBuilder bomBuilder,
            IEnumerable<IInventorBOMDocument> dependencies, IEnumerable<ReferencedFileDescriptorWrapper> fileDependencies,
            IVaultFileSearcher fileSearcher, HashSet<string> processedComponents)
        {
            // When the parent is a phantom assembly, its children's row ids are set to -1 below;
            // ownerId stays -1 when the parent has no component definition.
            bool isParentPhantom = false;
            long ownerId = -1;
            if (parentBomRowData != null && parentBomRowData.ComponentDefinition != null)
            {
                isParentPhantom = parentBomRowData.ComponentDefinition.IsPhantomAsm;
                ownerId = parentBomRowData.ComponentDefinition.Id;
            }

            // The case-insensitive map keeps the first entry for each key, so a document
            // dependency wins over a file dependency with the same key.
            var docs2Process = new Dictionary<string, IDocument>(StringComparer.OrdinalIgnoreCase);

            foreach (IInventorBOMDocument doc in dependencies)
            {
                var key = GenericInventorBOMUtil.GenBOMComponentKeyWithModelState(doc);
                // Documents without a component key are left out of the child rows.
                if (key != null && !docs2Process.ContainsKey(key))
                {
                    docs2Process.Add(key, (IDocument)doc);
                }
            }

            foreach (var dependency in fileDependencies)
            {
                inv.FileDescriptor refFileDes = null;
                // The descriptor chain can throw, and a dependency whose chain throws or ends in
                // null is skipped.
                try
                {
                    refFileDes = dependency.ReferencedFileDescriptor?.DocumentDescriptor?.ReferencedFileDescriptor;
                }
                catch (Exception)
                {
                }

                if (refFileDes != null)
                {
                    var bomKey = dependency.ReferencedFileDescriptor?.DocumentDescriptor?.FullDocumentName;
                    // FullFileName is preferred, and ResolvedFullFileName is used when it is
                    // empty.
                    var fileFullPath = !string.IsNullOrEmpty(refFileDes.FullFileName) ? refFileDes.FullFileName : refFileDes.ResolvedFullFileName;

                    // An embedded document is given its associative foreign filename when it has
                    // one; otherwise its own path is kept.
                    if (GenericInventorBOMUtil.IsEmbeddedDocument(fileFullPath))
                    {
                        // use foreign filename if the doc is associative.
                        if (dependency.ReferencedFileDescriptor?.ReferencedDocument != null)
                        {
                            string foreignFilename = GenericInventorBOMUtil.GetAssociativeForeignFilename(
                                dependency.ReferencedFileDescriptor?.ReferencedDocument);
                            if (!string.IsNullOrEmpty(foreignFilename))
                            {
                                fileFullPath = foreignFilename;
                            }
                        }
                    }

                    // File dependencies are wrapped as plain Document objects, which only carry
                    // the path used for file-id lookup and never lead to recursion below.
                    var referenceDoc = new Document(fileFullPath);

                    if (!docs2Process.ContainsKey(bomKey))
                    {
                        docs2Process.Add(bomKey, referenceDoc);
                    }
                }
            }

            foreach (var childDependency in docs2Process)
            {
                //DocKey: '[1]<partfilename>[2]<partfilename>:[1]'
                //First process Component Occurrences, then try Representation Occurrences
                var docKey = childDependency.Key;
                // Each key is looked up twice, with false and then true as the second argument, so
                // a component can have one row of each kind.
                var refs = new BOMRowData[]
                {
                    parentBomRowData.GetChildBOMRowData(docKey, false),
                    parentBomRowData.GetChildBOMRowData(docKey, true)
                };;

                // Only the first non-null row gets the file iteration id from the searcher, set
                // before the rows are added.
                var childBomRowData = refs[0] ?? refs[1];
                if (childBomRowData != null)
                {
                    // Do not need this assignment for assembly types, there is no file iteration id.
                    SetFileIdForRow(childBomRowData, childDependency.Value, fileSearcher);
                    // Now add it.
                    //all ComponentOccurrences need to be first processed
                    foreach (var bomRowData in refs)
                    {
                        if (bomRowData != null)
                        {
                            if (isParentPhantom)
                            {
                                // Rows under a phantom parent get Id -1 before they are added.
                                bomRowData.Id = -1;
                            }
                            
                            //This step in fact does Parts Only View like reference collecting: InventorBOMBuilder.AddToPartsList
                            bomBuilder.AddComponent(bomRowData, ownerId, parentBomRowData.ComponentDefinition);
                            
                            //R needs to be postfixed for Representation Occurrences
                            var processKey = bomRowData.ComponentDefinition.Key;
                            // Rows from the second lookup get an "(R)" suffix, so a key "K" is
                            // recorded as "K(R)" and does not keep a plain "K" child out of the
                            // virtual pass.
                            if (refs[0] != bomRowData)
                            {
                                processKey += "(R)";
                            }
                            
                            processedComponents.Add(processKey);

                            var inventorDocument = childDependency.Value as InventorBOMDocument;

                            // Recursion follows only InventorBOMDocument children that are either
                            // not embedded or have an associative foreign filename, and it uses
                            // the child's own searcher.
                            if (inventorDocument != null && (!inventorDocument.IsEmbeddedDocument ||
                                !string.IsNullOrEmpty(GenericInventorBOMUtil.GetAssociativeForeignFilename(inventorDocument))))
                            {
                                AddChildBoms(bomRowData, bomBuilder, inventorDocument.BOMDocumentDependencies,
                                    inventorDocument.BOMFileDependencies, inventorDocument.VaultFileSearcher);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the parent's child rows that the external pass did not record. These rows inherit
        /// the parent's file iteration id, and rows that share an internal name share one row id.
        /// </summary>
        private static void AddVirtualComponents(BOMRowData parentBomRowData, InventorBOMBuilder bomBuilder, HashSet<string> processedComponents)
        {
            long ownerId = -1;
            if (parentBomRowData != null && parentBomRowData.ComponentDefinition != null)
            {
                ownerId = parentBomRowData.ComponentDefinition.Id;
            }

            var processedVirtualComponents = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);

            foreach (var childBomRowData in parentBomRowData.Children.Values)
            {
                //DocKey in this case could store the implied occurrence key
                var docKey = childBomRowData.ComponentDefinition.Key;
                // Keys recorded by AddExternalComponents are skipped, so no component is added by
                // both passes.
                if (processedComponents.Contains(docKey))
                    continue;
                // Set the FileIterationId - used for resolving the FileIteration later on
                if (parentBomRowData.ComponentDefinition != null)
                {
                    childBomRowData.ComponentDefinition.FileIterationId = parentBomRowData.ComponentDefinition.FileIterationId;
                }

                //Cache row data id for virtual component
                var internalName = childBomRowData.ComponentDefinition.InternalName;
                // Rows without an internal name are not added at all.
                if (internalName == null)
                    continue;

                if (processedVirtualComponents.TryGetValue(internalName, out long rowDataId))
                {
                    // A repeat internal name reuses the id stored from the first row. For example,
                    // if the first "X" row ends with Id 12, a later "X" row is set to 12 before it
                    // is added.
                    childBomRowData.Id = rowDataId;
                }
                bomBuilder.AddComponent(childBomRowData, ownerId, parentBomRowData.ComponentDefinition);

                if (!processedVirtualComponents.ContainsKey(internalName))
                {
                    // The id is read after AddComponent, so it is whatever the row holds once
                    // added.
                    processedVirtualComponents[internalName] = childBomRowData.Id;
                }
            }
        }

        private static void SetFileIdForRow(BOMRowData childBomRowData, IDocument dependency, IVaultFileSearcher fileSearcher)
        {
            var fileId = fileSearcher.FindChildId(dependency);
            // The searcher returns -1 when the file is not found in the working folder, and the
            // row keeps its existing id in that case.
            if (fileId != -1)
            {
                childBomRowData.ComponentDefinition.FileIterationId = fileId;
            }
        }

        /// <summary>
        /// Builds a complete BOM for a document without model states, adding the root before its
        /// children and scheme occurrence views, and returns the result with a fresh builder.
        /// </summary>
        private static BOM CreateBOMFromInventorBOMDocument(IInventorBOMDocument document, IVaultFileSearcher fileSearcher)
        {
            var bomBuilder = new InventorBOMBuilder();
            document.IsInternal = true;
            bomBuilder.isDateOnlyFile = document.BomData.IsDateOnly;
            bomBuilder.AddRoot(document.BomData);
            AddChildBoms(document.BomData.ModelView, bomBuilder, document.BOMDocumentDependencies, document.BOMFileDependencies, fileSearcher);
            bomBuilder.AddSchemeOccurrenceViews(document.BomData);
            return bomBuilder.GetBom();
        }

        /// <summary>
        /// Adds one model state's root and children to the caller's shared builder, with
        /// supportModelState on, and leaves collecting the BOM to the caller.
        /// </summary>
        private static void CreateBOMFromModelStateDocument(InventorBOMBuilder bomBuilder, IInventorBOMDocument document, IVaultFileSearcher fileSearcher, string modelstateName)
        {
            document.IsInternal = true;
            bomBuilder.isDateOnlyFile = document.BomData.IsDateOnly;
            bomBuilder.supportModelState = true;
            bomBuilder.AddRoot(document.BomData, modelstateName);
            AddChildBoms(document.BomData.ModelView, bomBuilder, document.BOMDocumentDependencies, document.BOMFileDependencies, fileSearcher);
            bomBuilder.AddSchemeOccurrenceViews(document.BomData);
        }  

        private static IInventorBOMDocument WrapInventorDocument(object inventorDocument, IVaultFileSearcher fileSearcher, Dictionary<DocumentProperty, object> options)
        {
            if (inventorDocument == null)
            {
                // A null document is rejected before any cast is attempted.
                throw new ArgumentNullException();
            }

            var inventorDoc = inventorDocument as inv.Document;  
            if (inventorDoc != null)
            {
                var doc = new InventorBOMDocument(inventorDoc, fileSearcher);
                
                object option = null;
                // Option values are cast to string, so each option must hold a string or null.
                if (options.TryGetValue(DocumentProperty.DisplayName, out option))
                {
                    doc.DelegatedFromDisplayName = (string)option;
                }
                if (options.TryGetValue(DocumentProperty.InternalName, out option))
                {
                    doc.DelegatedFromInternalName = (string)option;
                }

                return doc;
            }

            // Objects that are not Inventor documents cannot be wrapped and throw here.
            throw new ArgumentException();
        }

        private static IInventorBOMDocument WrapInventorBOMDocument(InventorBOMDocument bomDoc, Dictionary<DocumentProperty, object> options)
        {
            if (bomDoc == null)
            {
                throw new ArgumentNullException();
            }
            else
            {
                // Builds a new wrapper from an existing InventorBOMDocument and applies the same
                // display- and internal-name options as WrapInventorDocument.
                var doc = new InventorBOMDocument(bomDoc);

                object option = null;
                if (options.TryGetValue(DocumentProperty.DisplayName, out option))
                {
                    doc.DelegatedFromDisplayName = (string)option;
                }
                if (options.TryGetValue(DocumentProperty.InternalName, out option))
                {
                    doc.DelegatedFromInternalName = (string)option;
                }

                return doc;
            }
        }

        private static IInventorBOMDocument WrapInventorDocument(object inventorDocument, IVaultFileSearcher fileSearcher)
        {
            // The empty options map leaves both DelegatedFrom names unset.
            return WrapInventorDocument(inventorDocument, fileSearcher, new Dictionary<DocumentProperty, object>()); 
        }

        /// <summary>
        /// Looks up the Vault project file through the searcher and returns a disposable scope that
        /// switches Inventor to it.
        /// </summary>
        private class ProjectFileManager
        {
            private readonly IInventor _inventor;
            private readonly IVaultFileSearcher _fileSearcher;
            public ProjectFileManager(IInventor inventor, IVaultFileSearcher fileSearcher)
            {
                _inventor = inventor;
                _fileSearcher = fileSearcher;
            }

            public ProjectFile SetVaultProject()
            {
                string projFilePath;
                // Only the local path is used; the returned project id is ignored.
                _fileSearcher.FindProjectFileId(out projFilePath);
                return new ProjectFile(_inventor, projFilePath);
            }
        }

        private class ProjectFile : IDisposable
        {
            /// <summary>
            /// The logger is named after the declaring type, found through reflection.
            /// </summary>
            private readonly ILogger _log =
                LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            private readonly IInventor _inventor;
            private readonly IDocument _originalProjectFile;
            private readonly IDocument _newProjectFile;
            public ProjectFile(IInventor inventor, string newProjectFile)
            {
                _inventor = inventor;
                // The current project file is captured before any change, so Dispose can put it
                // back.
                _originalProjectFile = _inventor.ProjectFile;

                // An empty or null path leaves Inventor's project unchanged and makes Dispose do
                // nothing.
                if (!string.IsNullOrEmpty(newProjectFile))
                {
                    _newProjectFile = new Document(newProjectFile);
                    //set new project file
                    SetProjectFile(_newProjectFile);
                }
            }

            public void Dispose()
            {
                // The original project is restored only if a new one was set, even when setting it
                // failed.
                if (_newProjectFile != null)
                {
                    //restore the original project file back
                    SetProjectFile(_originalProjectFile);
                }
            }

            private void SetProjectFile(IDocument document)
            {
                // Errors from setting the project are logged and not rethrown, so neither the
                // constructor nor Dispose throws because of them.
                try
                {
                    _log.InfoFormat("Setting project file to '{0}' ...", document.Location);
                    _inventor.ProjectFile = document;
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Failed to set project file to '{0}'", e, document.Location);
                }
            }
        }
    }
}
