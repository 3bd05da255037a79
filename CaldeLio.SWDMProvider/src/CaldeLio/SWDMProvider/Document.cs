/*
 * Wraps one document opened through the document-manager library and exposes its metadata, custom
 * properties, external references, configurations, sheets, views, tables, cut lists and previews
 * as wrapper types. A caller normally calls Open, which fills the library document handle, the
 * document type and the Application link; nearly every other member then goes through the private
 * swDocument property. Most methods catch and log failures, and return a default instead of
 * throwing: null, an empty array, 0, -1 or a failure code. Only Open sets the document type from
 * the file extension. Preview, cut-list and sheet-format methods branch on that type.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SolidWorks.Interop.swdocumentmgr;
using CaldeLio.SWDMProvider.Exceptions;
using CaldeLio.SWDMProvider.Enums;
using CaldeLio.SWDMProvider.Helpers;
using System.Collections.Generic;

namespace CaldeLio.SWDMProvider
{
    /// <summary>
    /// Holds one library document at a time. Calling Open again replaces the handle and clears the
    /// cached configuration manager; Close releases the library document but leaves the handle
    /// field set.
    /// </summary>
    public class Document
    {
        /// <summary>
        /// Set by Open to DocumentManager.Instance, or assigned through the Application property,
        /// and handed on to the lazily built ConfigurationManager.
        /// </summary>
        private Application myApp = null;
        /// <summary>
        /// Lazily built cache behind the ConfigurationManager property. Open and Close reset it to
        /// null so a stale manager is never reused.
        /// </summary>
        private ConfigurationManager myCfgMgr = null;
        /// <summary>
        /// Raw library handle; null until Open succeeds or the internal constructor receives an
        /// object of this interface version.
        /// </summary>
        private SwDMDocument22 swDocumentInner = null;
        /// <summary>
        /// Only Open and the DocumentType setter change this, so a Document made by the internal
        /// constructor stays Unknown and is treated as neither part nor drawing.
        /// </summary>
        private SwDmDocumentType myDocumentType = SwDmDocumentType.swDmDocumentUnknown;

        /// <summary>
        /// One static logger shared by all instances; GetCurrentMethod().DeclaringType resolves to
        /// Document during static initialisation.
        /// </summary>
        private static Logger myLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Public properties

        /// <summary>
        /// These metadata properties read and write straight through to the library document.
        /// Before a document is loaded, swDocument yields null and the access throws
        /// NullReferenceException, because checkDocument only logs the missing handle.
        /// </summary>
        public string Author
        {
            get { return swDocument.Author; }
            set { swDocument.Author = value; }
        }

        public string Comments
        {
            get { return swDocument.Comments; }
            set { swDocument.Comments = value; }
        }

        public string Keywords
        {
            get { return swDocument.Keywords; }
            set { swDocument.Keywords = value; }
        }

        public string FullName
        {
            get { return swDocument.FullName; }
        }


        public string Subject
        {
            get { return swDocument.Subject; }
            set { swDocument.Subject = value; }
        }

        public string Title
        {
            get { return swDocument.Title; }
            set { swDocument.Title = value; }
        }

        /// <summary>
        /// The date and last-saved values are strings passed on exactly as the library returns
        /// them; nothing here parses them.
        /// </summary>
        public string CreationDate
        {
            get { return swDocument.CreationDate; }
        }

        public string LastSavedDate
        {
            get { return swDocument.LastSavedDate; }
        }

        public string LastSavedBy
        {
            get { return swDocument.LastSavedBy; }
        }

        /// <summary>
        /// Plain field access; the value is passed to a ConfigurationManager only when one is built
        /// after the assignment.
        /// </summary>
        public Application Application
        {
            get { return myApp; }
            set { myApp = value; }
        }

        /// <summary>
        /// Builds the wrapper on first use, links it back to this document and its Application, and
        /// caches it in myCfgMgr; later reads return the cached instance.
        /// </summary>
        public ConfigurationManager ConfigurationManager
        {
            get
            {
                try
                {
                    myLogger.Start();
                    if (myCfgMgr == null)
                    {
                        if (swDocument != null)
                        {
                            myCfgMgr = new ConfigurationManager();
                            myCfgMgr.Application = this.myApp;
                            myCfgMgr.Document = this;
                            myCfgMgr.SwDMConfigurationMgr = swDocument.ConfigurationManager;
                        }
                    }

                    // If the library returned no configuration manager, the cache is cleared so
                    // null is returned and the next read tries again instead of keeping an empty
                    // wrapper.
                    if (myCfgMgr != null)
                    {
                        if (myCfgMgr.SwDMConfigurationMgr == null)
                        {
                            myCfgMgr = null;
                        }
                    }
                    return myCfgMgr;
                }
                catch (Exception ex)
                {
                    myLogger.Error(ex);
                }
                finally
                {
                    myLogger.End();
                }
                // Reached only when an exception was caught and logged above.
                return null;
            }
        }

        /// <summary>
        /// Converts between the library enum kept in myDocumentType and the wrapper enum in both
        /// directions, so a caller can set the type on a document built without Open.
        /// </summary>
        public DocumentType DocumentType
        {
            get
            {
                return EnumToConverter<DocumentType>.Convert(myDocumentType);
            }
            set { myDocumentType = EnumToConverter<SwDmDocumentType>.Convert(value); }
        }

        /// <summary>
        /// Reads the toolbox classification from the library on each call and converts it to the
        /// wrapper enum; it throws if no document is loaded.
        /// </summary>
        public ToolboxPartType ToolboxPart
        {
            get
            {
                return EnumToConverter<ToolboxPartType>.Convert(swDocument.ToolboxPart);
            }
        }

        #endregion


        /// <summary>
        /// Every read logs through checkDocument. When the handle is missing, the getter still
        /// returns null, so callers must test for null themselves.
        /// </summary>
        private SwDMDocument22 swDocument
        {
            get
            {
                checkDocument();
                return swDocumentInner;
            }
            set { swDocumentInner = value; }
        }

        /// <summary>
        /// Leaves the document empty; Open must be called before any document member is used.
        /// </summary>
        public Document()
        {
        }

        /// <summary>
        /// The 'as' cast stores null if the object does not implement SwDMDocument22, and the
        /// document type is left Unknown.
        /// </summary>
        internal Document(ISwDMDocument doc)
        {
            swDocument = doc as SwDMDocument22;
        }

        #region Public SWDM methods
        /// <summary>
        /// Open SWDM document
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="allowReadOnly"></param>
        /// <returns></returns>
        public DocumentOpenError Open(string filePath, bool allowReadOnly)
        {
            // Starts as Fail, so an exception before GetDocument assigns lErrors makes Open report
            // failure.
            SwDmDocumentOpenError lErrors = SwDmDocumentOpenError.swDmDocumentOpenErrorFail;
            // Dropped first so a configuration manager tied to a previous document cannot survive
            // a reopen.
            myCfgMgr = null;
            try
            {
                myLogger.Start("filePath=\"" + filePath + "\", allowReadOnly=\"" + allowReadOnly.ToString() + "\"");
                // A null or empty path throws here, is caught below, and leads to the Fail result.
                if (string.IsNullOrEmpty(filePath)) throw new ArgumentException("'filePath' is incorrect");

                myApp = DocumentManager.Instance;
                // The type hint passed to the library comes from the extension; for example,
                // "x.SLDASM" is opened as an assembly.
                swDocument = DocumentManager.SWInstance.GetDocument(filePath, getDocumentType(filePath), allowReadOnly, out lErrors) as SwDMDocument22;

                // A file the library opens without error but whose version maps to Unknown is
                // reported as NonSW. In that case the method returns before myDocumentType is set,
                // so the type stays at its previous value.
                if (EnumToConverter<DocumentOpenError>.Convert(lErrors) == DocumentOpenError.None && GetEnumVersion() == SolidWorksVersion.Unknown)
                {
                    return DocumentOpenError.NonSW;
                }

                // Set whenever no exception occurred, even if the library reported an open error.
                myDocumentType = getDocumentType(filePath);
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End("result=" + lErrors);
            }

            // Converts whatever code the library reported, or Fail if an exception was caught.
            return EnumToConverter<DocumentOpenError>.Convert(lErrors);

        }
        /// <summary>
        /// Save document
        /// </summary>
        /// <returns></returns>
        public DocumentSaveError Save()
        {
            // Returns Fail without calling the library when no document is loaded, and also when
            // the save call throws.
            SwDmDocumentSaveError lErrors = SwDmDocumentSaveError.swDmDocumentSaveErrorFail;
            try
            {
                myLogger.Start();

                if (swDocument != null)
                {
                    lErrors = swDocument.Save();
                }

            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End("result=" + lErrors);
            }
            return EnumToConverter<DocumentSaveError>.Convert(lErrors);
        }


        /// <summary>
        /// Save document as new name
        /// </summary>
        /// <param name="saveName"></param>
        /// <returns></returns>
        public DocumentSaveError SaveAs(string saveName)
        {
            // Same pattern as Save. The name goes to the library unchanged, and without a loaded
            // document the result is Fail.
            SwDmDocumentSaveError lErrors = SwDmDocumentSaveError.swDmDocumentSaveErrorFail;
            try
            {

                myLogger.Start("saveName=\"" + saveName + "\"");

                if (swDocument != null)
                {
                    lErrors = swDocument.SaveAs(saveName);
                }

            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End("result=" + lErrors);
            }
            return EnumToConverter<DocumentSaveError>.Convert(lErrors);
        }

        /// <summary>
        /// Close document
        /// </summary>
        public void Close()
        {
            // Releases the library document but keeps swDocumentInner, so IsInitialized still
            // returns true afterwards.
            if (swDocument != null)
            {
                swDocument.CloseDoc();
            }

            myCfgMgr = null;
        }


        /// <summary>
        /// Returns false for a null property or when the library call throws; otherwise it returns
        /// the library's own result.
        /// </summary>
        public bool AddCustomProperty(CustomProperty property)
        {
            if (property == null) return false;
            bool lResult = false;
            SwDmCustomInfoType lType;
            string lValue;
            // Runs outside the try block, so an exception while converting the property reaches
            // the caller instead of being logged.
            property.ConvertFromProperties(out lType, out lValue);
            try
            {
                myLogger.Start("Name=\"" + property.Name + "\",Type=\"" + property.Type + "\"Value=\"" + property.Value + "\"");
                lResult = swDocument.AddCustomProperty(property.Name, lType, lValue);
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End();
            }
            return lResult;
        }

        /// <summary>
        /// Get document’s external references
        /// </summary>
        /// <param name="includeExtGeomRefs"></param>
        /// <param name="pSrcOption"></param>
        /// <returns></returns>
        public ExternalReference[] GetExternalReferences(bool includeExtGeomRefs = true, SearchOption pSrcOption = null)
        {
            // Returns one ExternalReference per library reference, pairing each reference as
            // stored with a path taken from a fresh read-only reopen of the file when the file
            // names match. Any failure while querying returns an empty array.
            string[] externalRefs = null;
            object pKeys, pStateKeys, vStatus;
            int[] keys;
            bool[] stateKeys;

            try
            {
                myLogger.Start();

                // Thrown so the catch below logs it and returns an empty array.
                if (swDocument == null) throw new NullReferenceException("Document.swDocument = null");

                // With no options given, a SearchOption filled by GetByDocumentManager is used.
                if (pSrcOption == null)
                {
                    pSrcOption = new SearchOption();
                    pSrcOption.GetByDocumentManager();
                }

                SwDMSearchOption searchOption = pSrcOption.SWDMSearchOption;
                // The library returns the paths plus parallel key and state arrays through out
                // parameters; they are cast further down.
                externalRefs = (string[])swDocument.GetAllExternalReferences4(searchOption, out pKeys, out pStateKeys, out vStatus);
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
                return new ExternalReference[0];
            }
            finally
            {
                myLogger.End();
            }

            // A null result means no references, so an empty array is returned rather than null.
            if (externalRefs == null)
            {
                return new ExternalReference[0];
            }

            keys = (int[])pKeys;
            stateKeys = (bool[])pStateKeys;

            // For a part, with includeExtGeomRefs false, references whose extension is an assembly
            // type are dropped. For example, refs [a.SLDPRT, b.SLDASM, c.SLDPRT] keep indices
            // [0,2], and the keys, states and paths are all filtered by the same index list.
            if (!includeExtGeomRefs && myDocumentType == SwDmDocumentType.swDmDocumentPart)
            {
                int[] keptIndices = Enumerable.Range(0, externalRefs.Length).Where(i => !(this.getDocumentType(externalRefs[i]) == SwDmDocumentType.swDmDocumentAssembly)).ToArray();
                keys = keptIndices.Select(i => keys[i]).ToArray();
                stateKeys = keptIndices.Select(i => stateKeys[i]).ToArray();
                externalRefs = keptIndices.Select(i => externalRefs[i]).ToArray();
            }

            int count = externalRefs.Length;
            ExternalReference[] errs = new ExternalReference[count];
            // This reopens the file a second time, so each call costs an extra document open.
            string[] origRefs = GetOriginalReferences();

            for (int i = 0; i < count; i++)
            {
                // Matches on file name alone, ignoring case. For example, "D:\\w\\Bolt.sldprt"
                // matches an original "lib\\BOLT.SLDPRT", which then becomes the path. With no
                // match, the reference itself is used, and if several originals share a name, the
                // first one wins.
                string origRef = origRefs.FirstOrDefault(l => Path.GetFileName(l).Equals(Path.GetFileName(externalRefs[i]), StringComparison.OrdinalIgnoreCase));
                string path = origRef != null ? origRef : externalRefs[i];

                // keys and stateKeys are indexed by position, so this relies on the
                // externalRefs list being no longer than the arrays returned with it; the
                // assembly filter above keeps all three in step.
                errs[i] = new ExternalReference(externalRefs[i], path, (ReferenceStatus)keys[i], stateKeys[i]);
            }

            return errs;
        }

        /// <summary>
        /// Like GetExternalReferences, but each value is distinct
        /// </summary>
        /// <param name="includeExtGeomRefs"></param>
        /// <param name="pSrcOption"></param>
        /// <returns></returns>
        public ExternalReference[] GetDistinctExternalReferences(bool includeExtGeomRefs = true, SearchOption pSrcOption = null)
        {
            // Removes duplicate Reference strings from GetExternalReferences and keeps the first
            // entry for each string.
            ExternalReference[] allReferences = GetExternalReferences(includeExtGeomRefs, pSrcOption);

            if (allReferences == null || allReferences.Length == 0)
            {
                return new ExternalReference[0];
            }
            Dictionary<string, ExternalReference> exRefsDic = new Dictionary<string, ExternalReference>();

            foreach (var exRef in allReferences)
            {
                // The key test uses the default string comparer, so references that differ only in
                // case are kept as separate entries.
                if (!exRefsDic.ContainsKey(exRef.Reference))
                {
                    exRefsDic.Add(exRef.Reference, exRef);
                }
            }

            return exRefsDic.Select(x => x.Value).ToArray();
        }


        /// <summary> GetCustomProperties </summary>
        /// <returns></returns>
        public CustomProperty[] GetCustomProperties()
        {
            // Reads every custom property name, then each value, and converts them to wrapper
            // objects.
            string[] names;
            List<CustomProperty> lProperties = new List<CustomProperty>();
            try
            {
                myLogger.Start();
                names = (string[])swDocument.GetCustomPropertyNames();
                // No properties gives null, while an outer failure gives an empty array, so
                // callers must handle both.
                if (names == null || names.Length == 0) return null;
                SwDmCustomInfoType binfoType;
                string bresolvedValue;
                string val = null;
                for (int i = 0; i < names.Length; i++)
                {
                    // Each property is read in its own try block, so one bad value is logged with
                    // its name and skipped while the rest are still returned.
                    try
                    {
                        val = swDocument.GetCustomPropertyValues(names[i], out binfoType, out bresolvedValue);
                        CustomProperty lProperty = new CustomProperty();
                        lProperty.ConvertToProperties(names[i], binfoType, val, bresolvedValue);
                        lProperties.Add(lProperty);
                    }
                    catch (Exception ex)
                    {
                        myLogger.Error($"Property [{names[i]}] has wrong value : {val}", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
                return new CustomProperty[0];
            }
            finally
            {
                myLogger.End();
            }

            return lProperties.ToArray();
        }

        /// <summary> GetCustomProperties </summary>
        /// <returns></returns>
        public CustomProperty GetCustomProperty(string propertyName)
        {
            // Any failure, including an empty name, is logged and returns null instead of
            // throwing.
            CustomProperty lProperty = null;
            try
            {
                myLogger.Start();

                if (string.IsNullOrEmpty(propertyName)) throw new ArgumentException("'propertyName' is incorrect");
                string bresolvedValue;
                SwDmCustomInfoType binfoType;

                string val = swDocument.GetCustomPropertyValues(propertyName, out binfoType, out bresolvedValue);
                lProperty = new CustomProperty();
                lProperty.ConvertToProperties(propertyName, binfoType, val, bresolvedValue);
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
                return null;
            }
            finally
            {
                myLogger.End();
            }

            return lProperty;
        }

        /// <summary> GetCustomPropertyNames </summary>
        /// <returns></returns>
        public string[] GetCustomPropertyNames()
        {
            // Returns null when no document is loaded or the call fails; it never returns an empty
            // array in place of null.
            string[] result = null;
            try
            {
                myLogger.Start();
                if (swDocument != null)
                {
                    result = (string[])swDocument.GetCustomPropertyNames();
                }
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                if (result != null && myLogger.IsDebugEnabled)
                {
                    int lCount = 0;
                    string lType = Microsoft.VisualBasic.Information.TypeName(result);

                    if (result.GetType().IsArray)
                    {
                        // Counts elements from the bounds so the log shows the size, for example
                        // bounds 0..4 give 5.
                        lCount = Microsoft.VisualBasic.Information.UBound(result, 1) - Microsoft.VisualBasic.Information.LBound(result, 1) + 1;
                    }
                    myLogger.End("ReturnArrayTypeName=Variant/" + lType + "\tReturnArrayItemsCount=" + lCount);
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the property's StringValue under its name. Any failure, including a null
        /// property, is logged and not passed to the caller.
        /// </summary>
        public void SetCustomProperty(CustomProperty property)
        {
            try
            {
                myLogger.Start();

                swDocument.GetCustomPropertyNames();
                swDocument.SetCustomProperty(property.Name, property.StringValue);

            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End();
            }
        }

        /// <summary>
        /// Delete metadata custom property with specified name
        /// </summary>
        /// <param name="name"></param>
        public void DeleteCustomProperty(string name)
        {
            // An empty name throws, and the exception is caught and logged like library failures,
            // so the caller gets no signal.
            try
            {
                myLogger.Start();
                if (string.IsNullOrEmpty(name)) throw new ArgumentException("'name' is incorrect");
                swDocument.DeleteCustomProperty(name);
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End();
            }
        }

        /// <summary>
        /// Get number of metadata custom properties
        /// </summary>
        /// <returns></returns>
        public int GetCustomPropertyCount()
        {
            // Returns 0 both when no document is loaded and when the call fails.
            int lResult = 0;
            try
            {
                if (swDocument != null)
                {
                    lResult = swDocument.GetCustomPropertyCount();
                }

            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End("CustomPropertyCount=" + lResult);
            }
            return lResult;
        }

        /// <summary>
        /// Gets what version of SOLIDWORKS software was used to open the document
        /// </summary>
        /// <returns></returns>
        public int GetVersion()
        {
            // Returns the library's raw version number, or 0 without a document or on error.
            int lResult = 0;
            try
            {
                myLogger.Start();
                if (swDocument != null)
                {
                    lResult = swDocument.GetVersion();
                }
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End("Version=" + lResult);
            }
            return lResult;
        }
        /// <summary>
        /// Gets what version of SOLIDWORKS software was used to open the document
        /// </summary>
        /// <returns></returns>
        public SolidWorksVersion GetEnumVersion()
        {
            // Maps the raw version through Utilities.GetVersion. Open uses this method to reject
            // files whose version maps to Unknown.
            SolidWorksVersion lResult = SolidWorksVersion.Unknown;
            try
            {
                myLogger.Start();
                if (swDocument == null)
                {
                    return lResult;
                }
                lResult = Utilities.GetVersion(swDocument.GetVersion());
            }
            catch (Exception ex)
            {
                lResult = SolidWorksVersion.Unknown;
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End("Version=" + lResult);
            }
            return lResult;
        }

        /// <summary>
        /// Gets the collection of selected views
        /// </summary>
        /// <returns></returns>
        public View[] GetViews()
        {
            // Wraps the library views as View objects, keeping only entries that implement
            // ISwDMView.
            object lRresult = null;
            View[] lArray = null;
            try
            {
                myLogger.Start();


                // The cast throws if the library returned something other than object[]; the catch
                // then returns an empty array.
                lRresult = (object[])GetSWViews();
                if (lRresult != null)
                {
                    List<ISwDMView> lCollection = new List<ISwDMView>(((object[])lRresult).Length);
                    for (int i = 0; i < ((object[])lRresult).Length; i++)
                    {
                        ISwDMView lView = ((object[])lRresult)[i] as ISwDMView;
                        if (lView != null)
                            lCollection.Add(lView);
                    }

                    // Skipped non-view entries never reach the View constructor, so it only
                    // receives real views.
                    lArray = lCollection.Select<ISwDMView, View>(x => new View(x)).ToArray();
                }
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
                return new View[0];
            }
            finally
            {
                myLogger.End();
            }
            // Null when GetSWViews returned null, and an empty array only on exceptions.
            return lArray;
        }

        /// <summary>
        /// Checks both arguments first, then confirms the original is among the current external
        /// references before asking the library to replace it.
        /// </summary>
        public ReplaceReferenceError ReplaceReference(string originalReference, string replacementReference)
        {
            if (String.IsNullOrEmpty(originalReference) || String.IsNullOrEmpty(replacementReference)) return ReplaceReferenceError.ParameterIsEmpty;

            try
            {
                myLogger.Start("OriginalReference=\"" + originalReference + "\"\tReplacementReference=\"" + replacementReference + "\"");

                if (swDocument == null) return ReplaceReferenceError.DocumentIsNull;


                ExternalReference[] errs = this.GetExternalReferences();

                string tName = originalReference.ToUpper();

                // The check ignores case by upper-casing both sides, but the library receives
                // originalReference in its original casing.
                if (!errs.Select(x => (x.Reference.ToUpper())).Contains(tName)) return ReplaceReferenceError.OriginalReferenceNotFound;

                swDocument.ReplaceReference(originalReference, replacementReference);

                return ReplaceReferenceError.None;
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
                return ReplaceReferenceError.UnknownError;
            }
            finally
            {
                myLogger.End();
            }

        }

        /// <summary>
        /// Gets the set of sheet names (strings) on which to operate
        /// </summary>
        /// <returns></returns>
        public string[] GetSheetNames()
        {

            // On error this returns an empty array, but it passes through null if the library
            // returned null.
            string[] lResult = null;
            try
            {
                myLogger.Start();

                lResult = (string[])swDocument.GetSheetNames();

            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
                return new string[0];
            }
            finally
            {
                myLogger.End();
            }
            return lResult;
        }

        /// <summary>
        /// Gets the image scaling, image rotation, sheet width, and sheet height on a sheet for which to operate
        /// </summary>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public SheetProperties GetSheetProperties(string sheetName)
        {
            // The library fills a double array that SheetProperties converts itself. A missing
            // array throws DocumentException, which is caught, so the result is null.
            object prop;
            SheetProperties lProperties = null;

            try
            {
                myLogger.Start();

                if (string.IsNullOrEmpty(sheetName)) throw new ArgumentException("'sheetName' is incorrect");

                swDocument.GetSheetProperties(sheetName, out prop);
                if (prop == null)
                {
                    throw new DocumentException("No properties found for 'sheetName'");
                }
                lProperties = new SheetProperties();
                lProperties.ConvertToProperties((double[])prop);
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End();
            }

            return lProperties;
        }

        /// <summary>
        /// Reads the name through the library configuration manager directly, not through the
        /// cached wrapper; on failure the result is null.
        /// </summary>
        public string GetActiveConfigurationName()
        {
            string result = null;
            try
            {

                myLogger.Start();
                result = swDocument.ConfigurationManager.GetActiveConfigurationName();

            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End();
            }
            return result;
        }

        /// <summary>
        /// Empty array on failure; it may still return null if the library returned null.
        /// </summary>
        public string[] GetConfigurationNames()
        {
            string[] res = null;

            try
            {
                myLogger.Start();
                res = (string[])swDocument.ConfigurationManager.GetConfigurationNames();
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
                return new string[0];
            }
            finally
            {
                myLogger.End();
            }
            return res;
        }

        /// <summary>
        /// Method GetActiveConfiguration
        /// </summary>
        /// <remarks></remarks>
        public Configuration GetActiveConfiguration()
        {
            // Looks up the active name and then the configuration by that name; failure in either
            // step returns null.
            string name;
            SwDMConfiguration cfg;
            try
            {
                myLogger.Start();
                name = swDocument.ConfigurationManager.GetActiveConfigurationName();
                cfg = swDocument.ConfigurationManager.GetConfigurationByName(name);
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
                return null;
            }
            finally
            {
                myLogger.End();
            }
            return new Configuration((ISwDMConfiguration)cfg);
        }

        /// <summary>
        /// Method GetConfiguration
        /// </summary>
        /// <remarks></remarks>
        public Configuration GetConfiguration(string configurationName)
        {
            // The Configuration wrapper is built outside the try block, so whatever the library
            // returned for the name is passed on as it is.
            SwDMConfiguration cfg;
            try
            {
                myLogger.Start();
                cfg = swDocument.ConfigurationManager.GetConfigurationByName(configurationName);
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
                return null;
            }
            finally
            {
                myLogger.End();
            }
            return new Configuration((ISwDMConfiguration)cfg);
        }

        /// <summary>
        /// Drawings use the active sheet's PNG bytes, and other types use the active
        /// configuration's preview, so the result depends on Open having set the type.
        /// </summary>
        public byte[] GetPreview()
        {
            if (this.myDocumentType == SwDmDocumentType.swDmDocumentDrawing)
            {
                return this.GetPreviewForDrawing();
            }
            return this.GetActiveConfiguration().GetPreview();
        }

        /// <summary>
        /// Returns null, not an empty list, for non-structural documents and for library failures.
        /// </summary>
        public IList<CutListItem> GetDefaultCutList()
        {
            if (!this.IsStructuralElement()) { return null; }

            object[] runtimeCutListItems = null;

            try
            {
                runtimeCutListItems = swDocument.GetCutListItems2();
            }
            catch
            {
                return null;
            }

            if (runtimeCutListItems == null) { return null; }

            var swDMCutListItems = runtimeCutListItems.Select(l => l as ISwDMCutListItem2);

            return this.GetCutListItems(swDMCutListItems);
        }

        /// <summary>
        /// Returns null for non-structural documents, failures, or a configuration that does not
        /// support cut lists.
        /// </summary>
        public IList<CutListItem> GetConfigSpecificCutList(string configurationName)
        {
            if (!this.IsStructuralElement()) { return null; }

            object[] runtimeCutListItems = null;
            try
            {
                // The active configuration is compared without regard to case, and for it the
                // document-level cut list is used instead.
                if (string.Equals(GetActiveConfigurationName(), configurationName, StringComparison.OrdinalIgnoreCase))
                {
                    return GetDefaultCutList();
                }
                // The 'as' cast yields null for configurations lacking the interface version,
                // which leads to the null return below.
                runtimeCutListItems = (swDocument.ConfigurationManager.GetConfigurationByName(configurationName) as SwDMConfiguration16)?.GetCutListItems();
            }
            catch
            {
                return null;
            }

            if (runtimeCutListItems == null) { return null; }

            var swDMCutListItems = runtimeCutListItems.Select(l => l as ISwDMCutListItem2);

            return this.GetCutListItems(swDMCutListItems);
        }

        /// <summary>
        /// True only for a part whose library call returns at least one cut-list item; any
        /// exception counts as false.
        /// </summary>
        public bool IsStructuralElement()
        {
            if (this.myDocumentType != SwDmDocumentType.swDmDocumentPart) { return false; }

            object[] runtimeCutListItems = null;

            try
            {
                runtimeCutListItems = swDocument.GetCutListItems2();
            }
            catch
            {
                return false;
            }

            if (runtimeCutListItems == null) { return false; }

            return runtimeCutListItems.Length > 0;
        }
        #endregion


        /// <summary>
        /// Get document preview (works with DRAWING documents only)
        /// </summary>
        /// <returns></returns>
        public byte[] GetPreviewForDrawing()
        {
            // Returns an empty array, not null, for every failure path, including a non-drawing
            // type.
            if (this.myDocumentType != SwDmDocumentType.swDmDocumentDrawing)
            {
                return new byte[0];
            }

            SwDmPreviewError previewError;
            byte[] previewBytes;

            try
            {
                myLogger.Start("swDocumentInner is null =\"" + (swDocumentInner == null).ToString() + "\"");

                // Uses the field directly, so a missing handle raises an exception that the catch
                // turns into an empty result.
                var sheetsObj = swDocumentInner.GetSheets() as object[];

                if (sheetsObj == null || sheetsObj.Length == 0) { return new byte[0]; }

                string activeSheetName = swDocumentInner.GetActiveSheetName();

                if (String.IsNullOrEmpty(activeSheetName)) { return new byte[0]; }

                // Names are compared exactly. SingleOrDefault throws if two sheets share the
                // active name, and that also ends in an empty result.
                ISwDMSheet2 sheet = sheetsObj.OfType<ISwDMSheet2>().SingleOrDefault(x => x.Name == activeSheetName);

                if (sheet == null) { return new byte[0]; }

                previewBytes = (byte[])sheet.GetPreviewPNGBitmapBytes(out previewError);

                if (previewError != SwDmPreviewError.swDmPreviewErrorNone) { return new byte[0]; }
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
                return new byte[0];
            }
            finally
            {
                myLogger.End();
            }

            return previewBytes;
        }

        /// <summary>
        /// Returns null when no document is loaded, the table is not found, or the call fails.
        /// </summary>
        public Table GetTable(string NameIn)
        {
            try
            {
                myLogger.Start();
                if (swDocument != null)
                {
                    SwDMTable Tbl = swDocument.GetTable(NameIn);
                    if (Tbl != null)
                    {
                        return new Table
                        {
                            SwDMTable = Tbl
                        };
                    }


                }
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End();
            }
            return null;
        }

        public string[] GetTableNames(TableType tableType)
        {
            try
            {
                myLogger.Start();
                if (swDocument != null)
                {
                    // Only BOM, hidden BOM and revision have library counterparts; any other value
                    // is sent as Unsupported.
                    SwDmTableType tSwDmTableType = SwDmTableType.swDmTableTypeUnsupported;
                    switch (tableType)
                    {
                        case TableType.TableTypeBOM:
                            tSwDmTableType = SwDmTableType.swDmTableTypeBOM;
                            break;
                        case TableType.TableTypeBOMHidden:
                            tSwDmTableType = SwDmTableType.swDmTableTypeBOMHidden;
                            break;
                        case TableType.TableTypeRevision:
                            tSwDmTableType = SwDmTableType.swDmTableTypeRevision;
                            break;
                        default:
                            tSwDmTableType = SwDmTableType.swDmTableTypeUnsupported;
                            break;
                    }

                    string[] lResult = (string[])swDocument.GetTableNames(tSwDmTableType);
                    if (lResult != null)
                    {
                        return lResult;
                    }


                }
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End();
            }
            return new string[0];
        }


        /// <summary>
        /// The library returns two parallel arrays: old paths and the paths they were changed to.
        /// Any missing or mistyped array gives an empty result.
        /// </summary>
        public ChangedReference[] GetChangedReferences()
        {
            try
            {
                myLogger.Start();
                if (swDocument != null)
                {
                    object rep1, rep2;
                    swDocument.GetChangedReferences(out rep1, out rep2);
                    if (rep1 == null || rep2 == null) return new ChangedReference[0];
                    string[] orig = rep1 as string[];
                    string[] newRep = rep2 as string[];

                    if (orig == null || newRep == null) return new ChangedReference[0];

                    // The length comes from the original array. If the new array is shorter,
                    // indexing throws and the catch returns an empty array.
                    ChangedReference[] references = new ChangedReference[orig.Length];

                    for (int i = 0; i < references.Length; i++)
                    {
                        references[i] = new ChangedReference();
                        references[i].OriginalReference = orig[i];
                        references[i].NewReference = newRep[i];
                    }

                    return references;
                }
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End();
            }
            return new ChangedReference[0];
        }
        /// <summary>
        /// Returns -1 on any failure, including no document loaded, so callers can tell failure
        /// apart from zero sheets.
        /// </summary>
        public Int32 GetSheetCount()
        {
            int lResult = -1;
            try
            {
                lResult = swDocument.GetSheetCount();
            }
            catch
            {
                return -1;
            }
            return lResult;
        }

        /// <summary>
        /// Gets the format path on a specified sheet
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="formatPath"></param>
        /// <returns></returns>
        public SheetFormatPathResult GetSheetFormatPath(String sheetName, out String formatPath)
        {
            // Non-drawings return NotDefined with a null path without calling the library; the
            // library's integer result is cast straight to the wrapper enum.
            SheetFormatPathResult tResult = SheetFormatPathResult.NotDefined;
            if (this.myDocumentType != SwDmDocumentType.swDmDocumentDrawing)
            {
                formatPath = null;
                return tResult;
            }
            try
            {
                tResult = (SheetFormatPathResult)swDocument.GetSheetFormatPath(sheetName, out formatPath);
            }
            catch
            {
                formatPath = null;
                return SheetFormatPathResult.NotDefined;
            }
            return tResult;
        }

        public string[] WhereUsed(SearchOption searchOption)
        {
            // Thrown before the try block, so this one reaches the caller instead of being logged.
            if (searchOption == null || searchOption.SWDMSearchOption == null) throw new NullReferenceException("searchOption");
            try
            {
                myLogger.Start();
                if (swDocument != null)
                {
                    string[] lTabl = (string[])swDocument.WhereUsed(searchOption.SWDMSearchOption);
                    if (lTabl != null)
                    {
                        return lTabl;
                    }
                }
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End();
            }
            return new string[0];
        }


        /// <summary>
        /// Determines the number of external references contained in this document
        /// </summary>
        /// <param name="externalReferenceOption"></param>
        /// <returns></returns>
        public int GetExternalFeatureReferences(ExternalReferenceOption externalReferenceOption)
        {
            // Also runs through the swDocument getter; a null option throws, is caught, and the
            // method returns 0.
            checkDocument();
            int result = 0;
            try
            {
                myLogger.Start();
                if (externalReferenceOption == null) throw new ArgumentNullException("externalReferenceOption");
                result = swDocument.GetExternalFeatureReferences2(externalReferenceOption.SwDMExternalReferenceOption);
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End();
            }
            return result;
        }

        /// <summary>
        /// Gets the collection of selected views
        /// </summary>
        /// <returns></returns>
        private object GetSWViews()
        {
            // Returns the library result as a plain object; GetViews does the casting and
            // filtering.
            object result = null;
            try
            {
                myLogger.Start();
                if (swDocument != null)
                {
                    result = swDocument.GetViews();
                }

            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                if (result != null && myLogger.IsDebugEnabled)
                {
                    int lCount = 0;
                    string lType = Microsoft.VisualBasic.Information.TypeName(result);


                    if (result.GetType().IsArray)
                    {
                        lCount = Microsoft.VisualBasic.Information.UBound((Array)result, 1) - Microsoft.VisualBasic.Information.LBound((Array)result, 1) + 1;
                    }
                    myLogger.End("ReturnArrayTypeName=Variant/" + lType + "\tReturnArrayItemsCount=" + lCount);
                }
                else
                {
                    myLogger.End();
                }

            }
            return result;
        }




        /// <summary>
        /// The extension match ignores case through ToUpper. For example, "bracket.sldprt" becomes
        /// ".SLDPRT", which is a part; any other extension, or none, gives Unknown.
        /// </summary>
        private SwDmDocumentType getDocumentType(string filePath)
        {
            switch (Path.GetExtension(filePath).ToUpper())
            {
                case ".SLDPRT":
                case ".PRT":
                    return SwDmDocumentType.swDmDocumentPart;
                case ".SLDASM":
                case ".ASM":
                    return SwDmDocumentType.swDmDocumentAssembly;
                case ".SLDDRW":
                case ".DRW":
                    return SwDmDocumentType.swDmDocumentDrawing;
                default:
                    return SwDmDocumentType.swDmDocumentUnknown;
            }
        }

        /// <summary>
        /// Reads the field directly so the check does not log the way the swDocument getter does.
        /// </summary>
        public bool IsInitialized { get { return this.swDocumentInner != null; } }

        /// <summary>
        /// The exception is raised and caught inside this method, so it only records a log entry
        /// and never stops the caller.
        /// </summary>
        private void checkDocument()
        {
            try
            {
                myLogger.Start();
                if (swDocumentInner == null) { throw new DocumentException("'swDocument' is not initialized"); }
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End();
            }
        }

        /**
         * Get the auto add external references or the name inserted in dialog box
         */
        private string[] GetOriginalReferences()
        {
            // Reopens the current file read-only from its own folder by a relative name, reads its
            // references with no search option, and rewrites each one to match whether FullName
            // was absolute or relative.
            try
            {
                myLogger.Start();
                if (swDocument != null)
                {
                    var path = swDocument.FullName;
                    var filename = Path.GetFileName(path);
                    var currentDir = Directory.GetCurrentDirectory();

                    // A trailing separator makes Uri treat the directory as a folder in
                    // MakeRelativePath. Without it, the last folder would be treated as a file and
                    // dropped from the base.
                    if (!(currentDir.EndsWith("\\")))
                    {
                        currentDir += "\\";
                    }

                    string tempPath, tempDir = null;
                    var isAbsolute = Path.IsPathRooted(path);

                    // Resolved against the current directory before the directory is changed, so
                    // tempDir is the document's real folder.
                    path = Path.GetFullPath(path);
                    tempDir = Path.GetDirectoryName(path);

                    //SOLIDWORKS doc
                    Directory.SetCurrentDirectory(tempDir);
                    // Opening by a relative name from the document's own folder makes the library
                    // report references as they are stored, not resolved to absolute paths.
                    tempPath = $@".\{filename}";

                    SwDmDocumentOpenError pError = SwDmDocumentOpenError.swDmDocumentOpenErrorNone;
                    // This is a second, separate library document, closed at the end; the
                    // Document's own handle is not touched.
                    SwDMDocument14 doc = DocumentManager.SWInstance.GetDocument(tempPath, getDocumentType(path), true, out pError) as SwDMDocument14;

                    if (pError != SwDmDocumentOpenError.swDmDocumentOpenErrorNone)
                    {
                        Directory.SetCurrentDirectory(currentDir);
                        return new string[0];
                    }

                    object pKeys, pStates, pState;
                    SwDMSearchOption searchOption = null;

                    // The working directory is process-wide, so it is restored before the
                    // references are read and any other code sees the usual directory again.
                    Directory.SetCurrentDirectory(currentDir);
                    string[] origRefs = (string[])doc.GetAllExternalReferences4(searchOption, out pKeys, out pStates, out pState);
                    // With an absolute FullName, relative references are resolved against the
                    // document's folder. With a relative FullName, rooted references are made
                    // relative to the saved working directory.
                    for (int i = 0; i < origRefs.Length; i++)
                    {
                        if (isAbsolute & !Path.IsPathRooted(origRefs[i]))
                        {
                            origRefs[i] = Path.GetFullPath(new Uri(Path.Combine(tempDir, origRefs[i])).LocalPath);
                        }
                        else if (!isAbsolute & Path.IsPathRooted(origRefs[i]))
                        {
                            origRefs[i] = MakeRelativePath(currentDir, origRefs[i]);
                        }
                    }

                    doc.CloseDoc();

                    return origRefs;
                }
            }
            catch (Exception ex)
            {
                myLogger.Error(ex);
            }
            finally
            {
                myLogger.End();
            }

            return new string[0];
        }

        /// <summary>
        /// Builds the relative path with Uri. For example, from "C:\\w\\" to "C:\\w\\sub\\a.prt"
        /// gives "sub\\a.prt". Empty inputs throw ArgumentNullException.
        /// </summary>
        private string MakeRelativePath(string fromPath, string toPath)
        {
            if (string.IsNullOrEmpty(fromPath)) { throw new ArgumentNullException("fromPath"); }

            if (string.IsNullOrEmpty(toPath)) { throw new ArgumentNullException("toPath"); }

            Uri fromUri = new Uri(fromPath);
            Uri toUri = new Uri(toPath);

            // Paths with different URI schemes cannot be related, so the target is returned
            // unchanged.
            if (fromUri.Scheme != toUri.Scheme) { return toPath; }

            // MakeRelativeUri escapes characters such as spaces, so the result is unescaped back
            // to plain path text.
            string relativePath = Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString());

            if (toUri.Scheme.Equals("file", StringComparison.InvariantCultureIgnoreCase))
            {
                relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }

            return relativePath;
        }

        /// <summary>
        /// Converts each library cut-list item into a CutListItem along with its custom properties,
        /// in the order the library gave them.
        /// </summary>
        private IList<CutListItem> GetCutListItems(IEnumerable<ISwDMCutListItem2> swDMCutListItems)
        {
            var cutListItemCollection = new List<CutListItem>();

            foreach (var item in swDMCutListItems)
            {
                // Null entries come from the earlier 'as' casts on items that do not implement
                // ISwDMCutListItem2.
                if (item == null) { continue; }

                var childFolderName = item.ChildFolderName;
                var isSubFolder = item.IsSubFolder;
                var name = item.Name;
                var quantity = item.Quantity;

                var cutListItem = new CutListItem(childFolderName, isSubFolder, name, quantity);
                cutListItemCollection.Add(cutListItem);

                // A null name list is treated as empty. Each property is read on its own, and a
                // failing one is skipped while the item is still kept.
                foreach (var propName in item.GetCustomPropertyNames() ?? new object[0])
                {
                    try
                    {
                        SwDmCustomInfoType binfoType;
                        string bresolvedValue;
                        var name2 = (string)propName;
                        string val = item.GetCustomPropertyValue2(name2, out binfoType, out bresolvedValue);
                        var lProperty = new CustomProperty();
                        lProperty.ConvertToProperties(name2, binfoType, val, bresolvedValue);
                        cutListItem.Properties.Add(lProperty);
                    }
                    catch
                    {
                        continue; //just skip the property
                    }
                }
            }

            return cutListItemCollection;
        }
    }
}
