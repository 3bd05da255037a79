/*
 * Plugs item revisions into the explorer framework. It supplies their property definitions and
 * values, data tips and header glyphs, runs item searches, resolves and builds "vaultitemnumber:"
 * URIs, serves the preview pane and answers "ItemRevision" automation requests. Definitions load
 * lazily into a shared dictionary that LoadDefinitions rebuilds; the lookup methods, the
 * user-defined list and Search all read it. Value retrieval enters through the BackgroundWorker
 * overload, whose shared helper splits definitions into groups and calls back into
 * GetPropertyValues, which reaches GetExplorerObjectProperties. The constructor registers the
 * instance for automation and wraps it in its PropertyProvider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.ComponentModel;

using DevExpress.Utils;
using Autodesk.DataManagement.Client.Framework.Forms;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Request.Document.Currency;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;
using Connectivity.Services.Item;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Document;
using ComplianceStrings = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// This class deppends on Explorer.Item since I needed to register the 
    /// automation handlers at somepoint
    /// </summary>
    public class ItemObjectType : IExplorerObjectType, PropertyProvider.IPropertyValueProvider, PropertyProvider.IPropertyDefinitionProvider, ISearchProvider, IObjectResolver, IAutomationHandler
    {
        #region Members
        /// <summary>
        /// Key under which the constructor registers this instance with AutomationOperations;
        /// automation steps for that key arrive at Execute.
        /// </summary>
        public const string ITEM_AUTOMATION_HANDLER = "ItemRevision";
        /// <summary>
        /// Preview view provider, created on the first PreviewViewProvider call and then reused for
        /// every item previewed.
        /// </summary>
        private IViewProvider m_viewProvider;

        private PropertyDefinitionDictionary m_internalPropertyList = null;

        // Contains all available properties inlcuding the UI defined one.
        private PropertyDefinitionDictionary m_propertyList = null;

        //Contains the only user-defined property definitions list, the id is Long.
        private List<long> m_UDPpropertyList = null;

        // Contains all hidden definitions
        private PropertyDefinitionDictionary m_hiddenPropertyList = null;

        // Fields
        private bool m_isPropertyListShouldChanged = true;
        /// <summary>
        /// URI prefix for item links, colon included. GetObjectURI prepends it to an item number,
        /// ResolveObject strips it, Execute builds navigation URIs with it, and URISchemes reports
        /// it without the colon.
        /// </summary>
        private readonly string URIscheme = "vaultitemnumber:";
        #endregion Members

        #region ctor
        /// <summary>
        /// Registering here means each instance becomes the automation handler for the
        /// "ItemRevision" key as soon as it exists. The PropertyProvider built next receives this
        /// instance in three roles: value provider, definition provider and search provider.
        /// </summary>
        public ItemObjectType()
        {
            // Register listeners to handle Automation steps.
            AutomationOperations.RegisterHandler(ITEM_AUTOMATION_HANDLER, this);
            // Implement PropertyProvider, SearchProvider and PropertyEditor
            m_propertyProvider = new PropertyProvider(this.Type, this, this, this);
            // Name is copied onto the provider after construction; it is the localized items
            // label, which also serves as SearchTypeName.
            m_propertyProvider.Name = this.Name;
        }
        #endregion ctor

        #region IExplorerObjecttype Impelmentation

        PropertyProvider m_propertyProvider = null;
        public PropertyProvider PropertyProvider
        {
            get { return m_propertyProvider; }
        }

        public override ImageInfo DefaultImageInfo
        {
            get { return VaultImages.GetImageInfo(VaultImages.ImageIds16.Item); }
        }

        public override System.Type Type
        {
            // The explorer object class this type describes; the value, data tip and URI methods
            // below test for it and skip or reject other objects.
            get { return typeof(ItemRevisionExplorerObject); }
        }

        #region Property Definition Support
        #region IPropertyGridSupport Members

        public string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef, string strCurrentValue, object currentValue)
        {
            return null ; // null tells Explorer to do default processing.
        }

        public void ModifyCellStyle(IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, AppearanceObject appearance)
        {
            // Leaves the appearance untouched, so item cells keep the grid's default styling.
            return;
        }

        public string GetDataTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strCurrentValue)
        {
            // Stays null for non-item objects and for any system name the switch does not list.
            string returnStr = null;
            // Localized "true" text, trimmed. GetExplorerObjectProperties writes this same trimmed
            // text into the Equivalence and ControlledByChangeOrder values, so the
            // case-insensitive comparisons below can recognize a true cell.
            string checkmarkString = Resource.IDS_BOOLVALUE_TRUE.Trim();
            if (!(explorerObject is ItemRevisionExplorerObject))
                return null;

            switch (propDef.SystemName)
            {
                // The cell text is parsed as an integer, and text that fails to parse counts as
                // zero. For example, "3" gives the formatted count tip, while "" or "abc" gives
                // the no-attachments tip.
                case "NumManualAttachments":
                    int num = 0;
                    try
                    {
                        num = Convert.ToInt32(strCurrentValue);
                    }
                    catch
                    {
                        num = 0;
                    }
                    if (num == 0)
                    {
                        returnStr = Resource.IDS_NO_ATTACHMENTS;
                    }
                    else
                    {
                        returnStr = String.Format(Resource.IDS_NUM_ATTACHMENTS, num);
                    }
                    break;
                case "EntityIcon":
                    returnStr = Resource.IDS_ITEM;
                    break;
                case "Thumbnail":
                    returnStr = string.Empty;
                    break;
                // An empty cell gets no tip. Any other value gets the controlled tip only when it
                // equals the localized true text; otherwise it gets the not-controlled tip.
                case "ControlledByChangeOrder":
                    if (StringUtils.IsNullOrEmpty(strCurrentValue)) break;
                    returnStr = (string.Compare(strCurrentValue, checkmarkString, true) == 0) ? Resource.IDS_CONTROLLED_BY_CHANGE_ORDER_TOOLTIP : Resource.IDS_NOT_CONTROLLED_BY_CHANGE_ORDER_TOOLTIP;
                    break;
                // Only a true value gets a tip; every other value, including empty, leaves the
                // result null.
                case "Equivalence":
                    if (string.Compare(strCurrentValue, checkmarkString, true) != 0) break;
                    returnStr = Resource.IDS_HAS_EQUIVALENCE_TOOLTIP;
                    break;
                // The tip is the category name, and for the state glyphs below it is the lifecycle
                // state name; both are read through ItemUI from the revision.
                case "CategoryGlyph":
                case "CategoryGlyph(Ver)":
                    ItemRevisionExplorerObject item = explorerObject as ItemRevisionExplorerObject;
                    if (item == null) break;
                    returnStr = ItemUI.ItemCategoryName(item.ItemRevision);
                    break;
                case "StateGlyph":
                case "StateGlyph(Ver)":
                    ItemRevisionExplorerObject itemCopy = explorerObject as ItemRevisionExplorerObject;
                    if (itemCopy == null) break;
                    returnStr = ItemUI.LifecycleStateName(itemCopy.ItemRevision);
                    break;
                // Compares the raw cell object's text with the silver-lock marker that
                // GetExplorerObjectProperties stores for locked revisions; any other status gives
                // an empty tip.
                case "File!VaultStatus":
                    if (string.Compare(currentCellValue.ToString(), GeneralUtils.VAULT_STATUS_SILVER_LOCK, true) == 0)
                        returnStr = Resource.IDS_ITEM_VAULT_STATUS_SILVER_LOCK;
                    else
                        returnStr = string.Empty;
                    break;
            }

            return returnStr;
        }
        #endregion
        #region IPropertyValueProvider Members

        public void ClearDynamicPropertyValues(IList<IExplorerObject> explorerObjects)
        {
            // Only explorer objects whose contained object is an ItemRevision are collected;
            // others are ignored.
            List<IEntity> entities = new List<IEntity>();

            foreach (IExplorerObject obj in explorerObjects)
            {
                ItemRevision itemRev = obj.ContainedObject as ItemRevision;
                if (itemRev != null)
                    entities.Add(itemRev);
            }

            // All collected revisions go into a single cache-clear request with the Localized
            // clear type; when none were found, no request is sent.
            if (entities.Count > 0)
            {
                ClearPropertyCache request = new ClearPropertyCache( ConnectionManager.Instance.Connection, entities, Connectivity.Request.Foundation.Shared.PropertyUtils.EClearType.Localized );
                RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            }
        }

        #endregion
        #endregion Property Definition Support

        #region Searching
        public override ISearchProvider SearchProvider
        {
            get { return this; }
        }
        #endregion Search Support

        #region Previewing Support

        override public IViewProvider PreviewViewProvider(IExplorerObject instance)
        {

            // The tab control and its provider are built once. Later calls reuse them, so the same
            // control instance shows every previewed item and only later calls refresh the change
            // order tab.
            if (m_viewProvider == null)
            {
                IExplorerControl control = new ItemPreviewTabControl();
                m_viewProvider = new ViewProvider(control, false);
            }
            else
            {
                // Every time we view the preview tab no matter if it's the same item or not
                // we need to go update the CO tab or if it's not even selected we need to
                // flag it so it's dirty and it will update once selected
                (m_viewProvider.Control as ItemPreviewTabControl).UpdateCOTabView();
            }

            return m_viewProvider;
        }

        #endregion Previewing Support

        #region IObjectResolver Members

        public override IObjectResolver ObjectResolver
        {
            get { return this; }
        }

        /// <summary>
        /// Raised by LoadDefinitions so subscribers can append their own definitions through the
        /// args' CustomProperties. Those definitions are added to m_propertyList only, after the
        /// server definitions.
        /// </summary>
        public event EventHandler ItemRevisionPropertyListLoadListener;

        public bool IsPropertyListShouldChanged
        {
            // Setting true makes the next PropertyList read call LoadDefinitions again. The flag
            // starts true so the first read loads, and the getter clears it afterwards.
            // GetPropertyDefinition ignores the flag and loads only when nothing is loaded yet.
            set { m_isPropertyListShouldChanged = value; }
        }

        public string[] URISchemes
        {
            // Reports the scheme name without its trailing colon, e.g. "vaultitemnumber".
            get { return new string[] { URIscheme.TrimEnd(new char[]{':'}) }; }
        }

        public IExplorerObject ResolveObject(string uri)
        {
            try
            {
                // Only URIs with the exact prefix are resolved. For "vaultitemnumber:100-200" the
                // item number passed on is "100-200", and the latest revision of that item is
                // wrapped in a new explorer object.
                if (uri.StartsWith(URIscheme))
                {
                    return new ItemRevisionExplorerObject(ItemServices.Instance.GetLatestItemRevisionByItemNumber(ConnectionManager.Instance.Connection, uri.Substring(URIscheme.Length)));
                }
            }
            catch
            { }

            // Reached for a URI without the prefix or when any exception is thrown during lookup,
            // so callers see null rather than an error.
            return null;
        }

        //This methode will return "vaultitemnumber:ItemNumber
        public string GetObjectURI(IExplorerObject current, IExplorerObject container)
        {
            ItemRevisionExplorerObject object1 = current as ItemRevisionExplorerObject;
            // A non-item object raises an ApplicationException instead of yielding a URI;
            // container is not used.
            if (object1 == null)
                throw new ApplicationException(Resource.IDS_INVALID_OBJECT_TYPE);
            // The item number is appended as-is, so ResolveObject can recover it by cutting off
            // the prefix length.
            return URIscheme + object1.ItemRevision.ItemNumber;
        
        }

        public string GetObjectImageMetaData(IExplorerObject current, IExplorerObject container)
        {
            // No image metadata is stored, so ResolveObjectImage below ignores both of its
            // arguments and returns the item icon.
            return String.Empty;
        }

        public ImageInfo ResolveObjectImage(string uri, string metaData)
        {
            return VaultImages.GetImageInfo(VaultImages.ImageIds16.Item);
        }
        #endregion

        #region ISearchProvider Member
        public string Name
        {
            // Localized items label, used both as the provider name and as SearchTypeName.
            get { return Connectivity.Explorer.Document.Resource.IDS_ITEMS; }
        }

        public string SearchTypeName
        {
            get { return Name; }
        }
        // A method which allows the client to load the current definitions. This method will 
        // be invoked by the Framework the first time a search object is created.
        public PropertyDefinitionDictionary LoadDefinitions()
        {
            // Each call starts from fresh dictionaries, so definitions merged in earlier by
            // GetUserDefinedPropertyDefinitionList are not in the new m_propertyList.
            m_internalPropertyList = new PropertyDefinitionDictionary();
            m_propertyList = new PropertyDefinitionDictionary();           
            m_hiddenPropertyList = new PropertyDefinitionDictionary();

            // create the property definitions
            List<PropertyDefinition> itemProperties = ItemPropertyMgr.GetAllItemPropertyDefinitions();
            // A null list from ItemPropertyMgr leaves the dictionaries empty rather than failing.
            if (itemProperties != null)
            {
                foreach (PropertyDefinition propDef in itemProperties)
                {
                    // Inactive definitions are left out of both lists.
                    if (propDef.Active)
                    {
                        m_internalPropertyList.Add(propDef);
                        // Built-in definitions are stored by Id through the indexer, whereas the
                        // custom ones below are added through Add.
                        m_propertyList[propDef.Id] = propDef;
                    }
                }
            }

            // Check for user-defined property definitions from Explorer
            if (this.ItemRevisionPropertyListLoadListener != null)
            {
                // The subscribers fill args.CustomProperties. When nothing has subscribed, the
                // check above skips this step and no custom definitions are added.
                ItemRevisionPropertyListLoadArgs args = new ItemRevisionPropertyListLoadArgs();
                ItemRevisionPropertyListLoadListener.Invoke(this, args);
                if (args.CustomProperties.Count > 0)
                {
                    foreach (PropertyDefinition propDef in args.CustomProperties)
                    {
                        m_propertyList.Add(propDef);
                    }
                }
            }

            // Returns the field itself, which PropertyList then stores back into m_propertyList.
            return m_propertyList;
        }
        /// <summary>
        /// Clear the number that indicated the list of user defined property.
        /// </summary>
        public void ClearUserDefinedPropertyDefinitionList()
        {
            // The next GetUserDefinedPropertyDefinitionList call then queries the server again
            // instead of reusing the cached IDs.
            m_UDPpropertyList = null;
        }        

        public List<PropertyDefinition> GetUserDefinedPropertyDefinitionList()
        {
            // Makes sure m_propertyList exists before server definitions are merged into it.
            if (m_propertyList == null)
                LoadDefinitions();
            
            List<PropertyDefinition> returns = new List<PropertyDefinition>();
            
            // Null means the user-defined IDs have not been fetched yet. That first pass asks the
            // server and merges the results; later passes rebuild the list from the cached IDs.
            if (m_UDPpropertyList == null)
            {
                m_UDPpropertyList = new List<long>();
                List<PropertyDefinition> results = new List<PropertyDefinition>();

                GetPropertyDefinitions request = new GetPropertyDefinitions(ConnectionManager.Instance.Connection, "ITEM");
                // Restricts the server request for ITEM definitions to user-defined ones.
                request.FilterByUserDefinedOnly = true;
                RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
                foreach (PropertyDefinition def in request.Result.Values)
                {
                    results.Add(def);
                }

                foreach (PropertyDefinition def in results)
                {
                    // A definition whose Id is already present is left as is. Otherwise any entry
                    // with the same system name is removed first, so the server definition
                    // replaces it, and then it is added.
                    if (!m_propertyList.ContainsKey(def.Id))
                    {
                        if (m_propertyList.ContainsKey(def.SystemName))
                            m_propertyList.Remove(def.SystemName);

                        m_propertyList.Add(def);
                    }

                    // Each ID is recorded once, even when its definition was already in
                    // m_propertyList.
                    if (m_UDPpropertyList != null && !m_UDPpropertyList.Contains(def.Id))
                    {
                        m_UDPpropertyList.Add(def.Id);
                    }
                }
                // The first pass returns the server definitions themselves, not the entries
                // already held in m_propertyList.
                return results;
            }
            else
            {
                foreach (long id in m_UDPpropertyList)
                {
                    // IDs whose definition is no longer in m_propertyList, for example after
                    // LoadDefinitions rebuilt it, are skipped, so this list can be shorter than
                    // the first pass's.
                    PropertyDefinition def = GetPropertyDefinition(id);
                    if (def != null)
                        returns.Add(def);
                }

                return returns;
            }
        }
        
        public PropertyDefinition GetPropertyDefinition(long propertyID)
        {
            // Loads on first use only; an existing list is used even if
            // IsPropertyListShouldChanged has requested a reload.
            if (m_propertyList == null)
                LoadDefinitions();


            // Unknown IDs return null rather than throwing.
            if ( m_propertyList.ContainsKey( propertyID ) )
                return m_propertyList[ propertyID ];
            else
                return null;
        }


        public PropertyDefinition GetPropertyDefinition(string propertySystemName)
        {
            if (m_propertyList == null)
                LoadDefinitions();


            // Same lookup keyed by system name; unknown names return null.
            if (m_propertyList.ContainsKey(propertySystemName))
                return m_propertyList[propertySystemName];
            else
                return null;
        }

        // A list of available properties...
        public PropertyDefinitionDictionary PropertyList
        {
            get
            {
                // Reloads when flagged, then clears the flag so later reads reuse the loaded
                // dictionary until IsPropertyListShouldChanged is set again.
                if (m_isPropertyListShouldChanged)
                {
                    m_propertyList = LoadDefinitions();
                    m_isPropertyListShouldChanged = false;
                }
                return m_propertyList;
            }
        }

        // A list of hidden properties...
        public PropertyDefinitionDictionary HiddenPropertyList
        {
            get
            {
                // The first access triggers LoadDefinitions, which creates this dictionary along
                // with the others.
                if (m_hiddenPropertyList == null)
                    LoadDefinitions();

                return m_hiddenPropertyList;
            }
        }

        // A method which allows an IExplorerRootControl to search in terms of the specified   SearchData object...
        public IList<IExplorerObject> Search(SearchData searchData, Connectivity.Explorer.Framework.GridPageController.PageContext context, out string resultBookmark, out int totalRowCount, out IndexingStatus indexingStatus, out int numRestrictedObjects)
        {
            // The out values are set up front so the early empty returns below still leave them
            // defined: an empty bookmark, zero counts and an indexing status of 0.
            resultBookmark = string.Empty;
            totalRowCount = 0;
            indexingStatus = 0;
            numRestrictedObjects = 0;

            // Determine the search parameters
            SearchParameters parameters = searchData.m_searchParameters;

            // Get a list of filter criteria from the search parameters...
            List<Connectivity.Request.Foundation.Currency.SearchCondition> criteriaList = parameters.GetServerConditions();

            // Create a filter for the item.
            if (criteriaList.Count == 0)
            {
                // for result speed reason. We can't search on the entire server,
                // so add a pretend search here to make sure the results are just limited to the overall scope.
                Connectivity.Request.Foundation.Currency.SearchCondition pretendFilter = new Connectivity.Request.Foundation.Currency.SearchCondition(null, Connectivity.Request.Foundation.Currency.SearchType.AND, string.Empty);
                // With no criteria, a keyless condition is added. The loop below turns it into a
                // single all-properties condition, so the server still receives a filter.
                criteriaList.Add(pretendFilter);
            }

            // Each framework condition is translated into one item-service condition, in the same
            // order.
            List<Connectivity.Services.Item.SearchCondition> rawFilter = new List<Connectivity.Services.Item.SearchCondition>(criteriaList.Count);
            for (int ii = 0; ii < criteriaList.Count; ii++)
            {
                Connectivity.Request.Foundation.Currency.SearchCondition filterCriteria = criteriaList[ii];

                Connectivity.Services.Item.SearchCondition sc = new Connectivity.Services.Item.SearchCondition();
                // The search type is passed on as its numeric enum value.
                sc.SearchOperator = (long)filterCriteria.Type;

                PropertyDefinition propDef = null;
                // Looked up through PropertyList, which reloads definitions first if they were
                // flagged as changed.
                if (filterCriteria.PropertyKey != null)
                    propDef = PropertyList[filterCriteria.PropertyKey];

                if (propDef == null)
                {
                    // Under a multi-type provider, a named property that items do not have ends
                    // the search with an empty list instead of sending an unfiltered condition.
                    if (parameters.PropertyProvider is MultiPropertyProvider
                        && filterCriteria.PropertyKey != null && filterCriteria.PropertyKey != string.Empty)
                    {
                        // we're searching this type but the user has selected a property that doesn't exit
                        // so allowing this query on the server will cause every record in the vault to be returned
                        //  (forr example searching the request type for "Revision" and the "ECO No." property is the only
                        //   thing searched on then the query is: "return all requests where ECO No. is NULL"
                        return new List<IExplorerObject>();
                    }


                    // Check to see if the property definition is null, if it is it means that either the property provider is 
                    // a multiprovider and we have a selected property that does not exist or the property provider 
                    // represents a single property definition which
                    // IS built into the client.  A none existant property indicates searching for all default properties.
                    sc.PropSearchType = Connectivity.Services.Item.SearchCondition.PropertySearchType.AllProperties;
                    // ID 0 with AllProperties makes the server match the text against all default
                    // properties.
                    sc.PropertyDefinitionID = 0;
                }
                else
                {
                    // send the id to the server, the prop name will be kept for troubleshooting purposes
                    sc.PropertyDefinitionID = propDef.Id;
                }

                if (filterCriteria.Value != null)
                    sc.SearchText = filterCriteria.Value;

                rawFilter.Add(sc);
            }

            // Determine which folders are being searched...
            bool foundExplorerObject = false;
            // The search proceeds only if some location is the item master, or is the vault with
            // subfolder searching on; the first match is enough.
            foreach (LocationContext loc in parameters.Locations)
            {
                if ((loc.GetExplorerObject(true) is ItemMaster)
                    || (loc.GetExplorerObject(true) is Vault && parameters.SearchSubfolders))
                {
                    foundExplorerObject = true;
                    break;
                }
            }
            // Ensure a folder was found to be searched
            if (foundExplorerObject == false)
            {
                // Returns an empty list without contacting the server, and the out values keep
                // their initial zeros.
                return new List<IExplorerObject>();
            }

            IList<IExplorerObject> returns = null;
            try
            {
                // The server call receives the converted filters, the grid's initial sort, the
                // latest-only flag and the paging bookmark. The returned bookmark, total count and
                // indexing status flow straight into the out parameters, while
                // numRestrictedObjects stays 0.
                returns = ItemRevisionExplorerObject.ToIExplorer(ItemServices.Instance.GetItemRevisionsByPropertySearchConditions(ConnectionManager.Instance.Connection
                                                                                        , rawFilter, context.InitialGridSort
                                                                                        , parameters.LatestOnly , context.Bookmark ,
                                                                                        out resultBookmark, out totalRowCount,
                                                                                        out indexingStatus));
            }
            catch (Exception)
            {
                throw;
            }

            return returns;
        }

        // A method the IExplorerRootControl uses to dertermine which search capabilities are present...
        public bool HasCapability(ESearchCapabilities capability)
        {
            // We can serch an entity or a folder
            if (capability == ESearchCapabilities.Entities ||
                 capability == ESearchCapabilities.Folders)
                return true;

            // Only Entities and Folders are supported; every other capability reports false.
            return false;
        }

        // A method which allows the client to load the current definitions. This method will 
        // be invoked by the Framework ONLY after a new Vault connection is established.
        public List<IExplorerTreenode> GetDefaultSearchLocations()
        {
            List<IExplorerTreenode> searchLocations = new List<IExplorerTreenode>();
            // The item master is the only default location, and it also satisfies the location
            // check in Search.
            searchLocations.Add(new ItemMaster());
            return searchLocations;
        }
        #endregion

        #region IPropertyValueProvider Members


        public void GetPropertyValues(BackgroundWorker worker, PropertyProvider.PropertyRetrievalArguments args)
        {
            // Refreshes ItemUI's lifecycle cache before retrieval starts. The lifecycle definition
            // and state names are later read through ItemUI in GetExplorerObjectProperties.
            ItemUI.RefreshLifecycleCache();
            // DateTime.Now is passed as the date of interest; the shared helper does the grouping
            // and progress reporting.
            CommonGetPropertyValues(this, worker, args, DateTime.Now);
        }

        /// <summary>
        /// Static so any value provider can reuse it. The provider passed in is called back once
        /// per property group, and its results leave through the worker's progress reports rather
        /// than a return value.
        /// </summary>
        public static void CommonGetPropertyValues(PropertyProvider.IPropertyValueProvider valueProvider, BackgroundWorker worker, PropertyProvider.PropertyRetrievalArguments args,
            DateTime dateOfInterest)
        {
            IEnumerable<IExplorerObject> retrievalObjects = args.RetrievalObjects;
            IEnumerable<PropertyDefinition> definitions = args.Definitions;

            PropertyDefinitionDictionary internalProps = new PropertyDefinitionDictionary();
            PropertyDefinitionDictionary vaultProps = new PropertyDefinitionDictionary();
            PropertyDefinitionDictionary mimeProps = new PropertyDefinitionDictionary();

            // Each definition goes into exactly one group: MIME-typed definitions first, then
            // non-internal ones as vault properties, and the rest as internal.
            foreach (PropertyDefinition propDef in args.Definitions)
            {
                if (propDef.DataType == PropertyDefinition.EDataType.MimeType)
                {
                    mimeProps.Add(propDef);
                }
                else if (!propDef.IsInternal)
                {
                    vaultProps.Add(propDef);
                }
                else
                {
                    internalProps.Add(propDef);
                }
            }

            // Note: these steps are redundant, but assume an item might have one file for each property we want.
            // It is unlikely, but we should not assume the item has only one primary file.
            int requestsCount = Connectivity.Application.VaultBase.MimePropertyUtils.CalculateMimePasses(mimeProps.Count, args.RetrievalObjects.Length);
            // Total step count is the MIME passes from MimePropertyUtils plus one for each
            // non-empty internal or vault group. For example, internal and vault groups with no
            // MIME passes give 2 steps, reported at 50 and then 100.
            if (internalProps.Count > 0)
            {
                requestsCount++;
            }
            if (vaultProps.Count > 0)
            {
                requestsCount++;
            }

            // One-based step counter. Progress is (100 / requestsCount) * percent with integer
            // division, so with 3 steps the reports read 33, 66 and 99. The divisions below run
            // only inside groups already counted, so requestsCount is at least 1 there.
            int percent = 1;
            if (internalProps.Count > 0)
            {
                // Internal definitions are fetched first in a call of their own, so their values
                // reach the grid in the first progress report.
                PropertyProvider.PropertyRetrievalArguments intArgs = new PropertyProvider.PropertyRetrievalArguments(args.RetrievalObjects, internalProps.Values);
                PropertyProvider.PropertyRetrievalIncrementalResults intResult = new PropertyProvider.PropertyRetrievalIncrementalResults(valueProvider.GetPropertyValues(intArgs), internalProps.Values);
                worker.ReportProgress((100 / requestsCount) * percent, intResult);
                percent++;
            }
            // Following calls will generate the progress of the dialog box
            if (vaultProps.Count > 0)
            {
                // Vault definitions follow in a second call; each report carries the values
                // together with the definitions they answer.
                PropertyProvider.PropertyRetrievalArguments vaultArgs = new PropertyProvider.PropertyRetrievalArguments(args.RetrievalObjects, vaultProps.Values);
                PropertyProvider.PropertyRetrievalIncrementalResults vaultResult = new PropertyProvider.PropertyRetrievalIncrementalResults(valueProvider.GetPropertyValues(vaultArgs), vaultProps.Values);
                worker.ReportProgress((100 / requestsCount) * percent, vaultResult);
                percent++;
            }

            // MIME properties are handled last by MimePropertyUtils, which receives the step total
            // and the current step so its reports continue on the same scale.
            percent += Connectivity.Application.VaultBase.MimePropertyUtils.ProcessMimeProperties(valueProvider, mimeProps, worker, args.RetrievalObjects, requestsCount, percent);
        }

        public PropertyProvider.PropertyRetrievalValues GetPropertyValues(PropertyProvider.PropertyRetrievalArguments args)
        {
            // Maps each explorer object to an inner hashtable of system name to value;
            // GetExplorerObjectProperties fills it, and it is then converted for the framework.
            Hashtable results = new Hashtable();
            
            GetExplorerObjectProperties(args.RetrievalObjects, args.Definitions, results);

            return PropertyProvider.PropertyRetrievalValues.FromHashtable(results);
        }


        public void GetExplorerObjectProperties(IEnumerable explorerObjects, IEnumerable propertyDefinitions, Hashtable results)
        {
            // convert objects to what that we expects
            Dictionary<long, List<IExplorerObject>> givenObjects = new Dictionary<long, List<IExplorerObject>>(); // this dictionary could be more effecttively implemented as a hash
            // Objects are grouped by iteration ID so one server row can be copied to every
            // explorer object showing the same iteration. The ID list keeps one entry per object,
            // duplicates included.
            List<long> itemIterationIds = new List<long>();
            foreach (IExplorerObject obj in explorerObjects)
            {
                // Objects of other types get no values at all, neither from the server nor from
                // the internal pass below.
                if (obj is ItemRevisionExplorerObject)
                {
                    ItemRevisionExplorerObject item = (ItemRevisionExplorerObject)obj;
                    itemIterationIds.Add(item.ItemRevision.IterationID);
                    if (!givenObjects.ContainsKey(item.ItemRevision.IterationID))
                        givenObjects[item.ItemRevision.IterationID] = new List<IExplorerObject>();
                    givenObjects[item.ItemRevision.IterationID].Add(item);
                }
                else
                {
                    // unsupported object type, skip this object
                    continue;
                }
            }
            // Non-internal definitions are requested from the server by ID, with map translating
            // each returned ID back to its system name; internal definitions are computed locally
            // later.
            List<long> requestPropertyIds = new List<long>();
            var requestedProperties = new List<PropertyDefinition>();
            Dictionary<long, string> map = new Dictionary<long, string>();
            var checkProps = new List<string>();

            foreach (PropertyDefinition propDef in propertyDefinitions)
            {
                if (!propDef.IsInternal)
                {
                    requestPropertyIds.Add(propDef.Id);
                    map[propDef.Id] = propDef.SystemName;
                }
                else
                    requestedProperties.Add(propDef);

                // These boolean-like properties have their server values localized below; such a
                // property also sits in one of the two groups above.
                if (propDef.SystemName == "Equivalence"
                     || propDef.SystemName == "ControlledByChangeOrder")
                    checkProps.Add(propDef.SystemName);
            }
            // Flatten out lists
            var propertyItems = new List<PropertyItem>();
            
            // The server is called only when there is at least one item and at least one server
            // property. Any exception leaves propertyItems empty, so only internal values get
            // filled.
            try
            {
                // property page count can be zero if there are no results, so just 
                // skip the call to ItemServices
                if (itemIterationIds != null && itemIterationIds.Count != 0
                    && requestPropertyIds != null && requestPropertyIds.Count != 0)
                {
                    propertyItems = ItemServices.Instance.GetPropertyItems(ConnectionManager.Instance.Connection,
                        itemIterationIds,
                        requestPropertyIds
                        );
                }

            }
            catch (Exception)
            { 
            }

            foreach (PropertyItem item in propertyItems)
            {
                // Each returned row is written to every explorer object sharing its iteration ID,
                // creating that object's inner hashtable on first use.
                foreach (var itemExpObj in givenObjects[item.ObjectID])
                {
                    Hashtable properies = results[itemExpObj] as Hashtable;
                    if (properies == null)
                    {
                        properies = new Hashtable();
                        results[itemExpObj] = properies;
                    }
                    string propertySysyName = map[item.PropertyDefinitionID];
                    // I18N the value of two properties "Controlledby Change Order"   and "Equivalence"
                    if (checkProps.Contains(propertySysyName))
                    {
                        // Null or "False" (any case, trimmed) becomes the localized false text,
                        // "True" becomes the localized true text, and anything else is kept as
                        // returned. GetDataTip compares against the same localized true text.
                        if (item.Value == null || string.Compare(item.Value.ToString().Trim(), false.ToString(), true) == 0)
                            item.Value = Resource.IDS_BOOLVALUE_FALSE.Trim();
                        else if (string.Compare(item.Value.ToString().Trim(), true.ToString(), true) == 0)
                            item.Value = Resource.IDS_BOOLVALUE_TRUE.Trim();
                    }
                    // A missing thumbnail is replaced by the empty-item thumbnail resource so the
                    // cell still has an image.
                    if (propertySysyName == "Thumbnail" && item.Value == null)
                        item.Value = Connectivity.Request.Item.Resource.EmptyItemThumbnail;

                    if (propertySysyName == "Compliance"
                        || propertySysyName == "Compliance(Ver)")
                    {
                        // The numeric compliance code is replaced by its display string. The three
                        // computed codes keep their value, and a value that cannot be converted to
                        // an integer is left unchanged by the empty catch.
                        try
                        {
                            switch ((ComplianceEnum)Convert.ToInt32(item.Value))
                            {
                                case ComplianceEnum.Compliant:
                                    item.Value = ComplianceStrings.Compliant;
                                    break;
                                case ComplianceEnum.NonCompliantFormat:
                                    item.Value = ComplianceStrings.NonCompliantFormat;
                                    break;
                                case ComplianceEnum.NonCompliantWriteback:
                                    item.Value = ComplianceStrings.NonCompliantWriteBack;
                                    break;
                                case ComplianceEnum.NonCompliantWriteMappingFile:
                                    item.Value = ComplianceStrings.NonCompliantWriteBackAndFormat;
                                    break;
                                case ComplianceEnum.CompliancePending:
                                    item.Value = ComplianceStrings.CompliancePending;
                                    break;
                                case ComplianceEnum.ComplianceError:
                                    item.Value = ComplianceStrings.ComplianceError;
                                    break;
                                case ComplianceEnum.NotCalculated:
                                    item.Value = ComplianceStrings.NotCalculated;
                                    break;
                                case ComplianceEnum.NonCompliantWritebackNotApplicable:
                                case ComplianceEnum.WriteMappingFileCompliant:
                                case ComplianceEnum.WritebackCompliant:
                                    // do nothing, this is computed
                                    break;
                            }
                        }
                        catch { } // value shouldn't be cast with Convert.ToString since if the item value is empty null will be appended
                    }
                    if (propertySysyName == "FileLinkState")
                    {
                        // The raw link state is swapped for the display value that FileLinkState
                        // gives for it.
                        item.Value = Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.FileLinkState.GetDisplayValue(item.Value);
                    }
                    // Stored under the system name, so a later row for the same property
                    // overwrites an earlier one.
                    properies[propertySysyName] = item.Value;
                }
            }
            // Internal definitions are filled from each revision's own data; the loop is skipped
            // entirely when none were requested.
            if (requestedProperties.Count > 0)
            {
                foreach (IExplorerObject itemObj in explorerObjects)
                {
                    ItemRevisionExplorerObject item = null;
                    if (itemObj is ItemRevisionExplorerObject)
                    {
                        item = (ItemRevisionExplorerObject)itemObj;

                        // Reuses the object's hashtable from the server pass if it exists, so both
                        // kinds of values end up together.
                        Hashtable properties = results[itemObj] as Hashtable;
                        if (properties == null)
                        {
                            properties = new Hashtable();
                            results[itemObj] = properties;

                        }
                        foreach (PropertyDefinition propDef in requestedProperties)
                        {
                            switch (propDef.SystemName)
                            {
                                // Name and Number both take the explorer object's Name.
                                case "Name":
                                case "Number":
                                    properties[propDef.SystemName] = item.Name;
                                    break;
                                case "Title(Item,CO)":
                                    properties[propDef.SystemName] = item.ItemRevision.Title;
                                    break;
                                case "Description(Item,CO)":
                                    properties[propDef.SystemName] = item.ItemRevision.Description;
                                    break;
                                case "Units":
                                    properties[propDef.SystemName] = item.ItemRevision.Unit;
                                    break;
                                case "UnitId":
                                    properties[propDef.SystemName] = item.ItemRevision.UnitOfMeasureId;
                                    break;
                                case "CategoryName":
                                    properties[propDef.SystemName] = ItemUI.ItemCategoryName(item.ItemRevision);
                                    break;
                                case "LifeCycleDefinition":
                                    properties[propDef.SystemName] = ItemUI.LifecycleDefName(item.ItemRevision);
                                    break;
                                case "State":
                                    properties[propDef.SystemName] = ItemUI.LifecycleStateName(item.ItemRevision);
                                    break;
                                case "Revision":
                                    properties[propDef.SystemName] = item.ItemRevision.Revision;
                                    break;
                                case "VersionNumber":
                                    properties[propDef.SystemName] = item.ItemRevision.VersionNumber;
                                    break;
                                // The entity icon value pairs the localized item label with the
                                // 16-pixel item image.
                                case "EntityIcon":
                                    properties[propDef.SystemName] = new ImageInfo(Resource.IDS_ITEM, VaultImages.GetImage(VaultImages.ImageIds16.Item));
                                    break;
                                case "EntityType":
                                    Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass entityClass = FoundationRequestWrapper.GetEntityClass("ITEM");
                                    properties[propDef.SystemName] = entityClass;
                                    break;
                                // Revisions without link info get no EntityPath value. Otherwise a
                                // separate request per object fetches the display path of the link
                                // parent.
                                case "EntityPath":
                                    if (item.ItemRevision.LinkInfo == null) break;

                                    var linkDisplayPath = new Connectivity.Request.Document.Request.Links.GetLinkParentDisplayPath(ConnectionManager.Instance.Connection, item.ItemRevision.LinkInfo.Parent);
                                    RequestRuntimeManager.Instance.RequestExecutor.Execute(linkDisplayPath);
                                    properties[propDef.SystemName] = linkDisplayPath.Result;
                                    break;
                                // Locked revisions show the silver-lock status marker and all
                                // others the blank-cell marker; GetDataTip turns the silver-lock
                                // marker into its tip text.
                                case "File!VaultStatus":
                                    properties[propDef.SystemName] = item.ItemRevision.Locked ? GeneralUtils.VAULT_STATUS_SILVER_LOCK : GeneralUtils.VAULT_STATUS_BLANK_CELL;
                                    break;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region PropertyProvider Members

        /// <summary>
        /// This method gets the correct image for our header
        /// </summary>
        /// <param name="propDef"></param>
        /// <returns></returns>
        public Image GetPropertyHeaderImage(PropertyDefinition propDef)
        {
            string systemName = propDef.SystemName;
            Image retImage = null;

            // Each listed system name maps to a fixed 16-pixel glyph, with the plain and (Ver)
            // variants sharing one; any other name yields null.
            if (systemName == "NumManualAttachments")
                retImage = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Attach);
            else if (systemName == "ControlledByChangeOrder")
                retImage = FrameworkImages.GetImage(FrameworkImages.ImageIds16.ProcStatus_Check);
            else if (systemName == "Compliance" || systemName == "Compliance(Ver)")
                retImage = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Compliance);
            else if (systemName == "Equivalence")
                retImage = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Link_Status_Current);
            else if (systemName == "EntityIcon")
                retImage = VaultImages.GetImage(VaultImages.ImageIds16.Item);
            else if (propDef.SystemName == "CategoryGlyph" || propDef.SystemName == "CategoryGlyph(Ver)")
                retImage = SkinUtils.ImageResources.GetImage(SkinUtils.ImageResources.ImageIds16.ItemCategory);
            else if (propDef.SystemName == "StateGlyph" || propDef.SystemName == "StateGlyph(Ver)")
                retImage = SkinUtils.ImageResources.GetImage(SkinUtils.ImageResources.ImageIds16.LifecycleState);
            else if (systemName == "File!VaultStatus")
                retImage = Connectivity.Explorer.Document.DocumentImages.GetImage(Connectivity.Explorer.Document.DocumentImages.ImageIds16.LockSilver);
            else if (systemName == "FileLinkState")
                retImage = Resource.File_Link_StateCurrent_16;

            return retImage;
        }

        /// <summary>
        /// Returns the type of the grid state to persist
        /// </summary>
        /// <returns></returns>
        public Type GetPersistentGridStateType(string context)
        {
            // The context name selects which grid-state class is persisted; an unknown context
            // falls back to the item master grid state.
            switch (context)
            {
                case "AdvancedSearch":
                    return typeof(AdvancedItemSearchGridState);
                case "Item Master Grid":
                    return typeof(ItemMasterGridState);
                case "Item RevHistory Grid":
                    return typeof(ItemRevHistoryGridState);
                case "Item RevWhereUsed TreeList":
                    return typeof(ItemWhereUsedGridState);
                case "AddParentFromCO":
                    return typeof(ItemWhereUsedSelectFromCOGridState);
                case "Item Master Grid(Last7Days)":
                    return typeof(ItemMasterLast7DaysGridState);
                case "Item Master Grid(Assembly Items)":
                    return typeof(ItemMasterShowAllAssemblyItemsGridState);
                case "Item Master Grid(Part Items)":
                    return typeof(ItemMasterShowAllPartItemsGridState);
                case "Item Master Grid(Document Items)":
                    return typeof(ItemMasterShowAllDocumentItemsGridState);
                case "Item Master Grid(Electrical Items)":
                    return typeof(ItemMasterShowAllElectricalItemsGridState);
                case "Item Master Grid(Electrical Project Items)":
                    return typeof(ItemMasterShowAllElectricalProjectItemsGridState);
                default:
                    return typeof(ItemMasterGridState);
            }
        }
        #endregion PropertyProvider Members

        #endregion

        #region IPropertyEditorProvider Members

        public IPropertyEditor PropertyEditor
        {
            get
            {
                // No property editor is offered, and any editor assigned is discarded.
                return null;
            }
            set
            {
            }
        }
        #endregion


        #region IAutomationHandler Members

        /// <summary>
        /// Handles an automation step by navigating to the item named by operation.ObjectID, with
        /// the item master as the navigation parent.
        /// </summary>
        public void Execute(AutomationOperation operation)
        {
            // Construct a LocationContext
            LocationContext parent = new LocationContext(new ItemMaster());
            LocationContext location = new LocationContext();
            // The target URI uses the same "vaultitemnumber:" form that GetObjectURI builds and
            // ResolveObject reads; an ObjectID of "100-200" becomes "vaultitemnumber:100-200".
            location.URI = URIscheme + operation.ObjectID;

            // Shortcut the object
            Connectivity.Explorer.Framework.ShortcutMgr.Shortcut shortcut = new Connectivity.Explorer.Framework.ShortcutMgr.Shortcut();
            shortcut.ViewContext = location;
            shortcut.NavigationContext = parent;

            // When the shortcut cannot be selected, an error naming the ObjectID is shown instead.
            if (!shortcut.Select(null, false))
            {
                string invalidFileMessageTitle = Resource.IDS_Null_Item_Found_Caption;
                string invalidFileMessageString = string.Format(Resource.IDS_Null_Item_Found_Message, operation.ObjectID);
                Library.ShowError(invalidFileMessageString, invalidFileMessageTitle);
            }
        }

        #endregion
    }
}
